// The project's own classes (ca, Extensions, UserMesh, Move, Analytics, MonoSingleton/ZDatabase, Utility,
// CGameVersionCheck) doing their jobs for the game's code that calls them, and the mended slips of GAPS G
// (WithdrawAppDriverPoint's check fails RankingTests' withdrawal test when put back).
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;

public class ProjectClassTests : Course
{
	/// <summary>
	/// Runs after every test, including those that never call Serve, so GameServer.Stop is always
	/// called; the server is stopped before the base class's own teardown runs.
	/// </summary>
	public override void Dispose()
	{
		GameServer.Stop();
		base.Dispose();
	}

	/// <summary>
	/// Starts the game server on port argument 0 with no users file, then routes the game's HTTP
	/// through it by setting http_proxy to its ProxyUrl; Start comes first so ProxyUrl is read from
	/// a running server.
	/// </summary>
	static void Serve()
	{
		GameServer.Start(0, null);
		Environment.SetEnvironmentVariable("http_proxy", GameServer.ProxyUrl);
	}

	// The example's boot scene: the services kept across loads.
	static void Boot()
	{
		// Registers the scenes before loading level 0; the store-reload and version tests call
		// Boot again after Host.Reset, so each call registers anew.
		Scenes.Register();
		Application.LoadLevel(0);
	}

	// HTTP completes in the background: frames with a short pause between them.
	static void Wait(Func<bool> done) { RunUntil(() => { Thread.Sleep(1); return done(); }, 5000); }

	/// <summary>
	/// Loads the course and steps frames until the _1_Start flow object is active, the point at
	/// which the tests check what the start flow has done.
	/// </summary>
	static void StartCourse()
	{
		LoadCourse();
		RunUntil(() => Flow("_1_Start").active);
	}

	// ---- ca
	[Fact]
	public void SAwakeResolvesItsPathsToInactiveObjectsToo()
	{
		LoadCourse();
		// GameObject.Find returns only active objects, so the inactive GameInfo is reached with
		// Transform.Find from the active /Game root; the asserts show the game's own lookups found
		// it while it was inactive.
		GameObject info = GameObject.Find("/Game").transform.Find("GUIParts/GameInfo").gameObject;
		Assert.False(info.active);
		Assert.Same(info, G.V.GUIGameInfo);
		Assert.Same(info.transform.Find("Time").GetComponent<GUITimer>(), G.V.GUITimer);
		Assert.Same(G.V.Platforms.transform.Find("Stage").GetComponent<PlatformStage>(), G.V.PlatformStage);
		Assert.Same(GameObject.Find("/Cameras/Audio").GetComponent<AudioOnOff>(), G.V.AudioOnOff);
		// The follow camera is checked only after one frame has run, so the camera manager's field
		// is expected to be filled during that first frame rather than at load.
		Host.Frame();
		Assert.Same(GameObject.Find("/Cameras/FollowZ").GetComponent<CameraController>(), G.V.CameraManager.m_followzCamera);
	}

	[Fact]
	public void StartFlowTurnsShadowsOffOnEveryRendererActiveOrNot()
	{
		StartCourse();
		// Passing true includes renderers on inactive objects, and the next assert makes sure at
		// least one such renderer exists, so the shadow check covers inactive ones too.
		Renderer[] all = GameObject.Find("/GUI").GetComponentsInChildren<Renderer>(true);
		Assert.Contains(all, r => !r.gameObject.activeInHierarchy);
		Assert.All(all, r => Assert.False(r.castShadows || r.receiveShadows));
	}

	[Fact]
	public void TouchBeganOnNextPageTurnsTheDebugScreenPage()
	{
		LoadCourse();
		GameObject screen = G.V.GameCmn.m_DebugStartFlow.GetComponent<_00_DebugStartScreen>().m_DebugStartScreen;
		GameObject page0 = screen.transform.Find("Page0").gameObject, page1 = screen.transform.Find("Page1").gameObject;
		// The debug screen is switched on by hand and a frame is run so its scripts start before
		// any touch arrives.
		screen.active = true;
		Host.Frame();
		// Neither a Stationary touch at the next-page spot nor a Began touch at (700, 400) turns
		// the page; only the Began touch at (700, 240) switches Page0 off and Page1 on.
		Host.Touch(new Vector2(700, 240), TouchPhase.Stationary);
		Host.Frame();
		Host.Touch(new Vector2(700, 400), TouchPhase.Began);
		Host.Frame();
		Assert.True(page0.active);
		Host.Touch(new Vector2(700, 240), TouchPhase.Began);
		Host.Frame();
		Assert.False(page0.active);
		Assert.True(page1.active);
	}

