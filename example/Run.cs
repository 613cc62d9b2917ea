// Unity's part while the game runs: frames, a player's touches on the game's own controls, the trigger callbacks
// physics raises, and the calls the scenes' FSMs, animations and UI kit made (methods the C# code never calls).
// Prints what the game did.
using System;
using System.Collections.Generic;
using System.IO;
using HutongGames.PlayMaker;
using UnityEngine;

public static class Run
{
	static readonly string[] s_flowNames = { "_0_Initialize", "_1_Start", "_2_Play", "_3_GameOver", "_4_ResetStart" };

	/// <summary>The flow steps in the order they became active.</summary>
	public static readonly List<string> Flows = new List<string>();

	static TextWriter s_log;
	static readonly HashSet<Collider> s_touching = new HashSet<Collider>();
	static readonly List<Vector2> s_ended = new List<Vector2>();

	/// <summary>
	/// Boot (version and first-run checks), the start screen (server sync), then two runs on the course: the first ends on the cars, is not
	/// continued and is restarted from the result screen; the second runs out of time and quits to the start screen.
	/// </summary>
	public static void Play(TextWriter log)
	{
		s_log = log;
		Flows.Clear();
		s_touching.Clear();
		Scenes.Register();
		Application.LoadLevel(0);
		Host.Frames(3);
		Say("boot: best on {0} so far {1} m", Scenes.Course, G.UserInfoManager.GetCourseBestLen(Scenes.Course));
		// The boot's FSM: CheckVersion waits for the server's version file, then CheckBWStart loads the start screen, or
		// on a first run the on/off screen, whose FSM went on to the start screen.
		PlayMakerFSM fsm = GameObject.Find("_boot").GetComponent<PlayMakerFSM>();
		CheckVersion version = new CheckVersion();
		version.Reset();
		version.okEvent = new FsmEvent("ok");
		version.needUpdateEvent = new FsmEvent("need_update");
		Say("boot: version check {0}: this app {1}, on the server '{2}'", RunAction(fsm, version), VersionAndroid.Version, G.VersionOnServer);
		fsm.RunAction(new CheckBWStart());
		Say("boot: first-run check loaded {0}", Application.loadedLevelName);
		if (Application.loadedLevelName != "startz") Application.LoadLevel("startz");
		Host.Frames(2);
		// The start screen's FSM: SyncDB with its events, then the course is loaded.
		fsm = GameObject.Find("_startzInit").GetComponent<PlayMakerFSM>();
		SyncDB sync = new SyncDB();
		sync.Reset();
		sync.OkEvent = new FsmEvent("OK");
		sync.NGEvent = new FsmEvent("NG");
		Say("startz: server sync {0}: user {1} ({2}), hs_town_len on the server '{3}'", RunAction(fsm, sync),
			G.UserInfoManager.GetUserID(), G.UserInfoManager.GetUserName(), G.AClient.GetUserVal(UserKey.HS_TOWN_LEN));

		Application.LoadLevel(Scenes.Course);
		Host.Frame();
		Say("scene: {0}", Application.loadedLevelName);
		PlayCourse();
		Say("best on {0} saved: {1} m, distance points {2}, total distance {3} m", Scenes.Course,
			G.UserInfoManager.GetCourseBestLen(Scenes.Course), G.UserInfoManager.GetDistancePoint(), G.UserInfoManager.GetTotalDistance());
	}

	// An action of a scene's FSM, run as PlayMaker ran it until it finished: the event it sent, or "-".
	static string RunAction(PlayMakerFSM fsm, FsmStateAction action)
	{
		fsm.RunAction(action);
		Host.RunUntil(() => !fsm.IsRunning, 1000);
		return fsm.Fsm.LastEvent == null ? "-" : fsm.Fsm.LastEvent.Name;
	}

