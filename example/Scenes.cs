// The scenes the game's code loads, as Unity would load them from the build: each builder creates the objects the
// scripts look up, with the game's own components and the Inspector values they need (the engine wakes them once the
// builder returns, in creation order, so S comes first). Art is blank placeholders.
using UnityEngine;

public static class Scenes
{
	public const string Course = "Town";

	public static void Register()
	{
		Host.RegisterScene(0, "boot", Boot);
		Host.RegisterScene(1, "startz", Startz);
		Host.RegisterScene(2, Course, Game);
		Host.RegisterScene(3, "Goal", Goal);
		Host.RegisterScene(4, "BlogWatcherOnOff", BlogWatcherOnOff);
	}

	// The services that live across scenes (each keeps its object on load): the ranking client, billing, the offer
	// wall, the help page check, the banner and the asset bundles the version check waits on; the house-ad code they
	// set up; Game Center and iAd, which remove themselves off their phones; and the boot's FSM.
	static void Boot()
	{
		ClientService();
		Go("AC_InAppBilling", null).AddComponent<AC_InAppBilling>().m_use = true;
		Go("AppDriverApp", null).AddComponent<AppDriverApp>();
		Go("ACheckHelpHtml", null).AddComponent<ACheckHelpHtml>();
		GameObject admob = Go("AdMob", null);
		admob.AddComponent<AdMob>().m_use = true;
		Go("AdMobAndroidAdapterForTD", admob).AddComponent<AdMobAndroidAdapterForTD>();
		Bundles();
		Go("AppleGameCenter", null).AddComponent<AppleGameCenter>();
		Go("Ad_iAd", null).AddComponent<Ad_iAd>().m_use = true;
		Go("_boot", null).AddComponent<PlayMakerFSM>();
	}

	// The ranking client with the user's records; startz makes one from it when it is the first scene.
	static GameObject ClientService()
	{
		GameObject svc = Go("ClientSvc", null);
		svc.AddComponent<ClientSvcManager>();
		svc.AddComponent<ClientSvc>();
		svc.AddComponent<UserInfoManager>();
		return svc;
	}

	// The start screen: startzInit with the item stand, the FSM that syncs with the server and starts the course, the
	// house ads, the banner, the loading bar, the door menu, and a developer's debug tools kept in the scene, off.
	static void Startz()
	{
		GameObject init = Go("_startzInit", null);
		startzInit si = init.AddComponent<startzInit>();
		init.AddComponent<PlayMakerFSM>();
		Go("BugFix", null).AddComponent<BugFix>();
		sz_ItemStand stand = Go("ItemStand", null).AddComponent<sz_ItemStand>();
		stand.m_product_list = new System.Collections.Generic.List<sz_ItemStand.Element>();
		for (dlc_reservedProduct p = dlc_reservedProduct.DLC_SKILL_START + 1; p < dlc_reservedProduct.DLC_SKILL_END; p++) {
			bool a = p.ToString().EndsWith("_a");
			PlayerSkill skill = dlc_skillItemInfo.GetSkill(p);
			stand.m_product_list.Add(new sz_ItemStand.Element { name = p.ToString(), product = p, skill = skill,
				numOfSkills = a ? 10 : 25, Price_AppDriver = a ? 30 : 60, Price_DistancePoint = a ? 300 : 600 });
			if (!a) continue;
			GameObject count = Go("Count_" + skill, stand.gameObject);
			count.AddComponent<TextMesh>();
			count.AddComponent<sz_ItemCounter>().m_skill = skill;
		}
		si.ItemStand = stand;
		si.dbg_ClientSVC_prefab = Host.MakePrefab(ClientService);
		Quad("ProductDisplay", stand.gameObject, 0, 0, 200, 60).AddComponent<sz_ProductsDisplay>();
		Bundles();
		Go("AdMob_StartZ", null).AddComponent<AdMob_StartZ>();

		GameObject mainCam = Go("Main Camera", null, 0, 0, -10);
		mainCam.AddComponent<Camera>();
		GameObject loading = Go("Loading", null, false);
		StartZLoadingProgress prg = loading.AddComponent<StartZLoadingProgress>();
		prg.m_loadingBar = Quad("Bar", loading, 0, -200, 1, 20).transform;
		prg.m_percent = Go("Percent", loading).AddComponent<StartZPercentages>();
		Renderer[] digits = new Renderer[4];
		for (int i = 0; i < 4; i++) digits[i] = Quad("Digit" + i, prg.m_percent.gameObject, 20 * i, -170, 16, 20).GetComponent<Renderer>();
		prg.m_percent.m_render0 = digits[0];
		prg.m_percent.m_render1 = digits[1];
		prg.m_percent.m_render2 = digits[2];
		prg.m_percent.m_render3 = digits[3];
		Go("StartZManager", null).AddComponent<StartZManager>().loadPrg = prg;

		// The door menu: title buttons, then the door select with its fade, then the loading screen of the chosen door.
		GameObject menu1 = Go("StartMenu1", null), menu2 = Go("StartMenu2", null, false), next = Go("StartMenuLoading", null, false);
		menu1.AddComponent<StartMenuManager1>().m_Next = menu2;
		float y = -160;
		foreach (string n in new string[] { "Exit", "Option", "Play" }) {
			GameObject b = Quad(n, menu1, 0, y, 160, 60);
			b.AddComponent<exViewportPosition>();
			b.AddComponent<StartMenuButtonCntrol>().m_waitsec = 0.2f;
			Quad(n + "_ON", menu1, 0, y, 160, 60).AddComponent<exViewportPosition>();
			y += 80;
		}
		StartMenuManager2 m2 = menu2.AddComponent<StartMenuManager2>();
		m2.m_Next = next;
		m2.m_CameraMain = mainCam;
		m2.m_SelectCameraObj = Go("SelectCamera", menu2, 0, 0, -10);
		Camera select = m2.m_SelectCameraObj.AddComponent<Camera>();
		select.isOrthoGraphic = true;
		m2.m_RefenceBoundObj = Go("Bound", menu2);
		m2.m_RefenceBoundObj.transform.localScale = new Vector3(16, 10, 1);
		Go("FadeIn", menu2).AddComponent<FadeInOut>().m_camera = select;
		StartMenuDoorManager doors = Go("Doors", menu2).AddComponent<StartMenuDoorManager>();
		doors.m_camera = select;
		doors.m_material = new Material(Shader.Find("ex2D/Alpha Blended"));
		doors.m_stageSelect = Quad("StageSelect", doors.gameObject, 0, 4, 8, 1);
		GameObject door = Quad("Door_" + Course, doors.gameObject, 0, 0, 2, 4);
		door.AddComponent<Animation>();
		doors.m_doorList = new StartMenuDoorManager.doorData[] { new StartMenuDoorManager.doorData { name = Course, obj = door, anim = new AnimationClip(), scene = Course } };
		StartMenuBackground bg = next.AddComponent<StartMenuBackground>();
		Quad("Back", next, 0, 0, 1, 1);
		Quad("Front", next, 0, 0, 1, 1);
		Material art = new Material(Shader.Find("ex2D/Alpha Blended"));
		art.mainTexture = new Texture2D(800, 480, TextureFormat.ARGB32, false);
		bg.m_list = new StartMenuBackground.LoadingData[] { new StartMenuBackground.LoadingData { m_front = art, m_back = art } };
		next.AddComponent<StartMenuLoading>();

		// A developer's debug tools, kept in the scene and switched off for release.
		GameObject debug = Go("Debug", null);
		Go("DetectLeak", debug, false).AddComponent<DetectLeak>();
		Go("DetectLeaks", debug, false).AddComponent<DetectLeaks>();
		Go("IABUIManager", debug, false).AddComponent<IABUIManager>();
		Go("OpenTouchKeyboardDebug", debug, false).AddComponent<OpenTouchKeyboardDebug>().m_text = "";
	}

