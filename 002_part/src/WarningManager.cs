using UnityEngine;
using System.Collections;

public class WarningManager : MonoBehaviour {

	public	WarningUV	m_warningWText ;
	public	WarningUV	m_warning ;
	public	float		m_waningTime	= 5.0f ;
	
	void Awake() {
		Reset() ;
		StartCoroutine( AwakeFlow() ) ;
	}
	IEnumerator AwakeFlow() {
		yield return new WaitForSeconds( 1.0f ) ;
		m_warningWText.enabled	= false ;
		m_warning.enabled		= false ;
	}

	void Update () {
		if( G.V.GUITimer.GetPause() ) return ;
		if( G.V.TimeLeft < m_waningTime ) {
			if( !m_warningWText.enabled ) {
			    KickStart() ;
			}
		} else {
			if( m_warningWText.enabled ) {
				KickStop() ;
			}
		}
	}

    [ContextMenu("KickStart")]
	void	KickStart() {
		S.Log( "Kick Start" ) ;
#if true
		m_warningWText.enabled	= true ;
		m_warning.enabled		= true ;
		m_warningWText.gameObject.layer = LayerMask.NameToLayer( "GUI" ) ;
		m_warning.gameObject.layer		= LayerMask.NameToLayer( "GUI" ) ;
#endif
	}
    [ContextMenu("KickStop")]
	void	KickStop() {
		S.Log( "Kick Stop" ) ;
#if true
		m_warningWText.gameObject.layer = LayerMask.NameToLayer( "NoDisplay" ) ;
		m_warning.gameObject.layer		= LayerMask.NameToLayer( "NoDisplay" ) ;

		// レイヤー変更だけだと、WarningMarkerが残ってる
		m_warningWText.enabled	= false ;
		m_warning.enabled		= false ;
#endif
	}
	
	public	void	Reset() {
		KickStop() ;
	}
}
