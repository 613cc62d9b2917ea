// How a run ends and how a debug start begins, through the game's own code on the example's scenes: the house ad
// the result screen's Restart and Quit show first (its jump and its next button), the goal scene's tweet on the
// logged-out Twitter stand-in and with a signed-in user whose post is accepted, the result screen's tweet of the
// distance run, and the debug start screen that picks the course.
using System;
using System.Threading;
using UnityEngine;
using Xunit;

public class EndTests : Course
{
	public override void Dispose()
	{
		G.gameMode = gameMode.RUN_FOREVER;
		GameServer.Stop();
		base.Dispose();
	}

	// A run until the result screen is up: the short time limit runs out, and with no continue item the dialog closes.
	static ResultScreenControl RunToResult()
	{
		ResultScreenControl result = Flow("_3_GameOver").GetComponent<_3_GameOver>().m_gameOverGUI.GetComponent<ResultScreenControl>();
		RunUntil(() => {
			CloseItemSelect();
			return result.m_obj.active;
		}, 1500);
		return result;
	}

	[Fact]
	public void ResultButtonsShowTheHouseAdFirstWhoseJumpOpensItsLinkAndWhoseNextGoesOnToRestartOrQuit()
	{
		GameServer.Start(0, null);
		Environment.SetEnvironmentVariable("http_proxy", GameServer.ProxyUrl);
		// Boot's loader downloads the served GAMEOVER_AD bundle; the course's house ads set themselves up from it.
		Scenes.Register();
		Application.LoadLevel(0);
		RunUntil(() => { Thread.Sleep(1); return G.AssetBundles.GetObject(AB_ID.GAMEOVER_AD) != null; }, 200);
		Application.LoadLevel(Id);
		G.V.GameCmn.__defaultPlayerTimeLimit = 5;

		// The scene's ad panel, hidden until a result button opens it: the ad (tapped, it jumps) and the next button.
		_3_GameOver over = Flow("_3_GameOver").GetComponent<_3_GameOver>();
		GameObject panel = over.m_ad, ad = panel.transform.Find("Ad").gameObject, next = panel.transform.Find("Next").gameObject;
		Camera cam = panel.GetComponentInChildren<Camera>();

		ResultScreenControl result = RunToResult();
		result.ActionForPushedRestart();
		RunUntil(() => panel.active, 30);
		Assert.False(over.m_gameOverGUI.active);
		Touch(ad, cam, TouchPhase.Ended);
		Assert.Equal(new[] { "http://ads.example/dlcset_1mdl" }, Host.OpenedURLs);
		Assert.True(panel.active && over.gameObject.active);
		Touch(next, cam, TouchPhase.Ended);
		Assert.False(panel.active || over.gameObject.active);
		Assert.True(Flow("_4_ResetStart").active);

		RunUntil(() => Flow("_2_Play").active);
		result = RunToResult();
		result.ActionForPushedQuit();
		RunUntil(() => panel.active, 30);
		Touch(ad, cam, TouchPhase.Ended);
		Touch(next, cam, TouchPhase.Ended);
		Assert.Equal("startz", Application.loadedLevelName);
		Assert.Equal(new[] { "http://ads.example/dlcset_1mdl", "http://ads.example/dlcset_1mdl" }, Host.OpenedURLs);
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
			CloseItemSelect();
			return false;
		}, 1500);
		// The goal scene's waiting overlay: the bird, the two messages and its camera.
		TwitterWaiting tw = GameObject.Find("/SNS").GetComponent<SNS>().m_tw;
		GameObject error = tw.ErrorMsg, success = tw.SuccessMsg;
		Transform cam = GameObject.Find("/Game Over Screen Goal/OFF/Result_Screen_Goal").GetComponentInChildren<Camera>().transform;
		GameObject goal = GameObject.Find("GoalPlay");
		Host.Frame();

		Logged(log => {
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
		});
		Assert.True(G.V.TimeTotalResult > 0);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ResultScreenTweetLiftsItsCameraPostsTheDistanceRunAndPutsTheCameraBack()
	{
		LoadCourse();
		G.V.GameCmn.__defaultPlayerTimeLimit = 5;
		ResultScreenControl result = RunToResult();
		Transform cam = G.V.ResultScreenCamera1.transform;
		Vector3 at = cam.position;
		TwitterWaiting tw = G.V.SNS.m_tw;

		Logged(log => {
			// The result screen's Twitter button (the UI kit's call); the user signs in at the dialog.
			result.ActionForPushedTwitter();
			Assert.Equal(at + Vector3.up * 20f, cam.position);
			RunUntil(() => log.ToString().Contains("showLoginDialog"), 30);
			TwitterAndroidManager.RaiseLoginDidSucceed("runner");
			RunUntil(() => log.ToString().Contains("postUpdate"), 30);
			// The run's distance, in the message for a run that ended short of the goal.
			Assert.Contains("postUpdate \"I ran for " + (int)G.V.RunningDistance + "m at the " + Id + " ", log.ToString());
			// The phone's answer to the post, whichever it is, closes the overlay and puts the camera back.
			RunUntil(() => !tw.gameObject.active, 200);
			Assert.Equal(at, cam.position);
		});
		Assert.True(G.V.RunningDistance > 1);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void DebugStartShowsItsScreenWhoseStartButtonSavesTheCourseAndStartsTheGame()
	{
		LoadCourse();
		// The debug start flow and its screen, started as the Inspector's m_startFromDebug did.
		GameObject town = GameObject.Find("/CourseData").transform.GetChild(0).gameObject, dbg = G.V.GameCmn.m_DebugStartFlow;
		GameObject screen = dbg.GetComponent<_00_DebugStartScreen>().m_DebugStartScreen, page0 = screen.transform.Find("Page0").gameObject;
		G.V.GameCmn.m_startFromDebug = true;

		Host.Frames(2);
		Assert.True(page0.active);
		Assert.Same(dbg.transform, screen.transform.parent);
		Assert.False(G.V.GUI_CAMERA.gameObject.active);
		Assert.False(Flow("_0_Initialize").active);

		Host.Touch(new Vector2(400, 240), TouchPhase.Began);
		RunUntil(() => Flow("_0_Initialize").active, 30);
		Assert.Equal(town.name, PlayerPrefs.GetString("CourseDataName"));
		Assert.True(town.active && G.V.Platforms.active);
		Assert.False(dbg.active);
		RunUntil(() => Flow("_1_Start").active);
		Assert.Same(town.GetComponent<CourseData>(), G.V.CourseDataManager.m_CourseData);
		Assert.Empty(Host.Exceptions);
	}

	// The time running out while a bump into a walker still knocks the player back: the player stays dead behind the
	// result screen.
	[Fact]
	public void TimeOutDuringAKnockbackLeavesThePlayerDead()
	{
		LoadCourse();
		G.V.GameCmn.__defaultPlayerTimeLimit = 5;
		StartRun();
		// The clock shows 0 for the last second (30 frames); the half-second knockback starts 10 frames before its end.
		RunUntil(() => G.V.TimeLeft < 1);
		Host.Frames(20);
		Host.TriggerEnter(G.V.ExitManCharCntr, Array.Find(G.V.Platforms.GetComponentsInChildren<Collider>(), c => c.tag == "MobNPC"));
		Assert.Equal(playerBehavior.HITSTH, G.V.CurrentBehviorType);
		RunToResult();
		Host.Frames(30);
		Assert.Equal("Time Out", G.V.CauseOfDeath);
		Assert.Equal(playerBehavior.DEATH, G.V.CurrentBehviorType);
		Assert.Empty(Host.Exceptions);
	}
}