	[Fact]
	public void PeepHoleHidesOneSecondAfterItsAnimationEnds()
	{
		LoadCourse();
		PeepHole hole = Flow("_2_Play").GetComponent<_2_Play>().m_peepHole;
		GameObject peep = hole.gameObject;
		Host.Frame();
		hole.KickOff();
		// The end-of-animation message is sent directly instead of waiting for the animation to
		// play out, so the one-second count starts at a known time.
		peep.SendMessage("EndOFAnimation");
		float end = Time.time;
		// The two checks bracket the one-second delay, at 0.9 s and 1.1 s of game time after the
		// message: the renderer must still be on before and off after.
		RunUntil(() => Time.time >= end + 0.9f);
		Assert.True(peep.GetComponent<Renderer>().enabled);
		RunUntil(() => Time.time >= end + 1.1f);
		Assert.False(peep.GetComponent<Renderer>().enabled);
	}

	[Fact]
	public void RollingStartSlidesTheHiddenControlsBackInAndThenEnablesThem()
	{
		LoadCourse();
		GUIButton pause = Flow("_2_Play").GetComponent<_2_Play>().m_pauseButton;
		Vector3 place = pause.transform.position;
		RunUntil(() => G.V.IsInRollingStart);
		// During the rolling start the pause button's first child sits on the NoDisplay layer, and
		// neither the pause button nor game input is valid.
		Assert.Equal(LayerMask.NameToLayer("NoDisplay"), pause.transform.GetChild(0).gameObject.layer);
		Assert.False(pause.m_valid || G.V.InputGame.m_valid);
		RunUntil(() => {
			CloseItemSelect();
			return !G.V.IsInRollingStart;
		});
		// Once the rolling start ends, the button is back at the position recorded before it
		// began, on the GUI layer, and valid together with game input.
		Assert.Equal(place, pause.transform.position);
		Assert.Equal(LayerMask.NameToLayer("GUI"), pause.transform.GetChild(0).gameObject.layer);
		Assert.True(pause.m_valid && G.V.InputGame.m_valid);
		// The game timer must come out of pause within 31 frames after the controls are enabled.
		RunUntil(() => !G.V.GUITimer.GetPause(), 31);
	}

	// ---- Extensions, UserMesh, Move, Analytics
	[Fact]
	public void PlatformsActivateTheCourseBackgroundWithItsChildren()
	{
		StartCourse();
		GameObject bg = G.V.CourseDataManager.m_CourseData.m_backGroundObj;
		Assert.True(bg.active && bg.transform.Find("Sky").gameObject.active);
	}

	[Fact]
	public void FadeCurtainCoversTheScreenAndShowsTheOpaqueRampOnEveryTile()
	{
		LoadCourse();
		Host.Frame();
		FadeEffect fade = G.V.GUI.GetLabel("FadeEffect").GetComponent<FadeEffect>();
		Bounds b = fade.GetComponent<Renderer>().bounds;
		// The third argument is the precision in decimal places, so the curtain's bounds must
		// reach -404 on x and 242.4 on y to two places.
		Assert.Equal(-404f, b.min.x, 2);
		Assert.Equal(242.4f, b.max.y, 2);
		fade.FadeInImmediately();
		Vector2[] uv = fade.GetComponent<MeshFilter>().mesh.uv;
		// 15 by 10 tiles with 4 UV entries each give 600 entries.
		Assert.Equal(15 * 10 * 4, uv.Length);
		// After FadeInImmediately every u coordinate lies between 447/512 and 509/512, so every
		// tile samples the same strip of the texture.
		Assert.All(uv, v => Assert.InRange(v.x, 447f / 512f, 509f / 512f));
	}

	[Fact]
	public void PlusOneLabelFliesIntoItsSlotThenOnToThePlusThreeSlotTurningFlat()
	{
		LoadCourse();
		Host.Frame();
		TimeItem2 item = G.V.TimeItem2;
		Vector3 b = item.transform.Find("Point_B").localPosition, d = item.transform.Find("Point_D").localPosition;
		GameObject label = item.m_plusOne;
		List<Vector3> path = new List<Vector3>();
		float atB = 0;
		item.GetTimePlusOne();
		RunUntil(() => {
			// An exact match with Point_B records the time; if the label rests on B for several
			// frames, the last of them is kept.
			if (label.transform.localPosition == b) atB = Time.time;
			path.Add(label.transform.localPosition);
			return !label.active;
		}, 300);
		// The first sampled x is below -400, so the label starts well to the left before flying
		// in.
		Assert.True(path[0].x < -400);
		Assert.Contains(b, path);
		// The loop ends when the label goes inactive, and at that point it must be at Point_D,
		// turned 90 degrees on x, between 0.7 and 0.85 s after it was last at B.
		Assert.Equal(d, label.transform.localPosition);
		Assert.Equal(90f, label.transform.localEulerAngles.x, 1);
		Assert.InRange(Time.time - atB, 0.7f, 0.85f);
	}

