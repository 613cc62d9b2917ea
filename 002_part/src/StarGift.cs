/*
 * SetGift records gift points at m_giftPoint distances past G.V.RunningRollingDistance. Each frame
 * Update moves the object to a point within 100 units of G.V.RunningRealDistance and shows the
 * star, or disables it and parks the object at the origin. Hit activates G.V.ItemBox and hides the
 * star, and OnEnable clears the points until SetGift runs again.
 */
using UnityEngine;

public class StarGift : MonoBehaviour {

	Collider	m_star;
	
	public	float[]	m_giftPoint		= new float[]{ 200, 2200, 4500 } ;
	Vector3[]		m_giftLocation ;

	public	float	m_hight = 6 ;
	
	void OnEnable () {
		if( m_star==null ) {
			m_star	= GetComponentInChildren< Collider >() ;
		}
		m_index = -1 ;
		transform.position	= Vector3.zero ;
		
		StarDisable() ;
		
		m_giftLocation = null ;
	}
	
	void	StarEnable() {
		if( m_star.enabled ) {
			return ;
		}
		m_star.enabled = true ;
		m_star.renderer.enabled = true ;
	}
	void	StarDisable() {
		if( !m_star.enabled ) {
			return ;
		}
		m_star.enabled = false ;
		m_star.renderer.enabled = false ;
	}
	
	
	public	void	SetGift() {
		float[]	f = m_giftPoint ;
		m_giftLocation = new Vector3[ f.Length ];
		for( int i=0; i<f.Length; i++ ) {
			float	z	= G.V.RunningRollingDistance + f[ i ] ;
			m_giftLocation[i] = new Vector3( 0, m_hight, z ) ;
		}
	}
	
	int	m_index = -1 ;
	void Update () {
		if( m_giftLocation == null ) return ;
		if( m_star==null ) return ;
		
		float	playerZ	= G.V.RunningRealDistance ;
		m_index = - 1 ;
		
		for( int i=0; i<m_giftLocation.Length; i++ ) {
			float	subast = m_giftLocation[i].z - playerZ ;
			// When several points are in range, the last one in the array wins.
			if( Mathf.Abs( subast ) < 100 ) {
				m_index = i ;
			}
		}
		if( m_index >=  0 ) {
			// Re-enabling only on a move keeps a star that was hit hidden until the player leaves
			// that point's range.
			if( transform.position != m_giftLocation[ m_index ] ) {
				transform.position	= m_giftLocation[ m_index ] ;
				StarEnable() ;
			}
		} else {
			StarDisable() ;
			transform.position	= Vector3.zero ;
		}
	}
	
	public	void	Hit() {
		G.V.ItemBox.gameObject.active = true ;
		StarDisable() ;
	}
}
