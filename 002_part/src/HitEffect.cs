/*
 * Each time the player's behavior changes to HITSTH, shows the GetEffect on the same object unless
 * that effect is already showing.
 */
using UnityEngine;

public class HitEffect : MonoBehaviour {
	private	GetEffect	m_ge ;
	
	playerBehavior	m_pastBehavior = playerBehavior.IDLE ;
	
	void Start () {
		m_ge = GetComponent< GetEffect >() ;
	}
	
	void Update () {
		if( m_pastBehavior != G.V.CurrentBehviorType ) {
			m_pastBehavior = G.V.CurrentBehviorType ;
			
		    if( 
				G.V.CurrentBehviorType == playerBehavior.HITSTH &&
				!m_ge.IsShow
		     ) {
				m_ge.Show() ;
			}
		}
	}
}
