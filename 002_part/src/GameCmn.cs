/*
 * Sets up game-wide values: Awake sets the target frame rate and restores the saved input method.
 * Start then switches on either the debug or the normal start flow object, unless dbg_DoNotStart
 * is set. In normal starts the player time limit is the inspector default; debug starts read and
 * write it through PlayerPrefs instead.
 */
using UnityEngine;
using System.Collections;

using HashTable = System.Collections.Hashtable;

public class GameCmn : MonoBehaviour {

	public static gameStateEnum s_GameState = gameStateEnum.INIT;
	public static gameStateEnum s_NextGameState;

	public int   m_framerate = 30;
	public int   __defaultUndeadTime  = 1;
	public float __defaultPlayerTimeLimit  = 90f;
	/// <summary>
	/// In debug starts the PlayerPrefs value is read on the first get only and cached afterwards.
	/// The setter persists a value only in debug mode, so sets made in normal starts are ignored.
	/// </summary>
	public float m_definedPlayerTimeLimit {
		get {
			if (m_startFromDebug == false) {
				return __defaultPlayerTimeLimit;
			}
			if (__definedPlayerTimeLimit== -1f) {
				__definedPlayerTimeLimit= PlayerPrefs.GetFloat ("PlayerTimeLimit");
			}
			return __definedPlayerTimeLimit;
		}
		set {
			if (m_startFromDebug == true) {
				__definedPlayerTimeLimit= value;
				PlayerPrefs.SetFloat ("PlayerTimeLimit",__definedPlayerTimeLimit);
			}
		}
	}
	/// <summary>
	/// -1 marks that the value has not yet been loaded from PlayerPrefs.
	/// </summary>
	private float __definedPlayerTimeLimit = -1f;

	public bool  dbg_DoNotStart;
	public bool  m_startFromDebug = false;
	public GameObject m_StartFlow;
	public GameObject m_DebugStartFlow;
	
	public float m_timerAddTextTimer = 0.2f;

	private void Awake () {
		Application.targetFrameRate = m_framerate;

		inputMethods savedInputMethod = G.LoadInputMethod ();
		// A saved value of None means nothing usable was stored, so Digital becomes the default.
		if (savedInputMethod != inputMethods.None) {
			G.V.InputGame.m_inputMethod = savedInputMethod;
		} else {
			G.V.InputGame.m_inputMethod = inputMethods.Digital;
		}
	}

	void Start () {

		if (dbg_DoNotStart == true)
			return;

		if (m_startFromDebug) {
			m_DebugStartFlow.active = true;

		} else {
			m_StartFlow.active = true;
		}

	}

}