	static void PlayCourse()
	{
		GameObject game = GameObject.Find("/Game");
		GameObject[] flows = Array.ConvertAll(s_flowNames, n => game.transform.Find(n).gameObject);
		bool[] was = new bool[flows.Length];
		_1_RollingStart rolling = game.GetComponentInChildren<_1_RollingStart>();
		GameObject[] count = { rolling.m_3sec, rolling.m_2sec, rolling.m_1sec, rolling.m_Dash };
		bool[] counted = new bool[count.Length];
		_2_Play play = flows[2].GetComponent<_2_Play>();
		_2a_Pause pause = play.m_pauseObject.GetComponent<_2a_Pause>();
		ResultScreenControl result = flows[3].GetComponent<_3_GameOver>().m_gameOverGUI.GetComponent<ResultScreenControl>();
		GameObject ad = flows[3].GetComponent<_3_GameOver>().m_ad;
		Renderer adNext = ad.GetComponentsInChildren<AdNext>(true)[0].renderer;
		Camera adCamera = ad.GetComponentsInChildren<Camera>(true)[0];
		int run = 0, jumps = 0, step = 0, quiet = 0, contFrames = -1, resultFrames = -1, peepFrames = 0;
		bool timerRunning = false, slid = false, rollingStart = false, box = false;
		float nextReport = 0, resumeAt = 0;
		playerBehavior behaviour = G.V.CurrentBehviorType;

		for (int frame = 0; frame < 30000; frame++) {
			for (int i = 0; i < flows.Length; i++) {
				if (flows[i].active && !was[i]) {
					Flows.Add(s_flowNames[i]);
					Say("flow: {0}", s_flowNames[i]);
					if (i == 1) {
						run++;
						jumps = step = 0;
						timerRunning = slid = false;
						Say("  run {0}: {1} platforms laid, camera '{2}'", run, G.V.PlatformStage.m_next_index - G.V.PlatformStage.m_oldest_index, G.V.GAME_CAMERA.name);
					}
					if (i == 2) Say("  timer set to {0} s, paused {1}", G.V.TimeLeft, G.V.GUITimer.GetPause());
				}
				was[i] = flows[i].active;
			}
			if (G.V.IsInRollingStart && !rollingStart) {
				Flows.Add("_1_RollingStart");
				Say("flow: _1_RollingStart");
			}
			rollingStart = G.V.IsInRollingStart;
			if (rolling.m_SelecItems.active) {
				// The item select screen's OK: the skills are set up and the screen closes itself.
				G.V.PlayerSkillManager.SetUpSkill();
				rolling.m_SelecItems.SetActiveRecursively(false);
				Say("  item select closed");
			}
			for (int i = 0; i < count.Length; i++) {
				if (count[i].active && !counted[i]) Say("  countdown: {0}", count[i].name);
				counted[i] = count[i].active;
			}
			if (flows[2].active && !timerRunning && !G.V.GUITimer.GetPause()) {
				timerRunning = true;
				nextReport = Time.time + 10;
				Say("  score started, timer running: {0} s left", G.V.TimeLeft);
			}
			if (G.V.CurrentBehviorType != behaviour) {
				behaviour = G.V.CurrentBehviorType;
				Say("  player: {0} at {1:0.0} m", behaviour, G.V.RunningDistance);
				if (behaviour == playerBehavior.DEATH) Say("  cause of death: {0}", G.V.CauseOfDeath);
			}
			if (timerRunning && flows[2].active && Time.time >= nextReport) {
				nextReport += 10;
				Say("  {0:0} s: {1:0.0} m run, {2:0.#} s left", Time.time - G.V.TimeForStarting, G.V.RunningDistance, G.V.TimeLeft);
			}

			// The player, once the controls have slid in: run 1 changes lane and back, jumps two cars, slides, then
			// runs into the cars; run 2 pauses, resumes and keeps to the right pavement (its stars and trash cans open the
			// item box) until the time is out.
			Transform man = G.V.ExitMan.transform;
			bool canPlay = flows[2].active && G.V.InputGame.m_valid && !rolling.m_Dash.active
				&& (behaviour == playerBehavior.RUN || behaviour == playerBehavior.WEAKEN || behaviour == playerBehavior.DASH);
			float car = NextCar(man.position.z);
			if (quiet > 0) {
				quiet--;
			} else if (canPlay && run == 1 && step < 16) {
				if (step % 8 == 0) Say("  input: hold {0}", step == 0 ? "right" : "left");
				Touch(step < 8 ? "Area_R" : "Area_L", TouchPhase.Stationary);
				step++;
			} else if (canPlay && run == 1 && jumps < 2 && car > 2.5f && car < 3.5f) {
				Say("  input: jump, a car {0:0.0} m ahead", car);
				Touch("Jump_r", TouchPhase.Began);
				jumps++;
				quiet = 5;
			} else if (canPlay && run == 1 && jumps == 2 && !slid && car > 12) {
				Say("  input: slide");
				Touch("Slide_r", TouchPhase.Began);
				slid = true;
			} else if (canPlay && run == 2 && step == 0) {
				Say("  input: pause");
				Touch("Pause_r", TouchPhase.Began);
				step = 1;
			} else if (run == 2 && step == 1 && pause.m_state == _2a_Pause.STATE.PAUSE && pause.m_resume.gameObject.active) {
				if (resumeAt == 0) {
					resumeAt = Time.realtimeSinceStartup + 1;
					Say("  paused: time scale {0}, {1:0.#} s left", Time.timeScale, G.V.TimeLeft);
				} else if (Time.realtimeSinceStartup > resumeAt) {
					Say("  input: resume");
					Touch("Resume_r", TouchPhase.Began);
					step = 2;
				}
			} else if (canPlay && run == 2 && step == 2) {
				Touch("Area_R", TouchPhase.Stationary);
				if (man.position.x >= 6) {
					Say("  input: right pavement, x = {0:0.0}", man.position.x);
					step = 3;
				}
			}

			// The continue dialog's No button (the UI kit sent OnClick).
			if (!play.m_continue.gameObject.active) {
				if (contFrames >= 0) Say("  continue: {0}", play.m_continue.IsContinue() ? "yes" : "declined");
				contFrames = -1;
			} else if (contFrames < 0) {
				contFrames = 0;
				Say("  continue dialog opens ({0} continue items)", ItemBuyManager.GetNumOfItem(PlayerSkill.CONTIUNE));
			} else if (++contFrames == 5) {
				Say("  input: No");
				play.m_continue.transform.Find("No").SendMessage("OnClick");
			}

			// The result screen's buttons (the UI kit called ActionForPushedRestart/Quit), once the server answered.
			if (!result.m_obj.active) {
				resultFrames = -1;
			} else if (resultFrames == -1) {
				resultFrames = 0;
				Say("  result: score {0} m, high score {1} m (saved best {2} m), distance points {3}", SetDigitNumber.s_score,
					SetDigitNumber.s_hiScore, G.UserInfoManager.GetCourseBestLen(Scenes.Course), G.UserInfoManager.GetDistancePoint());
			} else if (resultFrames >= 0 && ++resultFrames > 30 && !G.AClient.IsBusy()) {
				Say("  server: hs_town_len '{0}' {1}", G.AClient.GetUserVal(UserKey.HS_TOWN_LEN), G.AClient.m_errormsg);
				Say("  input: {0}", run == 1 ? "restart" : "quit");
				if (run == 1) result.ActionForPushedRestart();
				else result.ActionForPushedQuit();
				resultFrames = -2;
			}

			// The house ad the result's buttons show first: the player taps its next button once it is up.
			if (ad.active && adNext.enabled && Input.touchCount == 0) {
				Say("  house ad shown, input: next");
				Host.Touch(adCamera.WorldToScreenPoint(adNext.bounds.center), TouchPhase.Ended);
			}

			// The item box a star or a kicked trash can opens: its roulette draws a skill.
			if (G.V.ItemBox.gameObject.active != box) {
				box = !box;
				if (box) Say("  item box opens at {0:0.0} m", G.V.RunningDistance);
				else Say("  item box closes: {0} won", G.V.ItemWindow.m_itemPanel.m_item);
			}

			// The peephole's animation event at the goal.
			if (play.m_peepHole.IsWorking() && ++peepFrames % 60 == 0) play.m_peepHole.SendMessage("EndOFAnimation");

			Host.Frame();
			foreach (Vector2 p in s_ended) Host.Touch(p, TouchPhase.Ended);
			s_ended.Clear();
			if (Application.loadedLevel != 2) {
				Say("scene: {0}", Application.loadedLevelName);
				return;
			}
			Triggers();
		}
		Say("stopped: too many frames");
	}

