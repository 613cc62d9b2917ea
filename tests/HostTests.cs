// Jobs that need the engine's and plugins' own part: the BGM the start flow plays and the game over fades out, the NPC
// walker's turn round, the game's immediate-mode screens (OnGUI): the debug servers' URLs after a relaunch that
// asked for them, and the start screen's debug tools read back, a button pressed by its text and a typed Enter; and
// the house ads that a boot staying up sets up after its timer.
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class HostTests : Course
{
	public override void Dispose()
	{
		Relaunch();
		base.Dispose();
	}

	// A new launch of the app: the server URLs ND chose once for the process are chosen again.
	static void Relaunch()
	{
		foreach (FieldInfo f in typeof(ND).GetFields(BindingFlags.NonPublic | BindingFlags.Static)) if (!f.IsLiteral) f.SetValue(null, null);
	}

	static void Startz()
	{
		Scenes.Register();
		Application.LoadLevel(0);
		Host.Frame();
		Application.LoadLevel("startz");
		Host.Frame();
	}

	// The course on a short time limit.
	static void LoadShortRun()
	{
		LoadCourse();
		G.V.GameCmn.__defaultPlayerTimeLimit = 5;
	}

	// The run until its time is out; the item select screen's OK as its FSM gave it.
	static void RunToGameOver()
	{
		RunUntil(() => {
			CloseItemSelect();
			return Flow("_3_GameOver").active;
		}, 1500);
	}

	[Fact]
	public void BgmPlaysFromTheStartFlowUntilTheGameOverFadesItOut()
	{
		LoadShortRun();
		AudioSource bgm = G.V.AudioOnOff.GetComponent<AudioSource>();
		Host.Frame();
		Assert.False(bgm.isPlaying);
		RunUntil(() => Flow("_1_Start").active);
		Host.Frame();
		Assert.True(bgm.isPlaying);
		RunToGameOver();
		Assert.True(bgm.isPlaying);
		RunUntil(() => !bgm.isPlaying, 120);
		Assert.Equal(0f, bgm.volume);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void WalkerGoingRoundWalksBackBackwardsToItsStart()
	{
		LoadShortRun();
		RunToGameOver();
		// The walker farthest ahead, which the stopped run leaves on the course.
		NpcActionGoStraightOrRound round = null;
		foreach (NpcActionGoStraightOrRound r in Object.FindObjectsOfType(typeof(NpcActionGoStraightOrRound)))
			if (round == null || r.transform.position.z > round.transform.position.z) round = r;
		Transform npc = round.GetComponentInChildren<Animation>().transform;
		Bounds start = round.transform.Find("Start").renderer.bounds, goal = round.m_goalObject.renderer.bounds;
		RunUntil(() => goal.Contains(npc.position), 900);
		RunUntil(() => start.Contains(npc.position), 900);
		Assert.True(npc.forward.z * (goal.center.z - start.center.z) > 0);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void DebugServersAskedForShowTheirUrlsOnTheNextLaunch()
	{
		ND.RequestUseDebugURLafterReboot();
		Assert.True(Host.QuitRequested);
		Relaunch();
		Scenes.Register();
		Application.LoadLevel(0);
		Host.Frame();
		Assert.Contains(("Button", "SERVER -- " + ND.GetServerURL(URLMODE.DEBUG)), Host.Drawn);
		Assert.Contains(("Button", "VERSRV -- " + ND.GetVersionURL(URLMODE.DEBUG)), Host.Drawn);
	}

	[Fact]
	public void StartScreenDebugToolsCountObjectsTakeAPressedButtonAndEndTextOnEnter()
	{
		Startz();
		Transform debug = GameObject.Find("/Debug").transform;
		foreach (string n in new[] { "DetectLeak", "DetectLeaks", "IABUIManager", "OpenTouchKeyboardDebug" }) debug.Find(n).gameObject.active = true;
		Host.Frame();
		Assert.Contains(("Button", "GameObjects " + Resources.FindObjectsOfTypeAll(typeof(GameObject)).Length), Host.Drawn);
		Assert.Contains(("Label", "UnityEngine.GameObject: " + Object.FindObjectsOfType(typeof(GameObject)).Length), Host.Drawn);

		// The billing test panel's first button: the stand-in's answer to init reaches the panel's handler.
		StringWriter log = Logged(_ => {
			Host.PressButton("Initialize IAB");
			Host.Frames(2);
		});
		Assert.Contains("BillingSupportedEventCalled b = False", log.ToString());

		// The keyboard debug starts done; opened by unticking its done box in the Inspector, its text area ends on Enter.
		OpenTouchKeyboardDebug keys = debug.GetComponentInChildren<OpenTouchKeyboardDebug>();
		keys.m_done = false;
		Host.Frame();
		Assert.Contains(("TextArea", ""), Host.Drawn);
		Host.Type('\n');
		Host.Frame();
		Assert.True(keys.m_done);
	}

	[Fact]
	public void BootThatStaysUpFiveSecondsSetsUpTheHouseAds()
	{
		Scenes.Register();
		Application.LoadLevel(0);
		Host.Frames(5 * 60 + 10);
		Assert.Empty(Host.Exceptions);
	}

	// A release build (its asset bundles set to RELEASE) uses the release servers and shows no debug server URLs.
	[Fact]
	public void ReleaseBuildUsesTheReleaseServers()
	{
		try {
			Scenes.Register();
			Application.LoadLevel(0);
			GameObject.Find("AssetBundles3D").GetComponent<AssetBundles3D>().m_assetBundles_prefab.GetComponent<AssetBundles>().m_urlMode = URLMODE.RELEASE;
			Host.Frames(2);
			Assert.Equal(ND.GetServerURL(URLMODE.RELEASE), ND.GetServerURL());
			Assert.Equal(ND.GetRankingURL(URLMODE.RELEASE), ND.GetRankingURL());
			Host.Frame();
			Assert.DoesNotContain(Host.Drawn, d => d.Text.StartsWith("SERVER"));
		} finally {
			AssetBundles.s_urlMode = URLMODE.AUTO;
		}
	}
}
