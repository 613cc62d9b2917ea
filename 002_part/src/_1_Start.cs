/*
 * Prepares each run. On the first Start and on every later re-enable, Flow hides ads, records the
 * analytics view and current course id, and shows the game info GUI. It sets the timer to the
 * player time limit, paused, requests the START behaviour and resumes input. After twelve frame
 * ends it activates the next object and deactivates itself.
 */
using UnityEngine;
using System.Collections;

public class _1_Start : MonoBehaviour {
	
	public GameObject m_nextObject;
	
	GUITimer m_time;
	private bool m_bDoneStart=false;
	void Start () {
		m_bDoneStart=true;
		m_time    = G.V.GUITimer;
		if (m_time == null) {
			S.Log("m_time==null");	
		}
		G.V.CauseOfDeath = string.Empty;
		StartCoroutine(Flow());
	}

	void OnEnable () {

		// OnEnable runs before the first Start, so the flag keeps Flow from starting twice on
		// first activation.
		if (!m_bDoneStart)
			return;

		StartCoroutine(Flow());
	}

	IEnumerator Flow () {
		AdManager.HideAd();

		// add analytics
		if (G.Analytics) {
			G.Analytics.RegisterView(G.V.CourseDataManager.m_CourseData.m_id.Replace(" ", "_"));
		}

		//Set Data Track purpose
		G.CurrentCourseID = G.V.CourseDataManager.m_CourseData.m_id;
		G.V.AudioOnOff.Reset();

		G.V.GUIGameInfo.SetActiveRecursively(true);

		yield return new WaitForEndOfFrame ();

		int wait_steps = 10;

		m_time.SetTime(G.V.GameCmn.m_definedPlayerTimeLimit);
		m_time.SetPause(true);

		G.V.PlayerManager.RequestBehavior(playerBehavior.START);
		G.V.InputGame.Resume ();
		
		yield return new WaitForEndOfFrame ();

		for (int i=0;i<wait_steps;i++) yield return new WaitForEndOfFrame ();


		m_nextObject.active = true;

		gameObject.SetActiveRecursively (false);
	}
}