	[Fact]
	public void StartStepReportsTheCourseViewToAnalytics()
	{
		LoadCourse();
		RunUntil(() => Flow("_2_Play").active);
		// Exactly one view, the course's Id, has been reported by the time the Play flow is
		// active.
		Assert.Equal(new[] { Id }, G.Analytics.m_views);
	}

	// ---- MonoSingleton/ZDatabase through ZDBUtil
	[Fact]
	public void BestsSavedByUserInfoManagerAreReadBackAfterTheStoreReloads()
	{
		Boot();
		// A first value for a course is accepted as a best, so both setters return true.
		Assert.True(G.UserInfoManager.SetCourseBestLen("Town", 812.6f));
		Assert.True(G.UserInfoManager.SetCourseBestTime("AP 1", 41.25f));
		// Host.Reset and PlayerPrefs.Reload come before the second Boot, so the bests must be read
		// back from the saved prefs file rather than from memory.
		Host.Reset();
		PlayerPrefs.Reload();
		Boot();
		// 812.6 comes back as 812, so lengths are kept as whole numbers, while the time 41.25
		// comes back exactly.
		Assert.Equal(812f, G.UserInfoManager.GetCourseBestLen("Town"));
		Assert.Equal(41.25f, G.UserInfoManager.GetCourseBestTime("AP 1"));
		string file = File.ReadAllText(m_prefsFile);
		// Neither number appears as text in the saved prefs file.
		Assert.DoesNotContain("812", file);
		Assert.DoesNotContain("41.25", file);
	}

	[Fact]
	public void BestKeptInPlainPlayerPrefsIsReadUntilTheStoreHoldsABetterOne()
	{
		// The bests are written under the plain PlayerPrefs keys alone, so anything read back
		// comes from these keys.
		PlayerPrefs.SetInt("TownHigh Score", 500);
		PlayerPrefs.SetFloat("TownBest Time", 50f);
		Boot();
		Assert.Equal(500f, G.UserInfoManager.GetCourseBestLen("Town"));
		Assert.Equal(50f, G.UserInfoManager.GetCourseBestTime("Town"));
		// 400 is below the 500 read from plain prefs and is refused; 650 is accepted and then read
		// back in place of 500.
		Assert.False(G.UserInfoManager.SetCourseBestLen("Town", 400f));
		Assert.True(G.UserInfoManager.SetCourseBestLen("Town", 650f));
		Assert.Equal(650f, G.UserInfoManager.GetCourseBestLen("Town"));
	}

	// ---- Utility
	[Fact]
	public void OwnedProductListIsCreatedOnFirstRunAndSurvivesAReload()
	{
		AssetBundles.DiscardAllPurchasedProduct();
		AssetBundles.ForceToClearPurchasedList();
		// Right after clearing, the first call returns false, and HasPurchasedProductList then
		// returns true, so that first call creates the list.
		Assert.False(AssetBundles.HasPurchasedProductList_and_Created());
		Assert.True(AssetBundles.HasPurchasedProductList());
		// Names of no product: the list keeps what it is given, and nothing is unlocked.
		AssetBundles.SaveDlcStatus("kept_a", true);
		AssetBundles.SaveDlcStatus("kept_b", true);
		// The names saved before the reload still read true after a backup and restore; a name
		// never saved reads false.
		PlayerPrefs.Reload();
		AssetBundles.EmergencyBackupPurchaseList(true);
		AssetBundles.EmergencyBackupPurchaseList(false);
		Assert.True(AssetBundles.GetDlcStatus("kept_a") && AssetBundles.GetDlcStatus("kept_b"));
		Assert.False(AssetBundles.GetDlcStatus("kept_c"));
	}

	// ---- CGameVersionCheck
	[Fact]
	public void AssetBundlesAsksForAnUpdateOnlyWhenTheServersVersionIsNewer()
	{
		Serve();
		// The version file the check reads is changed in place; its text is kept and written back
		// in the finally block so later tests see it unchanged.
		string file = Path.Combine(AppContext.BaseDirectory, "data", "Info", "Version.txt");
		string kept = File.ReadAllText(file);
		try {
			// Each pass clears VersionCheckingDone and resets the host before booting, so the
			// version check runs again for each server version.
			foreach (string ver in new[] { "10.00", "3.00" }) {
				File.WriteAllText(file, "{\"CacheVersion\":\"1\",\"AndroidLatestVersion\":\"" + ver + "\"}");
				G.VersionCheckingDone = false;
				Host.Reset();
				Boot();
				Wait(() => G.VersionCheckingDone);
				// NeedUpdate must be true for "10.00" and false for "3.00".
				Assert.Equal(ver == "10.00", G.NeedUpdate);
			}
		} finally {
			File.WriteAllText(file, kept);
		}
	}

