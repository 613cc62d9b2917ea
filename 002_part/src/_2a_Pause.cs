/*
 * Drives the pause menu with a small state machine. In PLAY, the pause button, Escape or Menu
 * starts a pause; in PAUSE, the resume, restart and exit buttons act. StartPause and EndPause
 * switch buttons, input, time scale and the shared game state, keeping Update off during their
 * transitions so a held key cannot retrigger them. Holding a touch for 5 to 15 real seconds while
 * paused marks a debug URL request, which is sent on exit.
 */
using UnityEngine;
using System.Collections;

public class _2a_Pause : MonoBehaviour {

	public enum STATE {
		INIT = 0,
		PLAY,
		PAUSE,
		OPTION,
	};

	public GameObject m_reStartObject;
	public GUIButton m_pause;
	public GUIButton m_resume;
	public GUIButton m_restart;
	public GUIButton m_exit;
	public GUIButton m_adIcon;
	private	GUIAdIcomShowUp  m_adIconShowUp;
	private float m_savedTimeScale;
	public STATE m_state= STATE.INIT;
	
	private bool m_validUpdate = true;
	private bool debugUrlMode;
	private float timesum;
	
	void Start(){
		m_adIconShowUp = m_adIcon.GetComponent<GUIAdIcomShowUp>();
	}
	
	/// <summary>
	/// Enabling is expected only from INIT or OPTION, where it shows the pause button and enters
	/// PLAY; any other state is logged as an error.
	/// </summary>
	public void OnEnable(){
		switch (m_state) {
		case STATE.INIT:
		case STATE.OPTION:
			m_pause.gameObject.SetActiveRecursively(true);
			m_state = STATE.PLAY;
			m_validUpdate = true;
			break;
		
		default: Debug.LogError( "Unexpected state"+ m_state.ToString());
			break;
		}
	}
	
	/// <summary>
	/// Disabling while in PLAY hides every menu button and returns to INIT, so the next enable
	/// passes the check in OnEnable.
	/// </summary>
	public void OnDisable(){
		switch (m_state) {
		case STATE.PLAY:
			m_pause.gameObject.SetActiveRecursively(false);
			m_restart.gameObject.SetActiveRecursively(false);
			m_resume.gameObject.SetActiveRecursively(false);
			m_exit.gameObject.SetActiveRecursively(false);
			m_adIcon.gameObject.SetActiveRecursively(false);
			m_state = STATE.INIT;
			break;
		}
	}
	
	/// <summary>
	/// If the app is suspended while the pause button is showing, the pause menu is opened.
	/// </summary>
	IEnumerator OnApplicationPause (){
		if (m_pause.gameObject.active) {
			yield return StartCoroutine(StartPause());
		}
	}

	void Update(){
		
		if (!m_validUpdate) return;
		
		if (m_pause.gameObject.active  && m_state == STATE.PLAY) {

			if (m_pause.IsPushed() || Input.GetKey(KeyCode.Escape) || Input.GetKey(KeyCode.Menu)) {
				StartCoroutine(StartPause());
				AdManager.ShowAd();
				CheckUseDebugURL_Reset();
			}
		} else {
			// Escape resumes only on the web player platforms; elsewhere only the resume button
			// does.
			if (m_resume.IsPushed()
			    || ( (Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer) && Input.GetKey(KeyCode.Escape)) ) {
				StartCoroutine( EndPause());
				AdManager.HideAd();
			} else if (m_restart.IsPushed()) {
				
				// Going back to INIT lets the next enable pass the check in OnEnable.
				m_state = STATE.INIT;
				Time.timeScale = 1f;
				
				m_pause.gameObject.SetActiveRecursively(false);
				m_resume.gameObject.SetActiveRecursively(false);
				m_restart.gameObject.SetActiveRecursively(false);
				m_exit.gameObject.SetActiveRecursively(false);

				transform.parent.gameObject.active = false;
				m_reStartObject.active  = true;
				gameObject.active       = false;
				
			} else if (m_exit.IsPushed()) {
				Time.timeScale = 1f;
				CheckCntUseDebugURL();
				Application.LoadLevel(1);
			}
			
			CheckUseDebugURL();
		}
		
		if (m_adIcon.IsPushed()) {
			m_adIconShowUp.Jump();
			S.Log("Ad Icon Pushed ---------------------------------------------- ");
		}
		
	}


	
	void CheckUseDebugURL_Reset() {
		S.Log ("CheckUseDebugURL_Reset");
		timesum = 0f;
	}
	
	void CheckUseDebugURL() {
		if (Input.touchCount > 0) {
			// Dividing by the time scale turns the nearly frozen delta back into real seconds. At
			// a scale of 0.00001, a delta of 0.00000033 counts as 0.033 s. The sum grows only
			// while touched and is reset only when a pause starts.
			timesum += Time.deltaTime / Time.timeScale;
			if (timesum > 5f) {
				debugUrlMode = true;
			}
			if (timesum > 15f) {
				debugUrlMode = false;
			}
		}
	}
	
	void CheckCntUseDebugURL (){
		if (debugUrlMode) {
			ND.RequestUseDebugURLafterReboot();
		}
	}
	
	IEnumerator StartPause (){

		if (m_state == STATE.PAUSE)
			yield break;
		
		m_validUpdate   = false;

		m_state = STATE.PAUSE;
		
		yield return StartCoroutine(m_pause.FadeAway() );
		
		G.V.InputGame.Pause ();

		//savedTimeScale
		m_savedTimeScale = Time.timeScale;
		
		// A tiny positive scale, rather than 0, keeps the division in CheckUseDebugURL defined.
		Time.timeScale = 0.00001f;
		m_pause.gameObject.SetActiveRecursively(false);

		// Waits twenty frames before showing the menu buttons; Update stays off until the end.
		for (int i =0;i<20;i++) {
			yield return new WaitForEndOfFrame ();
		}
		
		m_resume.gameObject.SetActiveRecursively(true);
		m_restart.gameObject.SetActiveRecursively(true);
		m_exit.gameObject.SetActiveRecursively(true);

		GameCmn.s_GameState = gameStateEnum.PAUSING;
		
		m_validUpdate = true;
		
	}
	
	IEnumerator EndPause (){

		m_validUpdate = false;

		m_resume.gameObject.SetActiveRecursively(false);
		m_restart.gameObject.SetActiveRecursively(false);
		m_exit.gameObject.SetActiveRecursively(false);

		Time.timeScale = m_savedTimeScale;

		G.V.InputGame.Resume ();

		GameCmn.s_GameState = gameStateEnum.PLAYING;

		m_state = STATE.PLAY;
		
		// Update stays off for twenty frames after resuming, so a lingering press does not pause
		// again at once.
		for (int i =0;i<20;i++) {
			yield return new WaitForEndOfFrame ();
		}
		m_validUpdate = true;
		m_pause.gameObject.SetActiveRecursively(true);
	}
	
	
}