	// The on/off screen a first run is sent to (its screen was an FSM): an empty placeholder.
	static void BlogWatcherOnOff()
	{
	}

	static void Goal()
	{
		Sns();
		Go("Camera", Go("Result_Screen_Goal", Go("OFF", Go("Game Over Screen Goal", null)))).AddComponent<Camera>();
		Go("GoalPlay", null).AddComponent<GoalPlay>();
	}

	// The course scene.
	static void Game()
	{
		S s = Go("_3D", null).AddComponent<S>();
		Go("BugFix", null).AddComponent<BugFix>();
		Go("RenderingQueueDefines", null).AddComponent<RenderingQueueDefines>();
		Go("start3D", null).AddComponent<start3D>();
		Diagnostics();

		GameObject cams = Go("Cameras", null);
		cams.AddComponent<CameraManager>();
		GameObject audio = Go("Audio", cams);
		audio.AddComponent<AudioSource>().volume = 0.8f;
		audio.AddComponent<AudioOnOff>();
		GameObject followZ = Go("FollowZ", cams);
		followZ.AddComponent<CameraController>();
		followZ.AddComponent<CameraFollow>();
		Go("Camera Main", followZ).AddComponent<Camera>();
		GameObject followXYZ = Go("FollowXYZ", cams);
		followXYZ.AddComponent<CameraController>();
		followXYZ.AddComponent<CameraFollowXYZ>();
		Go("Camera XYZ", followXYZ).AddComponent<Camera>();
		GameObject guiCam = Go("GUICamera", cams, 0, 0, -100);
		Camera gc = guiCam.AddComponent<Camera>();
		gc.isOrthoGraphic = true;
		gc.farClipPlane = 200;
		guiCam.AddComponent<GUICamera>();

		ItemCmn items = Go("Item", null).AddComponent<ItemCmn>();
		items.m_idata = new ItemCmn.itemDataClass[] {
			Item(itemEnum.CAPSULE, transitOrderEnum.NONE, 1), Item(itemEnum.FIRSTAIDKIT, transitOrderEnum.GOTO_RUN_MODE, 0),
			Item(itemEnum.MILK, transitOrderEnum.GOTO_WEAKEN_MODE, 0), Item(itemEnum.MILKHALF, transitOrderEnum.GOTO_WEAKEN_MODE, 0),
			Item(itemEnum.TABLET, transitOrderEnum.GOTO_A_MODE_TO_UPGRADE, 0), Item(itemEnum.TOILETPAPER, transitOrderEnum.GOTO_DASH_MODE, 3) };
		// The window in which pooled items and obstacles are switched on: the whole course.
		Box("ItemValidRange", null, Vector3.zero, new Vector3(100, 100, 100000), null);

		// The course: platform, obstacle and item prefabs, and the table of what is placed.
		GameObject road = Go("Road", null);
		PlatformBase pb = road.AddComponent<PlatformBase>();
		pb.m_headAnchor = new PlatformBase.anchorData { enabled = true, pos = new Vector3(0, 0, 21) };
		pb.m_tailAnchor = new PlatformBase.anchorData { enabled = true, pos = new Vector3(0, 0, -21) };
		Box("Ground", road, new Vector3(0, -0.5f, 0), new Vector3(16, 1, 42), null);
		Box("Wall_L", road, new Vector3(-9, 5, 0), new Vector3(1, 10, 42), null);
		Box("Wall_R", road, new Vector3(9, 5, 0), new Vector3(1, 10, 42), null);
		Host.MakePrefab(road);
		GameObject cars = Go("Cars", null);
		Box("Car", cars, new Vector3(0, 0.5f, 10), new Vector3(2, 1, 1), "Death_Car");
		Host.MakePrefab(cars);
		GameObject caps = Go("Capsules", null);
		GameObject cap = Go("C_", caps, 0, 0.5f, -10);
		cap.AddComponent<Capsule>();
		Box("Hit", cap, Vector3.zero, Vector3.one, "Item");
		Host.MakePrefab(caps);

		GameObject cdm = Go("CourseData", null);
		cdm.AddComponent<CourseDataManager>();
		CourseData cd = Go("CourseData_" + Course, cdm, false).AddComponent<CourseData>();
		cd.m_startingObjs_Platform = new GameObject[] { road, road, road };
		cd.m_backGroundObj = Go("Background", null, false);
		Go("Sky", cd.m_backGroundObj, false);
		// The course's rail beyond the left wall: its train (scenery, no collider) runs from the start mark to the end
		// mark and starts again.
		GameObject rail = Go("Rail", cd.m_backGroundObj, -20, 1.5f, 0);
		TrainControlNeo train = Blank("Train", rail).AddComponent<TrainControlNeo>();
		train.transform.localScale = new Vector3(3, 3, 20);
		train.m_startMark = Go("StartMark", rail);
		train.m_endMark = Go("EndMark", rail, 0, 0, 300);
		LevelCmn.featureSet[] features = new LevelCmn.featureSet[(int)LevelCmn.partEnum.NUM];
		for (int i = 0; i < features.Length; i++) features[i] = new LevelCmn.featureSet();
		features[(int)LevelCmn.partEnum.PLATFORM] = Feature(road);
		features[(int)LevelCmn.partEnum.NPC] = Feature(cars);
		features[(int)LevelCmn.partEnum.ITEM] = Feature(caps);
		features[(int)LevelCmn.partEnum.GROUND_ITEM_R] = Feature(Pavement());
		features[(int)LevelCmn.partEnum.GROUND_L] = Feature(Walkers());
		features[(int)LevelCmn.partEnum.GROUND_ITEM_L] = Feature(PavementItems());
		// Two course sets a run passes through: the street, then a stretch with no cars.
		LevelCmn.featureSet[] noCars = (LevelCmn.featureSet[])features.Clone();
		noCars[(int)LevelCmn.partEnum.NPC] = new LevelCmn.featureSet();
		cd.m_courses = new LevelCmn.courseSet[] { new LevelCmn.courseSet { courseName = Course, length = 400, features = features },
			new LevelCmn.courseSet { courseName = Course + "_NoCars", length = 600, features = noCars } };
		// The course's light and its haze: linear fog from 50 m to 300 m.
		cd.m_ambientLight = new Color(0.5f, 0.5f, 0.55f, 1);
		cd.m_fog = true;
		cd.m_fogColor = new Color(0.75f, 0.8f, 0.85f, 1);
		cd.m_fogMode = FogMode.Linear;
		cd.m_fogStartDistance = 50;
		cd.m_fogEndDistance = 300;

		GameObject platforms = Go("Platforms", null, false);
		platforms.AddComponent<PlatformManager>();
		platforms.AddComponent<PlatformCmn>();
		platforms.AddComponent<CourseManager>();
		platforms.AddComponent<PlatformWatchPlayer>();
		platforms.AddComponent<PlatformCheckInBounds>();
		platforms.AddComponent<PlatformManagerCmn>();
		Go("Stage", platforms).AddComponent<PlatformStage>();
		GameObject clones = Go("Clones", platforms);
		foreach (string n in new string[] { "ClonePlatform", "CloneItem", "CloneNPC", "CloneGround_r", "CloneGround_l", "CloneGroundItem_r", "CloneGroundItem_l" })
			Go(n, clones).AddComponent<CloneManager>();
		s.Platforms = platforms;

		// The player: the model prefab and its motion and behaviour tables.
		GameObject man = Go("ExitMan", null);
		man.AddComponent<ExitMan>();
		CharacterController cc = man.GetComponent<CharacterController>();
		cc.center = new Vector3(0, 1, 0);
		cc.height = 2;
		Animation anim = man.AddComponent<Animation>();
		man.AddComponent<ExitManAttachItem>();
		GameObject arm = Go("Armature", man);
		Box("Collider", arm, new Vector3(0, 1, 0), new Vector3(1, 2, 1), null);
		Go("Pelvis_Ori", arm).AddComponent<SkinnedMeshRenderer>();
		float[] speeds = { 0, 0, 7, 10, 15, 10, 0, 0, 10, 0 };
		PlayerCmn.animationDataClass[] ad = new PlayerCmn.animationDataClass[speeds.Length];
		for (int i = 0; i < ad.Length; i++) {
			AnimationClip clip = new AnimationClip();
			clip.name = ((playerMotion)i).ToString();
			anim.AddClip(clip, clip.name);
			ad[i] = new PlayerCmn.animationDataClass { motion = (playerMotion)i, clip = clip, speed = speeds[i], motionSpeed = 1 };
		}
		// The clip a costume plays once it is put on.
		anim.AddClip(Clip("Start"), "Start");
		Host.MakePrefab(man);

		GameObject player = Go("Player", null);
		PlayerCmn pc = player.AddComponent<PlayerCmn>();
		pc.m_playerModelPrefab = man;
		pc.m_3D_playerPosition = new Vector3(0, 0.5f, 0);
		pc.m_motionData = new PlayerCmn.motionDataClass { crossfade_time_default = 0.1f, ad = ad };
		PlayerCmn.hitData hit = new PlayerCmn.hitData { force_vector = new Vector3(0, 0, -0.2f), force_time = 0.2f, bump_time = 0.5f, invincible_time = 1 };
		pc.m_behaviorData = new PlayerCmn.behaviorDataClass {
			hitNpc = new PlayerCmn.hitNpcDataClass { hd = hit },
			jump = new PlayerCmn.jumpDataClass { up_force = 8, force_time = 0.4f, crossfade_time = 0.1f },
			dash = new PlayerCmn.dashDataClass { timeLimitSec = 3 },
			hitTrshcanWeaken = new PlayerCmn.hitTrashCanAtWeakenDataClass { hd = hit },
			slide = new PlayerCmn.slideDataClass { minimum_time = 0.5f, maxmum_time = 1 },
			cont = new PlayerCmn.continueDataClass() };
		pc.m_inputDefines = new PlayerCmn.inputDefinesClass { m_trackInfo = new InputTrackInfo(), m_sideSpeedInfo = new SideSpeedInfo() };
		pc.m_cheatDefines = new PlayerCmn.cheatClass();
		player.AddComponent<PlayerMotionController>();
		player.AddComponent<PlayerManager>();
		player.AddComponent<PlayerItemWork>();
		player.AddComponent<ExitManChangeManager>();
		s.PlayerSkillManager = player.AddComponent<PlayerSkillManager>();
		// The player's shadow: a blank sprite laid flat on the ground.
		pc.m_playerShadowPrefab = Host.MakePrefab(Quad("Shadow", null, 0, 0, 1, 0.01f));
		pc.m_shadowY = 0.01f;
		player.AddComponent<ExitManShadow>();

		// Touch controls: jump and slide buttons, the left and right areas.
		GameObject input = Go("InputGame", null);
		InputGame ig = input.AddComponent<InputGame>();
		Go("Analog", input, false);
		GameObject digital = Go("Digital", input, false);
		GameObject digital2 = Go("Digital2", input, false);
		Quad("Jump_r", Go("Jump", digital).AddComponent<InputDigitalJump>().gameObject, 300, 40, 160, 120);
		Quad("Slide_r", Go("Slide", digital).AddComponent<InputDigitalSlide>().gameObject, -300, 40, 160, 120);
		Lanes(digital);
		// Digital_2: the lane areas, and jump and slide over the whole screen.
		Lanes(digital2);
		Go("JumpSlide", digital2).AddComponent<InputDigital2JumpSlide>().rect = new Rect(0, 0, 800, 480);

		// The GUI: buttons, countdown signs, continue dialog, result screen.
		GameObject guiRoot = Go("GUI", null);
		guiRoot.AddComponent<GUIParent>();
		guiRoot.AddComponent<GUIButtonManager>();
		Go("GUICursor", Go("etc", guiRoot)).AddComponent<GUICursor>();
		GameObject fadeObj = Go("FadeEffect", guiRoot, 0, 0, 10);
		fadeObj.AddComponent<GUILabel>();
		FadeEffect fade = fadeObj.AddComponent<FadeEffect>();
		GUIButton pause = Button("Pause", guiRoot, 360, 200);
		GUIButton resume = Button("Resume", guiRoot, 0, 60);
		GUIButton restart = Button("Restart", guiRoot, 0, -20);
		GUIButton exit = Button("Exit", guiRoot, 0, -100);
		GUIButton adIcon = Button("AdIcon", guiRoot, -360, 200);
		GUIAdIcomShowUp adShow = adIcon.gameObject.AddComponent<GUIAdIcomShowUp>();
		GameObject skillBtn = Go("Skill", guiRoot, false);
		GUISkillButton skill = skillBtn.AddComponent<GUISkillButton>();
		skill.m_default = new Material(Shader.Find("ex2D/Alpha Blended"));
		skill.m_slow = new Material(Shader.Find("ex2D/Alpha Blended"));
		GUIButton skillButton = Button("SkillButton", skillBtn, 0, -200);
		skillButton.gameObject.active = true;
		GameObject[] count = { Quad("3", guiRoot, 0, 0, 100, 100), Quad("2", guiRoot, 0, 0, 100, 100), Quad("1", guiRoot, 0, 0, 100, 100), Quad("Dash", guiRoot, 0, 0, 200, 100) };
		count[3].active = false;
		GameObject statics = Quad("Statics", guiRoot, 0, 200, 300, 60);
		GUIStatics hud = statics.AddComponent<GUIStatics>();
		hud.m_MeterDigit = Digits<GUIStaticsAtlas>("Meter_", statics, 4, 0.25f);
		hud.m_SecDigit = Digits<GUIStaticsAtlas>("Second_", statics, 3, 0);
		hud.m_TotalTimeDigit = Digits<GUIStaticsAtlas>("Total_", statics, 3, -0.25f);
		// The item select screen: each skill's picture drawn from its atlases' cells (blank), the info text and OK.
		GameObject selectItems = Go("SelectItems", guiRoot, false);
		Texture blank = new Texture2D(128, 640, TextureFormat.ARGB32, false);
		float x = -300;
		foreach (System.Type t in new System.Type[] { typeof(GUIRollingStartSkillSelectDash), typeof(GUIRollingStartSkillSelectFree), typeof(GUIRollingStartSkillSelectHiJump), typeof(GUIRollingStartSkillSelectSlow) }) {
			GameObject sel = Go(t.Name, selectItems);
			sel.AddComponent(t);
			GUIRollingStartSkillAtlas atlas = Quad("GUIRollingStartSkillAtlas", sel, x, 60, 120, 120).AddComponent<GUIRollingStartSkillAtlas>();
			atlas.m_DashSpeedUpAtlas = atlas.m_SkillAtlas = atlas.m_SkillAtlas_2 = atlas.m_OKAtlas = blank;
			x += 200;
		}
		GameObject info = Go("GUIRollingStartSkillSelectInfo", selectItems, 0, -80, 0);
		info.AddComponent<TextMesh>();
		info.AddComponent<GUIRollingStartSkillSelectInfo>();
		Quad("GUIRollingStartSkillSelectOK", selectItems, 0, -180, 160, 60).AddComponent<GUIRollingStartSkillSelectOK>();
		GameObject cont = Go("Continue", guiRoot, false);
		GUIContinue2 continue2 = cont.AddComponent<GUIContinue2>();
		Go("Yes", cont).AddComponent<GUIContinue2Yes>();
		Go("No", cont).AddComponent<GUIContinue2No>();
		GameObject peep = Quad("PeepHole", guiRoot, 0, 0, 800, 480);
		peep.GetComponent<Renderer>().enabled = false;
		peep.AddComponent<Animation>().clip = Clip("PeepHole");
		PeepHole peepHole = peep.AddComponent<PeepHole>();
		peepHole.m_scale = 3;
		GameObject gameOver = Go("GameOver", guiRoot, false);
		ResultScreenControl result = s.ResultScreenControl = gameOver.AddComponent<ResultScreenControl>();
		s.ResultScreenCamera1 = Go("Camera", gameOver).AddComponent<Camera>();
		s.SNS = Sns();
		result.m_obj = Go("Result", gameOver);
		result.m_reffer = Go("ResultLayout", gameOver);
		result.m_mat = new Material(Shader.Find("ex2D/Alpha Blended"));
		result.m_resultScreenTextures = new ResultScreenControl.deathPanelSet[0];
		// The course's icon, drawn with its entry's texture.
		StageIconControl icon = Go("StageIcon", gameOver).AddComponent<StageIconControl>();
		icon.m_stageIcon = Quad("Icon", icon.gameObject, -250, 100, 100, 100);
		icon.m_data = new StageIconControl.dataset[] { new StageIconControl.dataset { name = Course, tex = new Texture2D(100, 100, TextureFormat.ARGB32, false) } };
		// The score and high score digits, laid out as their ResultLayout twins, drawn from ResultScreenAsset's cells.
		foreach (string n in new string[] { "Score", "HiScore" }) {
			float y = n == "Score" ? 0.5f : -0.5f;
			Digits<SetDigitNumber>("Number_", Go(n, result.m_obj, 0, y, 0), 4, 0);
			GameObject twin = Go(n, result.m_reffer, 0, y, 0);
			for (int i = 0; i < 4; i++) Go("Number_" + i, twin, 0.3f - 0.1f * i, 0, 0).transform.localScale = new Vector3(0.1f, 0.25f, 1);
		}
		Go("ResultScreenAsset", null).AddComponent<_NumberAsset>();
		Gifts(s, guiRoot);
		TimeItem2 timeItem = Go("TimeItem", guiRoot).AddComponent<TimeItem2>();
		timeItem.m_plusOne = Quad("+1", timeItem.gameObject, -300, -100, 60, 40);
		timeItem.m_plusThree = Quad("+3", timeItem.gameObject, -300, 200, 60, 40);
		timeItem.m_numberOfClones = 2;
		timeItem.m_speed_a2b = timeItem.m_speed_b2d = 400;
		s.TimeItem2 = timeItem;

		// The game: flows, HUD, the GUI's slide-ins, warning.
		GameObject game = Go("Game", null);
		GameCmn gameCmn = game.AddComponent<GameCmn>();
		GameScore score = game.AddComponent<GameScore>();
		s.AppleGameCenter_3D = game.AddComponent<AppleGameCenter_3D>();
		game.AddComponent<Ad_iAd_3D>();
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
		skillMove.m_startY = -300;
		GUIStaticsRollingStartMove staticsMove = Go("StaticsMove", parts).AddComponent<GUIStaticsRollingStartMove>();
		staticsMove.m_staticsObj = statics;
		staticsMove.m_startY = 300;
		GameObject warn = Go("Warning", parts);
		WarningManager warning = warn.AddComponent<WarningManager>();
		warning.m_warningWText = Quad("WarningText", warn, 0, 100, 400, 60).AddComponent<WarningUV>();
		warning.m_warning = Quad("WarningBand", warn, 0, 0, 800, 480).AddComponent<WarningUV>();

		GameObject f0 = Go("_0_Initialize", game, false), f1 = Go("_1_Start", game, false), f2 = Go("_2_Play", game, false);
		GameObject f2a = Go("_2a_Pause", f2, false), f3 = Go("_3_GameOver", game, false), f4 = Go("_4_ResetStart", game, false);
		_1_RollingStart rolling = Go("_1_RollingStart", game).AddComponent<_1_RollingStart>();
		gameCmn.m_StartFlow = f0;
		f0.AddComponent<_0_Initialize>().m_nextObject = f1;
		f1.AddComponent<_1_Start>().m_nextObject = f2;
		_2_Play play = f2.AddComponent<_2_Play>();
		play.m_nextObject = f3;
		play.m_pauseObject = f2a;
		play.m_skillBtn = skillBtn;
		play.m_rollingStart = rolling;
		play.m_warningManager = warning;
		play.m_peepHole = peepHole;
		play.m_continue = continue2;
		play.m_pauseButton = pause;
		play.m_skillButton = skillButton;
		_2a_Pause pauseFlow = f2a.AddComponent<_2a_Pause>();
		pauseFlow.m_reStartObject = f4;
		pauseFlow.m_pause = pause;
		pauseFlow.m_resume = resume;
		pauseFlow.m_restart = restart;
		pauseFlow.m_exit = exit;
		pauseFlow.m_adIcon = adIcon;
		s.PlayerSkillManager.m_pause = pauseFlow;
		skill.m_pause = pauseFlow;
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
		rolling.m_GameScore = score;
		rolling.m_SelecItems = selectItems;
		_3_GameOver over = f3.AddComponent<_3_GameOver>();
		over.m_restartObj = f4;
		over.m_gameOverGUI = gameOver;
		over.m_ad = HouseAd(over);
		result.m_callingObject = over;
		_4_ResetStart reset = f4.AddComponent<_4_ResetStart>();
		reset.m_nextObject = f1;
		reset.m_fadeEffect = fade;
		reset.m_inputGUIControl = igc;
		reset.m_pauseRollingStartMove = pauseMove;
		reset.m_skillRollingStartMove = skillMove;
		reset.m_staticsRollingStartMove = staticsMove;
		reset.m_GUIAdIcon = adShow;
		reset.m_warningManager = warning;

		gameCmn.m_DebugStartFlow = DebugStart(game, f0, cd.gameObject);
		s.AssetBundles3D = Bundles();
		Go("AdMob", null).AddComponent<AdMob_3D>();
		s.GUIButtonAnimationAsset = Go("GUIButtonAnimationAsset", null).AddComponent<GUIButtonAnimationAsset>();
		s.GUIButtonAnimationAsset.clips = new AnimationClip[] { Clip("Fade_On"), Clip("On_Fade_Out"), Clip("Button_On"), Clip("Button_Off") };
		GameObject effects = Go("Effects", null);
		effects.AddComponent<EffectsManager>();
		GameObject dash = Go("DashEffect", effects);
		dash.AddComponent<DashEffect>().m_effect = Go("Effect", dash, false);
		Effects(effects);
		Go("Events", null).AddComponent<EventManager>();
		Go("Analytics", null).AddComponent<Analytics>();
		// Blossom petals showered over the road at the start: a pool of petals from two prefabs, a few dropped each second.
		ShowerBlossom shower = Go("ShowerBlossom", null, 0, 5, 30).AddComponent<ShowerBlossom>();
		shower.m_prefabs = new GameObject[] { Petal("Petal0"), Petal("Petal1") };
		shower.m_numberOfBlossom = 20;
		shower.m_startNumberOfBlossom = 4;
		shower.m_hight = 10;
		shower.m_width = 16;
		shower.m_depth = 40;
		shower.m_periodtimeOfShowup = 1;
		// A train beyond the left wall that passes the player now and then.
		Box("Train", null, new Vector3(-12, 1.5f, 0), new Vector3(3, 3, 20), "Death_Train").gameObject.AddComponent<TrainControl>().m_waitTime = 5;
	}