	// ---- Slips (GAPS G)
	[Fact]
	public void FirstRunToTheGoalRecordsItsTime()
	{
		Boot();
		Host.Frame();
		Application.LoadLevel("startz");
		// The start scene's FSM runs SetGameMode so the course loaded next is played to a goal.
		GameObject.Find("_startzInit").GetComponent<PlayMakerFSM>().RunAction(new SetGameMode { gameMode = gameMode.RUN_TO_GOAL });
		Application.LoadLevel(Id);
		// A 15 m goal is set so the run reaches it in a few frames.
		G.V.GoalDistance = 15;
		Assert.Equal(0f, G.UserInfoManager.GetCourseBestTime(Id));
		PeepHole hole = Flow("_2_Play").GetComponent<_2_Play>().m_peepHole;
		RunUntil(() => {
			if (Application.loadedLevelName == "Goal") return G.V.TimeTotalResult > 0;
			// The peep hole's animation is ended by message and the item select is closed on each
			// frame, so neither holds the run; the loop ends on the Goal scene once a total time
			// exists.
			if (hole.IsWorking()) hole.SendMessage("EndOFAnimation");
			CloseItemSelect();
			return false;
		}, 1500);
		// The mode is put back before any assert below can fail.
		G.gameMode = gameMode.RUN_FOREVER;
		Assert.True(G.V.RunningDistance >= G.V.GoalDistance);
		Assert.Equal(G.V.TimeTotalResult, G.UserInfoManager.GetCourseBestTime(Id));
		// The high-score digits show the recorded time cut down to an int.
		Assert.Equal((int)G.V.TimeTotalResult, SetDigitNumber.s_hiScore);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void FailedRankingOrPositionFetchDropsThatListAndKeepsTheUser()
	{
		Serve();
		Boot();
		ClientSvc svc = GameObject.Find("ClientSvc").GetComponent<ClientSvc>();
		PlayMakerFSM fsm = GameObject.Find("_boot").GetComponent<PlayMakerFSM>();
		Host.Frame();
		// One retry is enough against a running server; the sync must leave all DB data loaded
		// before the server is stopped.
		fsm.RunAction(new SyncDB { NumberOfRetry = 1, OkEvent = new FsmEvent("OK"), NGEvent = new FsmEvent("NG") });
		Wait(() => !fsm.IsRunning);
		Assert.True(G.AClient.isAllDBData());
		GameServer.Stop();

		svc.StartCoroutine(svc.StartGetRankingAll());
		// The loop waits until either the ranking or the user info is gone; only the ranking may
		// be dropped, and the position fetch below is checked the same way.
		Wait(() => !svc.IsExistRanking() || !svc.IsExistUserInfo());
		Assert.True(svc.IsExistUserInfo() && !svc.IsExistRanking());
		svc.StartCoroutine(svc.StartGetPositionAll(G.AClient.GetUserID()));
		Wait(() => !svc.IsExistPositionList() || !svc.IsExistUserInfo());
		Assert.True(svc.IsExistUserInfo() && !svc.IsExistPositionList());
	}

	[Fact]
	public void DashEffectShowsItsEffectOnlyWhileDashing()
	{
		LoadCourse();
		GameObject effect = GameObject.Find("/Effects/DashEffect").GetComponent<DashEffect>().m_effect;
		// The behaviour type is set directly and one frame is run, so the effect follows the type
		// on that same frame.
		G.V.CurrentBehviorType = playerBehavior.RUN;
		Host.Frame();
		Assert.False(effect.active);
		G.V.CurrentBehviorType = playerBehavior.DASH;
		Host.Frame();
		Assert.True(effect.active);
		G.V.CurrentBehviorType = playerBehavior.RUN;
		Host.Frame();
		Assert.False(effect.active);
	}

	[Fact]
	public void BlowLinesPlayRoundTheCameraWhileThePlayerRuns()
	{
		LoadCourse();
		RunUntil(() => Flow("_2_Play").active && G.V.CurrentBehviorType == playerBehavior.RUN);
		RunUntil(() => Array.Exists(G.V.GAME_CAMERA.GetComponentsInChildren<Animation>(), a => a.isPlaying), 60);
		BlowEffect[] pool = GameObject.Find("/Effects/BlowLines").GetComponentsInChildren<BlowEffect>(true);
		// The pool holds 20 blow effects, including inactive ones, and 3 of them are enabled while
		// the player runs.
		Assert.Equal(20, pool.Length);
		Assert.Equal(3, Array.FindAll(pool, b => b.m_enabled).Length);
		Assert.Empty(Host.Exceptions);
	}
}
