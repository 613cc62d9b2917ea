// The game's own code running on the engine stand-in: the example's course scene with the game's components, its
// Awake/Start order, the start flow's coroutine chain, and settings the game saves read back from the store's file.
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;

// The game as it starts on the course: the example's boot scene (services kept across loads), then its course scene.
public abstract class Course : Scene
{
	protected const string Id = Scenes.Course;

	protected static void LoadCourse()
	{
		Scenes.Register();
		Application.LoadLevel(0);
		Host.Frame();
		Application.LoadLevel(Id);
	}

	protected static GameObject Flow(string name) { return GameObject.Find("/Game").transform.Find(name).gameObject; }

	protected static void RunUntil(System.Func<bool> done, int frames = 900) { Assert.True(Host.RunUntil(done, frames)); }

	// The item select screen's OK, which its FSM gave: the screen closes itself.
	protected static void CloseItemSelect()
	{
		GameObject select = Flow("_2_Play").GetComponent<_2_Play>().m_rollingStart.m_SelecItems;
		if (select.active) select.SetActiveRecursively(false);
	}

	// The rolling start up to play: the item select screen closes as its FSM did (skills set up), then the countdown.
	protected static void StartRun(System.Action select = null)
	{
		_1_RollingStart rolling = Flow("_2_Play").GetComponent<_2_Play>().m_rollingStart;
		RunUntil(() => rolling.m_SelecItems.active);
		if (select != null) select();
		G.V.PlayerSkillManager.SetUpSkill();
		rolling.m_SelecItems.SetActiveRecursively(false);
		RunUntil(() => !G.V.IsInRollingStart);
		Assert.Equal(playerBehavior.RUN, G.V.CurrentBehviorType);
	}
}

