// How a run ends and how a debug start begins, through the game's own code on the example's scenes: the house ad
// the result screen's Restart and Quit show first (its jump and its next button), the goal scene's tweet on the
// logged-out Twitter stand-in and with a signed-in user whose post is accepted, and the debug start screen that picks
// the course.
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class EndTests : Course
{
	public override void Dispose()
	{
		G.gameMode = gameMode.RUN_FOREVER;
		base.Dispose();
	}

	// The item select screen's OK, which its FSM gave: the screen closes itself.
	static bool CloseItemSelect()
	{
		GameObject select = Flow("_2_Play").GetComponent<_2_Play>().m_rollingStart.m_SelecItems;
		if (select.active) select.SetActiveRecursively(false);
		return false;
	}

	// A run until the result screen is up: the short time limit runs out, and with no continue item the dialog closes.
	static ResultScreenControl RunToResult()
	{
		ResultScreenControl result = Flow("_3_GameOver").GetComponent<_3_GameOver>().m_gameOverGUI.GetComponent<ResultScreenControl>();
		RunUntil(() => CloseItemSelect() || result.m_obj.active, 1500);
		return result;
	}

	static GameObject Sprite(string name, GameObject parent, float z)
	{
		GameObject go = Go(name, parent);
		go.transform.localPosition = new Vector3(0, 0, z);
		go.AddComponent<MeshRenderer>().material = new Material(Shader.Find("ex2D/Alpha Blended"));
		go.AddComponent<BoxCollider>();
		return go;
	}

	// A tap lifted where the camera shows the object.
	static void Tap(GameObject go, Camera cam)
	{
		Vector3 p = cam.WorldToScreenPoint(go.GetComponent<Renderer>().bounds.center);
		Host.Touch(new Vector2(p.x, p.y), TouchPhase.Ended);
		Host.Frame();
	}

	static Advertisement.Adress Ad(Advertisement.useType use, string name)
	{
		return new Advertisement.Adress { useType = use, tex = new Texture2D(512, 256, TextureFormat.ARGB32, false), jump = "http://ads.example/" + name, googleanalysis_key = name };
	}

	[Fact]
	public void ResultButtonsShowTheHouseAdFirstWhoseJumpOpensItsLinkAndWhoseNextGoesOnToRestartOrQuit()
	{
		LoadCourse();
		G.V.GameCmn.__defaultPlayerTimeLimit = 5;
		// The GAMEOVER_AD bundle as AssetBundles keeps it once downloaded, and the course's AssetBundles3D that hands
		// it to the house ads.
		GameObject bundle = Host.MakePrefab(() => {
			GameObject o = new GameObject("GAMEOVER_AD");
			o.AddComponent<AdInterstitial_Data>().m_list = new[] { Ad(Advertisement.useType.ALL, "a"), Ad(Advertisement.useType.IOS_ONLY, "ios"), Ad(Advertisement.useType.ANDROID_ONLY, "b") };
			return o;
		});
		AssetBundles ab = Go("AssetBundles", null, false).AddComponent<AssetBundles>();
		ab.m_items = new[] { new AssetBundles.Data { abId = AB_ID.GAMEOVER_AD, obj = bundle, useType = AssetBundles.UseType.MUSTHAVE } };
		G.AssetBundles = ab;
		Go("AssetBundles3D", null).AddComponent<AssetBundles3D>();

		// The scene's ad panel, hidden until a result button opens it, far above the course: the ad (tapped, it
		// jumps), the next button in front of it, and the camera they are seen and touched through.
		_3_GameOver over = Flow("_3_GameOver").GetComponent<_3_GameOver>();
		GameObject panel = over.m_ad = Go("GameOverAd", null, false);
		panel.transform.position = new Vector3(0, 1000, 0);
		Camera cam = Go("AdCamera", panel).AddComponent<Camera>();
		cam.transform.position = new Vector3(0, 1000, -10);
		cam.isOrthoGraphic = true;
		cam.orthographicSize = 10;
		panel.AddComponent<AdTouchControl>().m_camera = cam;
		GameObject ad = Sprite("Ad", panel, 0), next = Sprite("Next", panel, -1);
		next.transform.localScale = new Vector3(2, 2, 1);
		next.AddComponent<AdNext>();
		ad.AddComponent<AdJump>();
		GameOverAdvertisement goad = ad.AddComponent<GameOverAdvertisement>();
		goad.m_camera = cam;
		goad.m_next = next;
		goad.m_callback = over.gameObject;

		ResultScreenControl result = RunToResult();
		result.ActionForPushedRestart();
		RunUntil(() => panel.active, 30);
		Assert.False(over.m_gameOverGUI.active);
		Tap(ad, cam);
		Assert.Equal(new[] { "http://ads.example/a" }, Host.OpenedURLs);
		Assert.True(panel.active && over.gameObject.active);
		Tap(next, cam);
		Assert.False(panel.active || over.gameObject.active);
		Assert.True(Flow("_4_ResetStart").active);

		RunUntil(() => Flow("_2_Play").active);
		result = RunToResult();
		result.ActionForPushedQuit();
		RunUntil(() => panel.active, 30);
		Tap(ad, cam);
		Tap(next, cam);
		Assert.Equal("startz", Application.loadedLevelName);
		Assert.Equal(new[] { "http://ads.example/a", "http://ads.example/b" }, Host.OpenedURLs);
		Assert.Equal(1f, Time.timeScale);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void GoalTweetEndsOnItsErrorPanelLoggedOutAndOnItsSuccessPanelOncePostedSignedIn()
	{
		G.gameMode = gameMode.RUN_TO_GOAL;
		LoadCourse();
		G.V.GoalDistance = 15;
		PeepHole hole = Flow("_2_Play").GetComponent<_2_Play>().m_peepHole;
		RunUntil(() => {
			if (Application.loadedLevelName == "Goal") return true;
			if (hole.IsWorking()) hole.SendMessage("EndOFAnimation");
			return CloseItemSelect();
		}, 1500);
		// The goal scene's waiting overlay: the bird, the two messages and its camera.
		TwitterWaiting tw = GameObject.Find("/SNS").GetComponent<SNS>().m_tw;
		GameObject error = tw.ErrorMsg, success = tw.SuccessMsg;
		Transform cam = GameObject.Find("/Game Over Screen Goal/OFF/Result_Screen_Goal").GetComponentInChildren<Camera>().transform;
		GameObject goal = GameObject.Find("GoalPlay");
		Host.Frame();

		StringWriter log = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(log);
		try {
			// The result screen's Twitter button (the UI kit's call): no account, so the login fails.
			goal.SendMessage("ActionForPushedTwitter");
			Assert.Equal(20f, cam.position.y);
			RunUntil(() => error.active, 30);
			RunUntil(() => !tw.gameObject.active, 200);
			Assert.Equal(0f, cam.position.y);
			Assert.DoesNotContain("postUpdate", log.ToString());

			// A user who signs in at the dialog (the stand-in's no-account answer, due next frame, is withdrawn).
			goal.SendMessage("ActionForPushedTwitter");
			RunUntil(() => log.ToString().Split("showLoginDialog").Length == 3, 30);
			TwitterAndroidManager.RaiseLoginDidSucceed("runner");
			RunUntil(() => log.ToString().Contains("postUpdate"), 30);
			Assert.Contains("within " + (int)G.V.TimeTotalResult + " sec", log.ToString());
			// The post accepted (the stand-in's no-account answer is withdrawn): the success panel, then the overlay closes.
			TwitterAndroidManager.RaiseRequestSucceeded(null);
			RunUntil(() => success.active, 30);
			RunUntil(() => !tw.gameObject.active, 200);
			Assert.Equal(0f, cam.position.y);
		} finally {
			Console.SetOut(console);
		}
		Assert.True(G.V.TimeTotalResult > 0);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void DebugStartShowsItsScreenWhoseStartButtonKeepsTheSavedCourseAndStartsTheGame()
	{
		LoadCourse();
		// A second course listed first, and the course the debug screen saved.
		GameObject courses = GameObject.Find("/CourseData"), town = courses.transform.GetChild(0).gameObject;
		GameObject other = Go("CourseData_TR", courses, false);
		other.AddComponent<CourseData>();
		town.transform.parent = null;
		town.transform.parent = courses.transform;
		PlayerPrefs.SetString("CourseDataName", town.name);

		// The debug start flow and its screen: a camera, two pages, the start button on the first.
		GameObject dbg = Go("_00_DebugStartScreen", GameObject.Find("/Game"), false);
		_00_DebugStartScreen start = dbg.AddComponent<_00_DebugStartScreen>();
		start.m_nextObject = Flow("_0_Initialize");
		start.m_CourseDataList = new[] { other, town };
		GameObject screen = start.m_DebugStartScreen = Go("DebugStartScreen", null, false);
		Camera cam = Go("Camera", screen).AddComponent<Camera>();
		cam.transform.position = new Vector3(0, 0, -10);
		cam.isOrthoGraphic = true;
		cam.orthographicSize = 240;
		cam.depth = 1;
		GameObject page0 = Go("Page0", screen), button = Go("Start", page0);
		Go("Page1", screen, false);
		button.transform.localScale = new Vector3(200, 60, 1);
		button.AddComponent<MeshRenderer>();
		button.AddComponent<exSpriteFont>();
		button.AddComponent<StartGameButton>();
		screen.AddComponent<DebugStartScreen>();
		G.V.GameCmn.m_startFromDebug = true;
		G.V.GameCmn.m_DebugStartFlow = dbg;

		Host.Frames(2);
		Assert.True(page0.active);
		Assert.Same(dbg.transform, screen.transform.parent);
		Assert.False(G.V.GUI_CAMERA.gameObject.active);
		Assert.False(Flow("_0_Initialize").active);

		Host.Touch(new Vector2(400, 240), TouchPhase.Began);
		RunUntil(() => Flow("_0_Initialize").active, 30);
		Assert.True(other == null);
		Assert.True(town.active && G.V.Platforms.active);
		Assert.False(dbg.active);
		RunUntil(() => Flow("_1_Start").active);
		Assert.Same(town.GetComponent<CourseData>(), G.V.CourseDataManager.m_CourseData);
		Assert.Empty(Host.Exceptions);
	}
}