	// What physics reports to the scripts of both sides: the player's controller entering an item or an obstacle.
	static void Triggers()
	{
		Collider self = G.V.ExitManCharCntr;
		Bounds b = self.bounds;
		foreach (Collider c in G.V.Platforms.GetComponentsInChildren<Collider>()) {
			if (!c.isTrigger) continue;
			Bounds o = c.bounds;
			bool inside = c.enabled && b.min.x < o.max.x && o.min.x < b.max.x && b.min.y < o.max.y && o.min.y < b.max.y && b.min.z < o.max.z && o.min.z < b.max.z;
			if (!inside) {
				s_touching.Remove(c);
			} else if (s_touching.Add(c)) {
				bool invincible = G.V.PlayerManager.m_invincibleTime > 0;
				Host.TriggerEnter(self, c);
				Host.TriggerEnter(c, self);
				if (c.tag == "Item" && !c.transform.parent.gameObject.active) Say("  item taken: {0}, {1:0.#} s left", c.transform.parent.name, G.V.TimeLeft);
				if (c.tag != "Item") Say("  hit {0} at {1:0.0} m{2}", c.name, G.V.RunningDistance, invincible ? " (invincible)" : "");
			}
		}
	}

	// How far ahead the nearest car is, as the player sees it.
	static float NextCar(float z)
	{
		float best = float.MaxValue;
		foreach (Collider c in G.V.Platforms.GetComponentsInChildren<Collider>()) {
			if (!c.tag.Contains("Death")) continue;
			float front = c.bounds.min.z;
			if (front > z) best = Mathf.Min(best, front - z);
		}
		return best;
	}

	// A touch on a control, where the GUI camera shows its renderer; a tap ends on the next frame.
	static void Touch(string name, TouchPhase phase)
	{
		GameObject go = GameObject.Find(name);
		if (go == null) return;
		Vector2 p = G.V.GUI_CAMERA.WorldToScreenPoint(go.GetComponent<Renderer>().bounds.center);
		Host.Touch(p, phase);
		if (phase == TouchPhase.Began) s_ended.Add(p);
	}

	static void Say(string format, params object[] args)
	{
		s_log.WriteLine(format, args);
	}
}
