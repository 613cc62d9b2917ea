/*
 * Runs the game-over sequence on each enable: it shows an ad, registers a time or distance score,
 * and disables input. It then holds near-frozen time for m_sec, shows the game-over GUI and pauses
 * the timer. Restart and Quit may go through an ad screen whose return calls
 * ReturnedFromAdvertisement, and a restart puts back the saved input method and enables
 * m_restartObj.
 */
using UnityEngine;
using System.Collections;

public class _3_GameOver : MonoBehaviour {
	
	public GameObject m_restartObj;

	public GameObject m_ad;

    public GameObject m_gameOverGUI;

	private GUIParent m_parentGameover;

    private GUITimer m_timer = null;
	
	private bool bDoneStart = false;
	
	private bool m_RestartOrQuit=false;
	
	public float m_sec       =    1.0f;
	public float m_speed     =   40.0f;
	
	private inputMethods m_saveInputMethod = inputMethods.None;
	
	void Start(){
		bDoneStart = true;
		
        m_timer = G.V.GUITimer;
        if( m_timer == null ){
            S.Log( "m_timer==null" );
        }

		// Flow is started by name so that StopCoroutine("Flow") in RestartGame can stop it.
		StartCoroutine( "Flow" );
	}

	void OnEnable(){
		// On the first enable, OnEnable runs before Start and is skipped, and Start runs Flow
		// itself.
		if( ! bDoneStart ){
			return;
		}
		StartCoroutine( "Flow" );
	}
	
	void OnDisable(){
        if( m_gameOverGUI ){
            m_gameOverGUI.SetActiveRecursively( false );
        }
	}
	
	IEnumerator Flow(){
		AdManager.ShowAd();
			
		G.V.AudioOnOff.Fadein();	

        if (G.V.CurrentBehviorType == playerBehavior.GOAL)
        {
            G.V.AppleGameCenter_3D.RegisterTime(G.V.CourseDataManager.m_CourseData.m_id, G.V.TimeTotalResult);
        }
        else
        {
            G.V.AppleGameCenter_3D.RegisterLength(G.V.CourseDataManager.m_CourseData.m_id, (int)G.V.RunningDistance );
        }
			
        G.V.GUIGameInfo.SetActiveRecursively( false );
			
        // Saved so RestartGame can put the player's input method back after None has disabled
        // every input group.
        m_saveInputMethod = G.V.InputGame.m_inputMethod;
        G.V.InputGame.m_inputMethod = inputMethods.None;
        G.V.InputGame.PerformChanged();
			
        Time.timeScale = 0.0001f;
        float tm = Time.time;
        // Time.time advances at the scaled rate, so waiting m_sec * timeScale of it takes about
        // m_sec real seconds: 1.0 * 0.0001 game seconds at speed 0.0001 is roughly one real
        // second.
        while( Time.time - tm < m_sec * Time.timeScale ){
            yield return new WaitForEndOfFrame();
        }
        Time.timeScale = 1.0f;
			
        G.V.EffectsManager.AbortAllEffects();
        G.V.CameraManager.SetCamera( CameraMode.ALL_OFF );
			
      	m_gameOverGUI.SetActiveRecursively( true );
        yield return new WaitForEndOfFrame();
		
        m_timer.SetPause( true );
	
        yield return new WaitForEndOfFrame();
	}
	
	public void RestartButtonPushed(){
        // With a zero count, the restart is immediate; otherwise the ad screen opens and
        // m_RestartOrQuit tells ReturnedFromAdvertisement what to do afterwards.
        if (G.AdInterstital_Code.GetCount() == 0)
        {
            m_RestartOrQuit = true;
            RestartGame();
        }
        else
        {
            m_RestartOrQuit = true;
            m_ad.gameObject.SetActiveRecursively(true);
            m_gameOverGUI.SetActiveRecursively(false);
            G.V.CameraManager.SetCamera(CameraMode.CHANGE_FOLLOW_Z_CAMERA);
        }
	}
	
	public void QuitButtonPushed(){
		S.Log( "QuitButtonPushed" );

        if (G.AdInterstital_Code.GetCount() == 0)
        {
            m_RestartOrQuit = false;
            Time.timeScale = 1.0f;
            Application.LoadLevel("startz");
        }
        else
        {
            m_RestartOrQuit = false;
            m_ad.gameObject.SetActiveRecursively(true);
            m_gameOverGUI.SetActiveRecursively(false);
            G.V.CameraManager.SetCamera(CameraMode.CHANGE_FOLLOW_Z_CAMERA);
        }
	}
	
	public void ReturnedFromAdvertisement(){
		m_ad.gameObject.SetActiveRecursively(false);
		if( m_RestartOrQuit ){
			RestartGame();
		} else {
			Time.timeScale = 1.0f;
			Application.LoadLevel( "startz" );
		}
	}
	
	
	[ContextMenu( "Go Restart Game" )]
	void RestartGame(){

        Time.timeScale = 1.0f;

        StopCoroutine("Flow");
			
		G.V.CameraManager.SetCamera( CameraMode.GAME_AND_GUI_CAMERA );

        G.V.GUIGameInfo.SetActiveRecursively(false);
			
        G.V.InputGame.m_inputMethod = m_saveInputMethod;
        G.V.InputGame.PerformChanged();

		m_gameOverGUI.SetActiveRecursively( false );
			
		m_restartObj.active = true;
        // Deactivating this object hands control to m_restartObj, and the next enable reruns Flow.
        gameObject.SetActiveRecursively(false);
	}
}