public class EngineFlowTests : Course
{
	[Fact]
	public void CourseAwakesInOrderAndItsStartFlowHandsOverToTheNextStep()
	{
		LoadCourse();
		Assert.Empty(Host.Exceptions);
		Assert.Equal(new Vector3(0, 0.5f, 0), G.V.ExitMan.transform.position);
		Assert.False(Flow("_0_Initialize").active);

		Host.Frame();
		Assert.True(Flow("_0_Initialize").active);
		RunUntil(() => Flow("_1_Start").active);
		Assert.False(Flow("_0_Initialize").active);
		Assert.True(G.V.CourseDataManager.m_CourseData.gameObject.active);
		Assert.True(G.V.Platforms.active);
		Assert.Equal(3, G.V.PlatformStage.m_next_index - G.V.PlatformStage.m_oldest_index);
		RunUntil(() => Flow("_2_Play").active);
		Assert.True(G.V.GUIGameInfo.active);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void SettingsTheMenuSavedAreReadFromTheFileByTheNextScene()
	{
		Scenes.Register();
		Application.LoadLevel(0);
		Host.Frame();
		Application.LoadLevel("startz");
		PlayMakerFSM fsm = GameObject.Find("_startzInit").GetComponent<PlayMakerFSM>();
		fsm.RunAction(new SelectInputMethod { method = inputMethods.Digital_2 });
		fsm.RunAction(new SetSoundOnOff { Value = CheckSoundOnOff.OnOff.OFF });

		Host.Reset();
		PlayerPrefs.Reload();
		AudioListener.volume = 1f;
		LoadCourse();
		Host.Frames(40);
		Assert.Equal(0f, AudioListener.volume);
		Assert.Equal(inputMethods.Digital_2, G.V.InputGame.m_inputMethod);
		Assert.True(G.V.InputGame.transform.Find("Digital2").gameObject.active);
		Assert.False(G.V.InputGame.transform.Find("Digital").gameObject.active);
	}

	[Fact]
	public void TheRailTrainRunsFromItsStartMarkToItsEndMarkAndStartsAgain()
	{
		LoadCourse();
		RunUntil(() => Flow("_1_Start").active);
		TrainControlNeo train = G.V.CourseDataManager.m_CourseData.m_backGroundObj.GetComponentInChildren<TrainControlNeo>();
		Vector3 start = train.m_startMark.transform.position, end = train.m_endMark.transform.position;
		RunUntil(() => train.transform.position.z > start.z + 1);
		Assert.False(train.m_startMark.active || train.m_endMark.active);
		Assert.Equal(start.x, train.transform.position.x);
		RunUntil(() => train.transform.position.z > end.z - 1, 2000);
		RunUntil(() => train.transform.position.z < start.z + 1);
		RunUntil(() => train.transform.position.z > start.z);
		Assert.Equal(start.x, train.transform.position.x);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ARunPassesIntoTheSecondCourseSetUnderTheCoursesFogAndLight()
	{
		RenderSettings.fog = false; // as a scene starts
		LoadCourse();
		StartRun();
		CourseData cd = G.V.CourseDataManager.m_CourseData;
		Assert.True(RenderSettings.fog);
		Assert.Equal(cd.m_fogMode, RenderSettings.fogMode);
		Assert.Equal(cd.m_fogColor, RenderSettings.fogColor);
		Assert.Equal(cd.m_fogStartDistance, RenderSettings.fogStartDistance);
		Assert.Equal(cd.m_fogEndDistance, RenderSettings.fogEndDistance);
		Assert.Equal(cd.m_ambientLight, RenderSettings.ambientLight);

		Assert.Same(cd.m_courses[0], G.V.CourseManager.dbg_cur_courseSet);
		RunUntil(() => G.V.CourseManager.dbg_cur_courseSet == cd.m_courses[1], 3000);
		Assert.True(G.V.RunningRealDistance > cd.m_courses[0].length && G.V.TimeLeft > 0);
	}

	[Fact]
	public void BlossomsDroppedFallBelowTheShowerAndAreDroppedAgain()
	{
		LoadCourse();
		ShowerBlossom shower = GameObject.Find("ShowerBlossom").GetComponent<ShowerBlossom>();
		RunUntil(() => shower.transform.childCount > 0 && shower.transform.GetChild(0).gameObject.active);
		GameObject petal = shower.transform.GetChild(0).gameObject;
		RunUntil(() => !petal.active);
		Assert.True(petal.transform.position.y < shower.transform.position.y - shower.m_hight / 2);
		RunUntil(() => petal.active);
		Assert.Empty(Host.Exceptions);
	}

	// A shorter backward limit than lies behind, with enough ahead: the oldest stage is cleared and no stage is
	// spawned; once cleared it is no longer counted behind the player, so no other stage is cleared.
	[Fact]
	public void AStageClearedWithoutASpawnIsNoLongerCountedBehindThePlayer()
	{
		LoadCourse();
		StartRun();
		PlatformStage stage = G.V.PlatformStage;
		RunUntil(() => stage.m_oldest_index == 1);
		Host.Frames(10);
		int next = stage.m_next_index;
		G.V.Platforms.GetComponent<PlatformWatchPlayer>().m_BackwardLen = 50;
		Host.Frames(5);
		Assert.Equal(2, stage.m_oldest_index);
		Assert.Equal(next, stage.m_next_index);
		Assert.Empty(Host.Exceptions);
	}

	// A pool manager holding a series beside a pool with no spare copy: while the series' first piece is in use, the
	// scan hands out none of it.
	[Fact]
	public void ASeriesWhoseFirstPieceIsInUseIsNotHandedOutAgain()
	{
		LoadCourse();
		RunUntil(() => G.V.PlatformManager.m_start_done);
		GameObject car = G.V.CourseDataManager.m_CourseData.m_levelData.m_dataList[(int)LevelCmn.partEnum.NPC].prefabs[0].prefab;
		SeriesData series = new GameObject("Series").AddComponent<SeriesData>();
		series.seriesPrefabs = new GameObject[] { car, car };
		CloneManager npcs = new GameObject("Npcs").AddComponent<CloneManager>();
		npcs.part = LevelCmn.partEnum.NPC;
		npcs.CreateCloneALL(new LevelCmn.dataSet { percents = new int[] { 100, 0 }, prefabs = new LevelCmn.prefabElement[] {
			new LevelCmn.prefabElement { prefab = car }, new LevelCmn.prefabElement { isSeries = true, seriesData = series } } }, 1);
		// The car's one copy and the series' first piece are placed, out of their pools.
		npcs.m_list[0].list[0].transform.parent = null;
		npcs.m_list[1].list[0].transform.parent = null;
		Assert.Null(npcs.GetCloneForNextPlatform(false));
	}

	// The combined mesh vanish test on a mesh none of whose parts can vanish ends, and the frame goes on (the frames run
	// aside, so that one that never ends fails the test).
	[Fact]
	public void TheVanishTestWithNothingToVanishLetsTheFrameEnd()
	{
		GameObject test = new GameObject("VanishTest");
		GameObject combined = new GameObject("Combined");
		combined.transform.parent = test.transform;
		combined.AddComponent<MeshFilter>();
		combined.AddComponent<CombinedMeshController>().org_mesh = new Mesh();
		test.AddComponent<CombinedMeshVanishTest>();
		Assert.True(System.Threading.Tasks.Task.Run(() => Host.Frames(90)).Wait(10000));
	}
}
