/*
 * Copies its blink timings to ExitMan at start, then tracks G.V.PlayerManager.m_invincibleTime.
 * When the time turns positive, ExitMan.KickBlink gets that time if PlayerEvent.Invoke_Blink
 * returns true, and a negative value re-arms the check.
 */
using UnityEngine;

public class InvincibleEffect : MonoBehaviour {
	private	ExitMan	m_exitMan ;
	
	private	bool	bInvincible ;
	
	public	float	m_blink_show_time	= 0.05f ;
	public	float	m_blink_hode_time	= 0.05f ;
	void Start() {
		m_exitMan = G.V.ExitMan.GetComponent< ExitMan >() ;

		m_exitMan.m_blink_show_time	= m_blink_show_time ;
		m_exitMan.m_blink_hide_time	= m_blink_hode_time ;
	}
	void Update() {
		if( bInvincible ) {
			if( G.V.PlayerManager.m_invincibleTime < 0.0f ) {
				bInvincible	= false ;
			}
		} else {
			if( G.V.PlayerManager.m_invincibleTime > 0.0f ) {
				bInvincible	= true ;
				
				if( PlayerEvent.Invoke_Blink() ) {
					// kick
					m_exitMan.KickBlink( G.V.PlayerManager.m_invincibleTime ) ;
				}
			}
		}
	}
}