	static GameObject Go(string name, GameObject parent, bool active = true)
	{
		return Go(name, parent, 0, 0, 0, active);
	}

	static GameObject Go(string name, GameObject parent, float x, float y, float z, bool active = true)
	{
		GameObject go = new GameObject(name);
		go.active = active;
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	// A blank sprite: a renderer of w x h pixels at (x, y) from the screen centre.
	static GameObject Quad(string name, GameObject parent, float x, float y, float w, float h)
	{
		GameObject go = Blank(name, parent);
		go.transform.position = new Vector3(x, y, 0);
		go.transform.localScale = new Vector3(w, h, 1);
		return go;
	}

	static GUIButton Button(string name, GameObject parent, float x, float y)
	{
		GameObject go = Go(name, parent, false);
		GUIButton b = go.AddComponent<GUIButton>();
		Quad(name + "_r", go, x, y, 80, 60);
		return b;
	}

	static BoxCollider Box(string name, GameObject parent, Vector3 pos, Vector3 size, string tag)
	{
		GameObject go = Go(name, parent, pos.x, pos.y, pos.z);
		BoxCollider b = go.AddComponent<BoxCollider>();
		b.size = size;
		if (tag != null) go.tag = tag;
		b.isTrigger = tag != null;
		return b;
	}

	static ItemCmn.itemDataClass Item(itemEnum id, transitOrderEnum order, float addTime)
	{
		return new ItemCmn.itemDataClass { name = id.ToString(), id = id, order = order, addTime = addTime };
	}

	static LevelCmn.featureSet Feature(GameObject prefab)
	{
		LevelCmn.percentage p = new LevelCmn.percentage();
		p.prefab.prefab = prefab;
		p.percent = 100;
		return new LevelCmn.featureSet { id = prefab.name, list = new LevelCmn.percentage[] { p }, isNothingToBePlaced = false };
	}

	// AssetBundles3D with its prefab: the asset bundle service on the published URLs, fetching the house ads and the
	// DLC list at start; and the house-ad code it sets up once they are in.
	static AssetBundles3D Bundles()
	{
		Go("AdInterstitial", null).AddComponent<AdInterstitial_Code>();
		AssetBundles3D ab3 = Go("AssetBundles3D", null).AddComponent<AssetBundles3D>();
		ab3.m_assetBundles_prefab = Host.MakePrefab(() => {
			GameObject o = Go("AssetBundles", null);
			AssetBundles ab = o.AddComponent<AssetBundles>();
			ab.m_urlMode = URLMODE.AUTO;
			ab.m_items = new[] {
				new AssetBundles.Data { abId = AB_ID.GAMEOVER_AD, filename = "GAMEOVER_AD", useType = AssetBundles.UseType.MUSTHAVE },
				new AssetBundles.Data { abId = AB_ID.DLC_ITEMLIST, filename = "DLC_ITEMLIST", useType = AssetBundles.UseType.MUSTHAVE } };
			return o;
		});
		return ab3;
	}

	// A developer's diagnostics, kept in the scene and switched off: the frame rate and the platform list (ex2D labels
	// kept at their screen corners) and the coroutine tests.
	static void Diagnostics()
	{
		GameObject debug = Go("Debug", null);
		Label<FrameRate>(debug, -390, 230, exPlane.Anchor.TopLeft);
		Label<GUIDbgPlatformInfo>(debug, -390, -230, exPlane.Anchor.BotLeft);
		Go("CoroutineTest", debug, false).AddComponent<CoroutineTest>();
		Go("CoroutineTest2", debug, false).AddComponent<CoroutineTest2>();
		Go("CoroutineTest3", debug, false).AddComponent<CoroutineTest3>();
	}

	// A switched-off ex2D label at (x, y) with T, kept at its anchor's corner of the screen.
	static void Label<T>(GameObject parent, float x, float y, exPlane.Anchor anchor) where T : Component
	{
		GameObject go = Blank(typeof(T).Name, parent);
		go.active = false;
		go.transform.position = new Vector3(x, y, 0);
		go.AddComponent<exSpriteFont>().anchor = anchor;
		go.AddComponent<GUIex2DAdjustScreen>();
		go.AddComponent<T>();
	}

	// The left and right lane areas of a control set.
	static void Lanes(GameObject set)
	{
		GUIArea_LR lr = Go("Area", set).AddComponent<GUIArea_LR>();
		lr.Area_L = Quad("Area_L", lr.gameObject, -300, -160, 200, 160).AddComponent<GUI2DAdjustScreen>();
		lr.Area_L.m_anchor = GUI2DAdjustScreen.Anchor.BotLeft;
		lr.Area_R = Quad("Area_R", lr.gameObject, 300, -160, 200, 160).AddComponent<GUI2DAdjustScreen>();
		lr.Area_R.m_anchor = GUI2DAdjustScreen.Anchor.BotRight;
		Go("Left", set).AddComponent<InputDigitalLeft>().area_lr = lr;
		Go("Right", set).AddComponent<InputDigitalRight>().area_lr = lr;
	}

	// The item window that slides a prize in (its panel shows the prize), the item box a kicked trash can opens, the
	// star the star gift moves along the course, and the bonus items the kiosks throw.
	static void Gifts(S s, GameObject guiRoot)
	{
		GameObject window = Quad("ItemWindow", guiRoot, 0, 100, 300, 120);
		s.ItemWindow = window.AddComponent<Item_window_action>();
		s.ItemWindow.m_itemPanel = Quad("ItemPanel", window, 0, 100, 0.4f, 1).AddComponent<ItemPanel>();
		s.ItemWindow.m_ratioTable = new Item_window_action.RateTable[] {
			new Item_window_action.RateTable { item = SkillGift.SLOWSKILL, ratio = 25 }, new Item_window_action.RateTable { item = SkillGift.FREETURN, ratio = 25 },
			new Item_window_action.RateTable { item = SkillGift.DASH, ratio = 25 }, new Item_window_action.RateTable { item = SkillGift.CONTINUE, ratio = 25 } };
		s.ItemBox = Go("ItemBox", guiRoot, false).AddComponent<ItemBox>();
		s.ItemBox.item_window = s.ItemWindow;

		GameObject gift = Go("StarGift", null);
		s.StarGift = gift.AddComponent<StarGift>();
		Box("Star", gift, Vector3.zero, Vector3.one, "Item").gameObject.AddComponent<MeshRenderer>();

		GameObject item = Go("C_", null);
		item.AddComponent<Capsule>();
		Box("Hit", item, Vector3.zero, Vector3.one, "Item").gameObject.AddComponent<MeshRenderer>();
		s.BonusCmn = Go("Bonus", null).AddComponent<BonusCmn>();
		s.BonusCmn.m_item = new BonusCmn.itemParameter[] { new BonusCmn.itemParameter { prefab = Host.MakePrefab(item) } };
		s.BonusCmn.m_fallingVerocity = 4;
		s.BonusCmn.m_hightFromGround = 0.5f;
		s.BonusCmn.m_kioskLady_warningRange = 30;
		s.BonusCmn.m_kioskLady_itemHightFallingFrom = 4;
		s.BonusCmn.m_kioskLady_animationTime = 0.5f;
	}

	// The right pavement's placed items, off the lanes: a trash can (kicked, it opens the item box), a star and a bonus
	// kiosk.
	static GameObject Pavement()
	{
		GameObject side = Go("Pavement_R", null);
		BoxCollider can = Box("Trashcan", side, new Vector3(6.5f, 0.5f, 10), Vector3.one, null);
		can.isTrigger = true;
		can.gameObject.AddComponent<MeshRenderer>();
		Animation anim = can.gameObject.AddComponent<Animation>();
		anim.clip = Clip("Stable_01");
		anim.AddClip(anim.clip, anim.clip.name);
		can.gameObject.AddComponent<Trashcan>();
		GameObject star = Go("Star", side, 6.5f, 1, -10);
		Box("Hit", star, Vector3.zero, Vector3.one, "Item").gameObject.AddComponent<MeshRenderer>();
		Go("Kiosk", side, 6.5f, 0, 0).AddComponent<BonusKiosk>();
		Host.MakePrefab(side);
		return side;
	}

	// The left pavement's walkers: one loiters in its area, one goes to its goal and walks back backwards.
	static GameObject Walkers()
	{
		GameObject side = Go("Pavement_L", null);
		NpcActionGoLoiter loiter = Go("Loiter", side, -6.5f, 0, 10).AddComponent<NpcActionGoLoiter>();
		loiter.m_areaObject = Block("Area", loiter.gameObject, Vector3.zero, new Vector3(2, 4, 4));
		loiter.m_IsAction = true;
		loiter.m_velocity = 1;
		Walker(loiter.gameObject);
		NpcActionGoStraightOrRound round = Go("StraightOrRound", side, -6.5f, 0, -10).AddComponent<NpcActionGoStraightOrRound>();
		round.m_goalObject = Block("Goal", round.gameObject, new Vector3(0, 0, 8), new Vector3(2, 2, 2));
		round.m_IsAction = true;
		round.m_velocity = 1.5f;
		round.m_stepBackForBackward = true;
		round.m_startPosXRandom = new NpcActionGoStraightOrRound.startPosXRandomClass();
		Walker(round.gameObject);
		Host.MakePrefab(side);
		return side;
	}

	// A walker: its walk clip, and the body the player would bump into.
	static void Walker(GameObject parent)
	{
		GameObject npc = Go("Npc", parent);
		npc.AddComponent<Animation>().clip = Clip("Walk");
		Box("Body", npc, new Vector3(0, 1, 0), new Vector3(1, 2, 1), "MobNPC").gameObject.AddComponent<MeshRenderer>();
	}

	// A hidden marker: a unit cube scaled to its size.
	static GameObject Block(string name, GameObject parent, Vector3 pos, Vector3 size)
	{
		GameObject go = Go(name, parent, pos.x, pos.y, pos.z);
		go.transform.localScale = size;
		go.AddComponent<MeshRenderer>();
		go.AddComponent<BoxCollider>();
		return go;
	}

	static AnimationClip Clip(string name)
	{
		AnimationClip clip = new AnimationClip();
		clip.name = name;
		return clip;
	}

	// The Twitter overlay: the bird that spins while waiting, the error and success messages and the camera that shows
	// them.
	static SNS Sns()
	{
		GameObject sns = Go("SNS", null);
		SNS s = sns.AddComponent<SNS>();
		s.m_iOS = Go("iOS", sns);
		GameObject tw = Go("TwitterWaiting", sns, false);
		s.m_tw = tw.AddComponent<TwitterWaiting>();
		s.m_tw.TwitterBird = Go("TwitterBird", tw, false);
		s.m_tw.TwitterBird.AddComponent<TwittweBird>();
		s.m_tw.ErrorMsg = Go("ErrorMsg", tw, false);
		s.m_tw.SuccessMsg = Go("SuccessMsg", tw, false);
		s.m_tw.Camera1 = Go("Camera", tw, false);
		s.m_tw.Camera1.AddComponent<Camera>();
		Go("AndroidTwitter", sns).AddComponent<AndroidTwitter>().m_SNS = s;
		s.m_courseName.Add(new SNS.Lang { id = Course, eng = Course, jpn = Course });
		s.m_courseName.Add(new SNS.Lang { id = "OFC", eng = "OFC", jpn = "OFC" });
		return s;
	}

	// The house ad the result's Restart and Quit show first, far above the course: the ad (tapped, it jumps), the next
	// button in front of it, and the camera they are seen and touched through.
	static GameObject HouseAd(_3_GameOver over)
	{
		GameObject panel = Go("GameOverAd", null, 0, 1000, 0, false);
		Camera cam = Go("AdCamera", panel, 0, 0, -10).AddComponent<Camera>();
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
		return panel;
	}

	static GameObject Sprite(string name, GameObject parent, float z)
	{
		GameObject go = Go(name, parent, 0, 0, z);
		go.AddComponent<MeshRenderer>().material = new Material(Shader.Find("ex2D/Alpha Blended"));
		go.AddComponent<BoxCollider>();
		return go;
	}

	// The debug start: its screen (a camera, two pages: the start and next buttons, then a back button, each page with
	// its cheats) picks the course and the cheats the run uses.
	static GameObject DebugStart(GameObject game, GameObject next, GameObject course)
	{
		GameObject dbg = Go("_00_DebugStartScreen", game, false);
		_00_DebugStartScreen start = dbg.AddComponent<_00_DebugStartScreen>();
		start.m_nextObject = next;
		start.m_CourseDataList = new GameObject[] { course };
		GameObject screen = start.m_DebugStartScreen = Go("DebugStartScreen", null, false);
		Camera cam = Go("Camera", screen, 0, 0, -10).AddComponent<Camera>();
		cam.isOrthoGraphic = true;
		cam.orthographicSize = 240;
		cam.depth = 1;
		GameObject page0 = Go("Page0", screen), page1 = Go("Page1", screen, false);
		Block("Start", page0, Vector3.zero, new Vector3(200, 60, 1)).AddComponent<exSpriteFont>();
		page0.transform.Find("Start").gameObject.AddComponent<StartGameButton>();
		Block("Next", page0, new Vector3(300, 0, 0), new Vector3(100, 60, 1)).AddComponent<NextPage>();
		Block("Back", page1, new Vector3(-300, 0, 0), new Vector3(100, 60, 1)).AddComponent<BackPage>();
		// The course, auto run, time limit and undead count on the first page; items, NPCs, the forced camera, the input
		// method and the BGM on the second; each page scaled to the screen.
		Cheat<CourceDataTextChange>(page0, 180);
		Cheat<AutoRunTextChange>(page0, 100);
		Cheat<RunningTimeTextChange>(page0, -100);
		Cheat<UnDeadModeTextChange>(page0, -180);
		Cheat<ItemOnOff>(page1, 180);
		Cheat<NpcOnOff>(page1, 90);
		Cheat<StartCameraSelect>(page1, 0);
		Cheat<InputStartSelect>(page1, -90);
		Cheat<SSBgmOnOff>(page1, -180);
		page0.AddComponent<SSScalePage>();
		page1.AddComponent<SSScalePage>();
		screen.AddComponent<DebugStartScreen>();
		return dbg;
	}

	// A cheat of the debug screen: a touchable blank label across the page, with the font its script writes to.
	static void Cheat<T>(GameObject page, float y) where T : Component
	{
		GameObject go = Block(typeof(T).Name, page, new Vector3(0, y, 0), new Vector3(400, 60, 1));
		go.AddComponent<exSpriteFont>();
		go.AddComponent<T>();
	}

	// The left pavement's items, off the lanes: half milk, first-aid kit, toilet paper, tablet and milk.
	static GameObject PavementItems()
	{
		GameObject side = Go("Pavement_L_Items", null);
		PavementItem<MilkHalf>(side, -12);
		PavementItem<FirstAidKit>(side, -6);
		PavementItem<ToiletPaper>(side, 0);
		PavementItem<Tablet>(side, 6);
		PavementItem<Milk>(side, 12);
		Host.MakePrefab(side);
		return side;
	}

	// An item root (its script names it by its first letter at Start) and its trigger tagged Item.
	static void PavementItem<T>(GameObject side, float z) where T : Component
	{
		GameObject item = Go(typeof(T).Name, side, -4.5f, 0.5f, z);
		item.AddComponent<T>();
		Box("Hit", item, Vector3.zero, Vector3.one, "Item");
	}

	// A row of n blank digit sprites named prefix + index (index 0, the ones, on the right), each with T.
	static T[] Digits<T>(string prefix, GameObject parent, int n, float y) where T : Component
	{
		T[] digits = new T[n];
		for (int i = 0; i < n; i++) {
			GameObject go = Blank(prefix + i, parent);
			go.transform.localPosition = new Vector3(0.3f - 0.1f * i, y, 0);
			go.transform.localScale = new Vector3(0.1f, 0.25f, 1);
			digits[i] = go.AddComponent<T>();
		}
		return digits;
	}

	// The effects the player's state starts, under /Effects (blank art): the dash zoom, the focus lines and the camera
	// effect they show with, the dash smoke and the slide smoke (four rows of puffs), the hit effect, the invincible
	// blink, the follow trail, the 1000 m effect and the blow lines.
	static void Effects(GameObject effects)
	{
		Go("DashZoom", effects).AddComponent<DashZoom>();
		FocusLineManager focus = Go("FocusLines", effects).AddComponent<FocusLineManager>();
		focus.m_getEffect = Go("CameraEffect", effects).AddComponent<GetEffect_Camera>();
		Go("Effect", focus.m_getEffect.gameObject);
		focus.m_focusLineControler = Go("Lines", focus.m_getEffect.gameObject, 0, 0, 5).AddComponent<FocusLineControler>();
		for (int i = 0; i < 3; i++) Blank("Line" + i, focus.m_focusLineControler.gameObject);
		GameObject puff = Blank("Smoke", null);
		SmokeEffect smoke = Go("DashSmoke", effects).AddComponent<SmokeEffect>();
		smoke.smokePrefab = Host.MakePrefab(puff);
		smoke.smokeControllData = new SmokeControllerData();
		GameObject slide = Go("SlideSmoke", effects);
		for (int i = 0; i < 4; i++) Blank("Smoke", Go(i.ToString(), slide));
		slide.AddComponent<SmokeSlideEffect>().smokeControllData = new SmokeControllerData();
		GameObject hit = Go("HitEffect", effects);
		Blank("Effect", hit).AddComponent<Animation>().clip = Clip("Hit");
		hit.AddComponent<GetEffect>();
		hit.AddComponent<HitEffect>();
		Go("Invincible", effects).AddComponent<InvincibleEffect>();
		Go("FollowTrail", effects).AddComponent<LineRenderer>().gameObject.AddComponent<FollowEffect>();
		Achieve1000 a1000 = Go("Achieve1000", effects).AddComponent<Achieve1000>();
		a1000.m_obj = Go("Effect", a1000.gameObject);
		a1000.m_animObjBG = Blank("BG", a1000.m_obj).AddComponent<Animation>();
		a1000.m_animObjBG.clip = Clip("BG");
		a1000.m_animObjFE = Blank("FE", a1000.m_obj).AddComponent<Animation>();
		a1000.m_animObjFE.clip = Clip("FE");
		// The blow lines shown round the camera while running, dashing and dying: a set of three lines, each a blank
		// sprite that plays its clip, which the manager copies up to the most lines a mode shows.
		BlowEffectManager blow = Go("BlowLines", effects).AddComponent<BlowEffectManager>();
		blow.m_define = new BlowEffectManager.effectDefineClass[] { Blow(playerBehavior.RUN, 3, 0.5f), Blow(playerBehavior.DASH, 12, 0.2f), Blow(playerBehavior.DEATH, 20, 0.3f) };
		blow.m_focus = new Vector3(0, 0, 30);
		blow.m_rangeX = 4;
		blow.m_rangeY = 3;
		blow.m_minZ = 2;
		blow.m_maxZ = 8;
		GameObject set = Go("BlowEffect", blow.gameObject);
		set.AddComponent<BlowEffect>();
		for (int i = 0; i < 3; i++) {
			Animation line = Blank("Line", Go(i.ToString(), set)).AddComponent<Animation>();
			line.clip = Clip("Blow");
			line.AddClip(line.clip, line.clip.name);
		}
	}

	// A blossom petal: a blank sprite with its body and its own update.
	static GameObject Petal(string name)
	{
		GameObject petal = Blank(name, null);
		petal.AddComponent<Rigidbody>();
		petal.AddComponent<ShowerBlossomUpdate>();
		return Host.MakePrefab(petal);
	}

	static BlowEffectManager.effectDefineClass Blow(playerBehavior behavior, int lines, float interval)
	{
		return new BlowEffectManager.effectDefineClass { behavior = behavior.ToString(), isUse = true, numberLines = lines, intervalTime = interval };
	}

	// A blank sprite with no collider.
	static GameObject Blank(string name, GameObject parent)
	{
		GameObject go = Go(name, parent);
		go.AddComponent<MeshFilter>();
		go.AddComponent<MeshRenderer>().material = new Material(Shader.Find("ex2D/Alpha Blended"));
		return go;
	}
}
