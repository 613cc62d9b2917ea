// The game's own code running on the engine stand-in: a course scene built through the host side with the game's
// components, its Awake/Start order, the start flow's coroutine chain, and settings the game saves read back from the
// store's file.
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;

// The course scene as Unity loads it: the objects S and the flows look up (GAPS D2) with the game's components and the
// Inspector values they need. Art is blank quads; the course is plain road.
public abstract class Course : Scene
{
	protected const string Id = "Town";

	protected static void LoadCourse()
	{
		Host.RegisterScene(2, Id, Build);
		Application.LoadLevel(Id);
	}

	protected static GameObject Flow(string name) { return GameObject.Find("/Game").transform.Find(name).gameObject; }

	protected static void RunUntil(System.Func<bool> done, int frames = 900) { Assert.True(Host.RunUntil(done, frames)); }

	protected static GameObject Go(string name, GameObject parent, bool active = true)
	{
		GameObject go = new GameObject(name);
		go.active = active;
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	// A blank sprite of w x h GUI units (pixels from the screen centre) at (x, y).
	protected static GameObject Quad(string name, GameObject parent, float x, float y, float w, float h)
	{
		GameObject go = Go(name, parent);
		go.transform.position = new Vector3(x, y, 0);
		go.transform.localScale = new Vector3(w, h, 1);
		go.AddComponent<MeshFilter>();
		go.AddComponent<MeshRenderer>().material = new Material(Shader.Find("ex2D/Alpha Blended"));
		return go;
	}

	static GUIButton Button(string name, GameObject parent, float x, float y)
	{
		GameObject go = Go(name, parent);
		Quad(name + "_r", go, x, y, 80, 60);
		return go.AddComponent<GUIButton>();
	}

	static void Box(string name, GameObject parent, Vector3 center, Vector3 size)
	{
		BoxCollider b = Go(name, parent).AddComponent<BoxCollider>();
		b.center = center;
		b.size = size;
	}

	static void Build()
	{
		S s = Go("_3D", null).AddComponent<S>();
		s.GoalDistance = 15;
		Go("BugFix", null).AddComponent<BugFix>();
		Go("RenderingQueueDefines", null).AddComponent<RenderingQueueDefines>();
		Go("start3D", null).AddComponent<start3D>();
		GameObject svc = Go("Services", null);
		svc.AddComponent<UserInfoManager>();
		svc.AddComponent<ClientSvcManager>();
		svc.AddComponent<ClientSvc>();
		svc.AddComponent<Analytics>();

		GameObject cams = Go("Cameras", null);
		cams.AddComponent<CameraManager>();
		Go("Audio", cams).AddComponent<AudioSource>().gameObject.AddComponent<AudioOnOff>();
		Go("Camera Main", Go("FollowZ", cams).AddComponent<CameraController>().gameObject).AddComponent<Camera>();
		Go("Camera XYZ", Go("FollowXYZ", cams).AddComponent<CameraController>().gameObject).AddComponent<Camera>();
		GameObject guiCam = Go("GUICamera", cams);
		guiCam.AddComponent<Camera>().isOrthoGraphic = true;
		guiCam.AddComponent<GUICamera>();
		Go("Item", null).AddComponent<ItemCmn>();
		Box("ItemValidRange", null, Vector3.zero, new Vector3(100, 100, 100000));

		GameObject road = Go("Road", null);
		PlatformBase pb = road.AddComponent<PlatformBase>();
		pb.m_headAnchor = new PlatformBase.anchorData { enabled = true, pos = new Vector3(0, 0, 21) };
		pb.m_tailAnchor = new PlatformBase.anchorData { enabled = true, pos = new Vector3(0, 0, -21) };
		Box("Ground", road, new Vector3(0, -0.5f, 0), new Vector3(16, 1, 42));
		Box("Wall", road, new Vector3(9, 5, 0), new Vector3(1, 10, 42));
		Host.MakePrefab(road);
		CourseData cd = Go("CourseData_" + Id, Go("CourseData", null).AddComponent<CourseDataManager>().gameObject, false).AddComponent<CourseData>();
		cd.m_startingObjs_Platform = new GameObject[] { road, road, road };
		cd.m_backGroundObj = Go("Background", null, false);
		Go("Sky", cd.m_backGroundObj, false);
		LevelCmn.featureSet[] features = new LevelCmn.featureSet[(int)LevelCmn.partEnum.NUM];
		for (int i = 0; i < features.Length; i++) features[i] = new LevelCmn.featureSet();
		LevelCmn.percentage p = new LevelCmn.percentage { percent = 100 };
		p.prefab.prefab = road;
		features[(int)LevelCmn.partEnum.PLATFORM] = new LevelCmn.featureSet { id = "road", list = new[] { p }, isNothingToBePlaced = false };
		cd.m_courses = new[] { new LevelCmn.courseSet { courseName = Id, length = 1000, features = features } };

		GameObject platforms = Go("Platforms", null, false);
		platforms.AddComponent<PlatformManager>();
		platforms.AddComponent<PlatformCmn>();
		platforms.AddComponent<CourseManager>();
		platforms.AddComponent<PlatformWatchPlayer>();
		platforms.AddComponent<PlatformCheckInBounds>();
		platforms.AddComponent<PlatformManagerCmn>();
		Go("Stage", platforms).AddComponent<PlatformStage>();
		GameObject clones = Go("Clones", platforms);
		foreach (string n in new[] { "ClonePlatform", "CloneItem", "CloneNPC", "CloneGround_r", "CloneGround_l", "CloneGroundItem_r", "CloneGroundItem_l" })
			Go(n, clones).AddComponent<CloneManager>();
		s.Platforms = platforms;

		GameObject man = Go("ExitMan", null);
		man.AddComponent<ExitMan>();
		CharacterController cc = man.GetComponent<CharacterController>();
		cc.center = new Vector3(0, 1, 0);
		cc.height = 2;
		Animation anim = man.AddComponent<Animation>();
		man.AddComponent<ExitManAttachItem>();
		GameObject arm = Go("Armature", man);
		Box("Collider", arm, new Vector3(0, 1, 0), new Vector3(1, 2, 1));
		Go("Pelvis_Ori", arm).AddComponent<SkinnedMeshRenderer>();
		PlayerCmn.animationDataClass[] ad = new PlayerCmn.animationDataClass[System.Enum.GetNames(typeof(playerMotion)).Length];
		for (int i = 0; i < ad.Length; i++) {
			AnimationClip clip = new AnimationClip();
			clip.name = ((playerMotion)i).ToString();
			anim.AddClip(clip, clip.name);
			ad[i] = new PlayerCmn.animationDataClass { motion = (playerMotion)i, clip = clip, speed = 10, motionSpeed = 1 };
		}
		Host.MakePrefab(man);
		GameObject player = Go("Player", null);
		PlayerCmn pc = player.AddComponent<PlayerCmn>();
		pc.m_playerModelPrefab = man;
		pc.m_3D_playerPosition = new Vector3(0, 0.5f, 0);
		pc.m_motionData = new PlayerCmn.motionDataClass { crossfade_time_default = 0.1f, ad = ad };
		pc.m_behaviorData = new PlayerCmn.behaviorDataClass { jump = new PlayerCmn.jumpDataClass(), slide = new PlayerCmn.slideDataClass() };
		pc.m_inputDefines = new PlayerCmn.inputDefinesClass { m_trackInfo = new InputTrackInfo(), m_sideSpeedInfo = new SideSpeedInfo() };
		pc.m_cheatDefines = new PlayerCmn.cheatClass();
		player.AddComponent<PlayerMotionController>();
		player.AddComponent<PlayerManager>();
		player.AddComponent<PlayerItemWork>();
		player.AddComponent<ExitManChangeManager>();
		s.PlayerSkillManager = player.AddComponent<PlayerSkillManager>();

		GameObject input = Go("InputGame", null);
		InputGame ig = input.AddComponent<InputGame>();
		foreach (string n in new[] { "Analog", "Digital", "Digital2" }) Go(n, input, false);

		GameObject gui = Go("GUI", null);
		gui.AddComponent<GUIParent>();
		gui.AddComponent<GUIButtonManager>();
		Go("FadeEffect", gui).AddComponent<GUILabel>().gameObject.AddComponent<FadeEffect>();
		GUIButton pause = Button("Pause", gui, 360, 200);
		GUIButton adIcon = Button("AdIcon", gui, -360, 200);
		GUIAdIcomShowUp adShow = adIcon.gameObject.AddComponent<GUIAdIcomShowUp>();
		GameObject skillBtn = Go("Skill", gui, false);
		GUISkillButton skill = skillBtn.AddComponent<GUISkillButton>();
		skill.m_default = skill.m_slow = new Material(Shader.Find("ex2D/Alpha Blended"));
		GUIButton skillButton = Button("SkillButton", skillBtn, 0, -200);
		GameObject[] count = { Quad("3", gui, 0, 0, 100, 100), Quad("2", gui, 0, 0, 100, 100), Quad("1", gui, 0, 0, 100, 100), Quad("Dash", gui, 0, 0, 200, 100) };
		GameObject peep = Quad("PeepHole", gui, 0, 0, 800, 480);
		peep.AddComponent<Animation>();
		PeepHole peepHole = peep.AddComponent<PeepHole>();
		TimeItem2 timeItem = Go("TimeItem", gui).AddComponent<TimeItem2>();
		timeItem.m_plusOne = Quad("+1", timeItem.gameObject, -300, -100, 60, 40);
		timeItem.m_plusThree = Quad("+3", timeItem.gameObject, -300, 200, 60, 40);
		timeItem.m_speed_a2b = timeItem.m_speed_b2d = 400;
		s.TimeItem2 = timeItem;

		GameObject game = Go("Game", null);
		GameCmn gameCmn = game.AddComponent<GameCmn>();
		GameObject parts = Go("GUIParts", game);
		Go("Time", Go("GameInfo", parts, false)).AddComponent<GUITimer>();
		InputGUIControl igc = Go("InputGUIControl", parts).AddComponent<InputGUIControl>();
		igc.m_InputGameObj = input;
		igc.m_InputGame = ig;
		GUIPauseRollingStartMove pauseMove = Go("PauseMove", parts).AddComponent<GUIPauseRollingStartMove>();
		pauseMove.m_pauseObj = pause.gameObject;
		pauseMove.m_button = pause;
		pauseMove.m_startX = 480;
		GUISkillRollingStartMove skillMove = Go("SkillMove", parts).AddComponent<GUISkillRollingStartMove>();
		skillMove.m_skillBtnObj = skillBtn;
		skillMove.m_button = skillButton;
		GUIStaticsRollingStartMove staticsMove = Go("StaticsMove", parts).AddComponent<GUIStaticsRollingStartMove>();
		staticsMove.m_staticsObj = Quad("Statics", gui, 0, 200, 300, 60);
		staticsMove.m_startY = 300;
		GameObject warn = Go("Warning", parts);
		WarningManager warning = warn.AddComponent<WarningManager>();
		warning.m_warningWText = Quad("WarningText", warn, 0, 100, 400, 60).AddComponent<WarningUV>();
		warning.m_warning = Quad("WarningBand", warn, 0, 0, 800, 480).AddComponent<WarningUV>();

		GameObject f0 = Go("_0_Initialize", game, false), f1 = Go("_1_Start", game, false), f2 = Go("_2_Play", game, false);
		_1_RollingStart rolling = Go("_1_RollingStart", game).AddComponent<_1_RollingStart>();
		gameCmn.m_StartFlow = f0;
		f0.AddComponent<_0_Initialize>().m_nextObject = f1;
		f1.AddComponent<_1_Start>().m_nextObject = f2;
		_2_Play play = f2.AddComponent<_2_Play>();
		play.m_nextObject = Go("_3_GameOver", game, false);
		play.m_pauseObject = Go("_2a_Pause", f2, false);
		play.m_skillBtn = skillBtn;
		play.m_rollingStart = rolling;
		play.m_warningManager = warning;
		play.m_peepHole = peepHole;
		rolling.m_3sec = count[0];
		rolling.m_2sec = count[1];
		rolling.m_1sec = count[2];
		rolling.m_Dash = count[3];
		rolling.m_skillButton = skill;
		rolling.m_inputGuiControl = igc;
		rolling.m_PauseRollingStartMove = pauseMove;
		rolling.m_SkillRollingStartMove = skillMove;
		rolling.m_StaticsRollingStartMove = staticsMove;
		rolling.m_AdIconShowUp = adShow;
		rolling.m_GameScore = game.AddComponent<GameScore>();
		rolling.m_SelecItems = Go("SelectItems", gui, false);

		Go("Effects", null).AddComponent<EffectsManager>();
		Go("Events", null).AddComponent<EventManager>();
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
		PlayMakerFSM fsm = new GameObject("FSM").AddComponent<PlayMakerFSM>();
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
}
