/*
 * Restarts a run on each enable. Behind an immediate fade, it restarts the player, platform and
 * camera managers, resets the input and GUI panels, and restores skills and the timer. It then
 * fades out, activates m_nextObject and deactivates itself.
 */
using UnityEngine;
using System.Collections;
using System;

public class _4_ResetStart : MonoBehaviour {

	public GameObject m_nextObject;
	
	public FadeEffect        m_fadeEffect;
    public InputGUIControl   m_inputGUIControl;
    public GUIPauseRollingStartMove m_pauseRollingStartMove;
    public GUISkillRollingStartMove m_skillRollingStartMove;
    public GUIStaticsRollingStartMove m_staticsRollingStartMove;
    public GUIAdIcomShowUp m_GUIAdIcon;

    public WarningManager m_warningManager;

	private bool m_bRestartStartProcessing = false;
	
	
    void Start(){
		S.Log( "Start" );
    }
	

	void OnEnable(){
		S.Log( "OnEnable" );
		Invoke_ResetStart();
	}
	
	[ContextMenu( "Restart Game" )]
	private void Invoke_ResetStart(){
		// m_bRestartStartProcessing blocks a second ResetStart while one is running, for example
		// from the context menu during an enable.
		if( m_bRestartStartProcessing ){
			return;
		}
		StartCoroutine( ResetStart() );
	}
	
	private IEnumerator ResetStart(){
		
		m_bRestartStartProcessing = true;
		
		S.Log( "Start _4_Restart.ResetStart" );
		
		m_fadeEffect.gameObject.SetActiveRecursively( true );
        m_fadeEffect.FadeInImmediately();
        yield return new WaitForEndOfFrame();
        
	    // The player and platform objects stay inactive until both managers and the camera have
	    // restarted.
	    G.V.PlayerManager.gameObject.active = false;
		G.V.PlayerManager.Restart();

		G.V.PlatformManager.gameObject.active = false;
		G.V.PlatformManager.Restart();
        G.V.CameraManager.Restart();
            
        G.V.PlayerManager.gameObject.active = true;
        G.V.PlatformManager.gameObject.active = true;

        m_inputGUIControl.Reset();
        m_pauseRollingStartMove.Reset();
        m_skillRollingStartMove.Reset();
        m_GUIAdIcon.Reset();
        m_staticsRollingStartMove.Reset();
        
        G.V.PlayerSkillManager.Restore();
        G.V.GUITimer.SetTime( G.V.GameCmn.m_definedPlayerTimeLimit );
        
        
        m_warningManager.Reset();  // base.gameObject.SetActiveRecursively( false ); より前である必要がある.
			
		if(m_fadeEffect != null){
			m_fadeEffect.StartFadeOut();
		}

		yield return new WaitForEndOfFrame();
		
		// A null fade effect skips the wait.
		while(m_fadeEffect != null && m_fadeEffect.FadeOutIsWorking()){
			yield return new WaitForEndOfFrame();
		}
		
		
        m_nextObject.active = true;
		base.gameObject.active = false;

		G.V.DeathCount = 0;
		S.Log( "End _4_Restart.ResetStart ------------------------ " );
		
		// Frees unused assets and forces a garbage collection after the handoff to m_nextObject.
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
		m_bRestartStartProcessing = false;
    }
}
