/*
 * Main play loop. It waits for ground under the exit man, unhalts the player, shows the pause and
 * skill controls, signals game start, and runs the rolling start to completion. Then it checks
 * each frame for death, time-out or goal. Death freezes time and shows the continue screen:
 * continuing restores the run with 30 seconds, while declining records the distance and moves on.
 * Reaching the goal waits for the peephole effect, stores times and scores, and loads the Goal
 * scene.
 */
using UnityEngine;
using System.Collections;

public class _2_Play : MonoBehaviour {
	public GameObject m_nextObject;
	public GameObject m_pauseObject;
	public GameObject m_skillBtn;
	public _1_RollingStart m_rollingStart;
	public WarningManager m_warningManager;
	public PeepHole m_peepHole;
	public GUIContinue2 m_continue;
	public GUIButton m_pauseButton;
	public GUIButton m_skillButton;
	private GUITimer m_timer;
	private bool bDoneStart = false;
	
	void Start () {
		bDoneStart = true;
		m_timer    = G.V.GUITimer;
		
		if (m_timer == null) {
			Debug.LogError("m_timer==null");	
		}
		
		StartCoroutine(Flow());
	}

	void OnEnable () {
		// Start sets this flag, so only re-enables after the first activation start a new Flow
		// here.
		if (!bDoneStart)
			return;

		StartCoroutine(Flow());
	}
	
	IEnumerator Flow () {
		// Polls each frame until a ray cast 2 units straight down from the exit man hits
		// something.
		while ( !Physics.Raycast (G.V.ExitMan.transform.position, Vector3.down, 2) ) {
			yield return null;
		}
		G.V.PlayerManager.Halt(false);
		m_pauseObject.active = true;
		m_skillBtn.SetActiveRecursively(true);
		m_warningManager.enabled = true;

		PlayerEvent.Invoke_PlayInit();
		yield return new WaitForEndOfFrame ();
		G.V.PlayerManager.NortifyGameStarted();
		yield return new WaitForEndOfFrame ();
		
		yield return StartCoroutine(m_rollingStart.Flow());

		while (true) {
			//--------------------------------------------------------------------------------
			if (G.V.CurrentBehviorType == playerBehavior.DEATH) {
				// A time scale of 0 freezes scaled time while the continue screen is up. The wait
				// loop uses yield null, which still resumes every frame.
				Time.timeScale = 0f;
				G.V.InputGame.Pause ();
				m_continue.gameObject.active = true;
				m_pauseButton.Pause();
				m_skillButton.Pause();
				while (m_continue.gameObject.active) {
					yield return null;
				}
				Time.timeScale = 1f;
				if(m_continue.IsContinue()) {
					m_pauseButton.Resume();
					m_skillButton.Resume();
					// Continuing gives a fresh 30 seconds, clears the time-out flag, unpauses the
					// timer and resets the death count.
					G.V.GUITimer.SetTime(30f);
					G.V.GUITimer.ClearTimeOut();
					G.V.GUITimer.SetPause(false);
					G.V.PlayerManager.RequestBehavior(playerBehavior.CONTINUE);
					G.V.DeathCount = 0;
					G.V.InputGame.Resume ();
				} else {
					float rateFinal = 1f;
					// The rate is 1.2 only when the current DLC costume string equals the gothic
					// lady product name; otherwise it stays 1.
					if(G.dlcPlayerCostume != null && G.dlcPlayerCostume == dlc_reservedProduct.dlc_gothiclady.ToString())
						rateFinal = 1.2f;

					int new_dp;
					DistancePointManager.RecordNewLength( (int)G.V.RunningDistance, rateFinal, out new_dp);
					m_warningManager.Reset();
					m_warningManager.enabled = false;
					m_nextObject.active = true;
					m_pauseObject.SetActiveRecursively(false);
					gameObject.SetActiveRecursively (false);
					break;
				}
			//--------------------------------------------------------------------------------
			} else if (m_timer.IsTimeOut()) {
				// A time-out only notifies the manager that the game ended; the death branch
				// handles it on a later frame if the behaviour becomes DEATH.
				G.V.CauseOfDeath = "Time Out";
				G.V.PlayerManager.NortifyGameEnded();

			//--------------------------------------------------------------------------------
			} else if ( ( G.gameMode == gameMode.RUN_TO_GOAL && G.V.RunningDistance >= G.V.GoalDistance)
			           || G.V.CurrentBehviorType == playerBehavior.GOAL) {
				
				// Run time is measured from the TimeForStarting that StartScore recorded.
				G.V.TimeTotalResult = Time.time - G.V.TimeForStarting;
				
				G.V.PlayerManager.RequestBehavior(playerBehavior.GOAL);
				m_warningManager.Reset();
				m_warningManager.enabled = false;
				
				m_peepHole.KickOff ();
				yield return null;
				
				while (m_peepHole.IsWorking()) {
					yield return null;
				}
				
				m_pauseObject.SetActiveRecursively(false);
				
				float time     = G.V.TimeTotalResult;
				float bestTime = G.UserInfoManager.GetCourseBestTime(G.CurrentCourseID);

				// Without covering the full goal distance, 99999 is passed; SetCourseBestTime keeps
				// only a faster time, so an earlier best stays.
				if(G.V.RunningDistance < G.V.GoalDistance)
					bestTime = 99999f;
				else
					bestTime = (bestTime <= 0f) ? time : Mathf.Min(bestTime,time);
				
				Debug.LogError("CP 161757e4-05a4-4d08-8034-451a5c305905 IN SET COURSE BEST TIME");
				G.UserInfoManager.SetCourseBestTime(G.CurrentCourseID,bestTime);


				SetDigitNumber.s_score   = (int)time;
				SetDigitNumber.s_hiScore = (int)bestTime;
				
				float rateFinal = 1f;
				if(G.dlcPlayerCostume != null && G.dlcPlayerCostume == dlc_reservedProduct.dlc_gothiclady.ToString())
					rateFinal = 1.2f;
				int new_dp;
				// Distance recorded at the goal is capped at 3000, so a run of 3250 is recorded as
				// 3000.
				DistancePointManager.RecordNewLength((int)(G.V.RunningDistance>3000?3000:G.V.RunningDistance), rateFinal, out new_dp);
				S.Log(this.GetType() + " set scores --- score = " + SetDigitNumber.s_score + ", hiscore = " + SetDigitNumber.s_hiScore);
				G.AClient.UpdateBestScore();


				if (G.Analytics != null) G.Analytics.RegisterView(G.V.CourseDataManager.m_CourseData.m_id.Replace(" ", "_") + "_GOAL_PERFECT");
				Application.LoadLevel("Goal");
				
				gameObject.SetActiveRecursively (false);
			}

			yield return new WaitForEndOfFrame ();
		}
	}
	
	[ContextMenu("Death")]
	void Death (){
		G.V.PlayerManager.NortifyGameEnded();
	}
	
}
