/*
 * Flies +1 and +3 time icons across the screen. Start computes point A, one scaled icon width left
 * of ca.RefScreen_BotLeft().x; point B, from the +1 icon; and point D, from the +3 icon. It builds
 * Move.linear paths A to B and B to D and pools inactive clones of each icon. ScrowCoroutine takes
 * a free entry along A to B and then B to D, tilting it about x after point C, and returns it.
 * Death cancels every flight.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TimeItem2 : MonoBehaviour {

	[System.Serializable]
	public class dataSet {
		public	GameObject	obj ;
		/// <summary>
		/// Set while a flight owns this entry, and GetDataSet skips such entries.
		/// </summary>
		public	bool		bUsing ;
	}
	
	public	GameObject m_plusOne ;
	public	GameObject m_plusThree ;
	public	int	m_numberOfClones ;
	
	float	m_scale ;
	
	Vector3 m_Point_A ;
	Vector3 m_Point_B ;
	Vector3 m_Point_C ;
	Vector3 m_Point_D ;
	
	
	Move.linear	m_move_A2B ;
	Move.linear	m_move_B2D ;
	float		m_mag_B2D ;
	float		m_mag_B2C ;
	float		m_rot_ratio_B2C ;
	
	public float m_Point_C_Ratio = 0.7f ;
	public float m_speed_a2b = 1.0f ;
	public float m_speed_b2d = 1.0f ;
	
	List< dataSet >	m_plueOneSet   = new List< dataSet >() ;
	List< dataSet >	m_plusThreeSet = new List< dataSet >() ;
	
	/// <summary>
	/// Flights in progress, so Update resets only when something is flying.
	/// </summary>
	int	m_corouine_count ;
	
	void Start () {
		float	scale ;
		m_Point_B		= MultiScreen.Adjust( 
            m_plusOne.transform.position, MultiScreen.Anchor.BotLeft, out scale 
            ) ;
		m_scale			= scale ;
		
		m_Point_A		= MultiScreen.Adjust( 
            new Vector3( 
                ca.RefScreen_BotLeft().x - m_plusOne.renderer.bounds.size.x * scale,
                m_Point_B.y,
                m_Point_B.z
            ), 
            MultiScreen.Anchor.BotLeft, out scale 
            ) ;
		
		
		m_Point_D		= MultiScreen.Adjust( 
            m_plusThree.transform.position, MultiScreen.Anchor.TopLeft, out scale 
            ) ;
		
		// C lies m_Point_C_Ratio of the way from B to D, e.g. 0.7 with B at y 0 and D at y 10
		// gives y 7.
		m_Point_C		= ( m_Point_D - m_Point_B ) * m_Point_C_Ratio + m_Point_B ;
		
		m_move_A2B = new Move.linear() ;
		m_move_A2B.Init( m_Point_A, m_Point_B, m_speed_a2b * m_scale );
		
		m_move_B2D = new Move.linear() ;
		m_move_B2D.Init( m_Point_B, m_Point_D, m_speed_b2d * m_scale );
		
		m_mag_B2D	= ( m_Point_D - m_Point_B ).magnitude ;
		m_mag_B2C	= ( m_Point_C - m_Point_B ).magnitude ;
		// Degrees per unit past C, so the tilt reaches 90 at D: B to D of 10 and B to C of 7 give
		// 30 per unit.
		m_rot_ratio_B2C	= 90f / ( m_mag_B2D - m_mag_B2C ) ;
		
		
		{
			System.Action< Vector3, string > act =delegate( Vector3 v, string n ) {
				GameObject o = GameObject.CreatePrimitive( PrimitiveType.Capsule ) ;
				o.transform.parent = this.transform ;
				o.transform.localPosition = v ;
				o.name = n ;
				o.layer = LayerMask.NameToLayer( "GUI" ) ;
			} ;
			act( m_Point_A, "Point_A" ) ;
			act( m_Point_B, "Point_B" ) ;
			act( m_Point_C, "Point_C" ) ;
			act( m_Point_D, "Point_D" ) ;
		}
		
		m_corouine_count	= 0 ;
		
		// Clones are instantiated below from these already scaled originals.
		m_plusOne.transform.localScale *= m_scale ;
		m_plusThree.transform.localScale *= m_scale ;
		
		// The originals are the first pool entries, so each pool holds m_numberOfClones + 1 icons.
		m_plueOneSet.Add( new dataSet(){ obj=m_plusOne } ) ;
		m_plusThreeSet.Add( new dataSet(){ obj=m_plusThree } ) ;
		
		
		for( int i=0; i<m_numberOfClones; i++ ) {
			GameObject	a = GameObject.Instantiate( m_plusOne    ) as GameObject ;
		    a.transform.parent = this.transform ;
		    a.active			= false ;

			GameObject	b = GameObject.Instantiate( m_plusThree  ) as GameObject ;
		    b.transform.parent = this.transform ;
		    b.active			= false ;
			
			m_plueOneSet.Add(new dataSet(){ obj = a } ) ;
			m_plusThreeSet.Add(new dataSet(){ obj = b } ) ;
		}
	}
	
	dataSet	GetDataSet( List< dataSet > list ) {
		for( int i=0; i<list.Count; i++ ) {
			if( !list[i].bUsing ) {
				return list[i] ;
			}
		}
		return null ;
	}
	
	
    [ContextMenu("+1")]
	public	void	GetTimePlusOne() {
		Scroll( m_plueOneSet ) ;
	}
	
    [ContextMenu("+3")]
	public	void	GetTimePlusThree() {
		Scroll( m_plusThreeSet ) ;
	}
	
	void	Scroll( List< dataSet > list ) {
		dataSet	d = GetDataSet( list ) ;
		 // With every entry busy the request is dropped, and no flight starts during DEATH.
		 if( d==null ) {
			return ;
		}
		
		if( G.V.CurrentBehviorType == playerBehavior.DEATH ) {
			return ;
		}
		
		StartCoroutine( ScrowCoroutine( d ) ) ;
	}
	IEnumerator	ScrowCoroutine( dataSet d ) {
		m_corouine_count ++ ;
		
		d.bUsing = true ;
		d.obj.active = true ;
		d.obj.transform.localRotation = Quaternion.Euler( Vector3.zero ) ;
		
		{
			System.Action< Vector3, float > act = delegate( Vector3 v, float m ) {
				d.obj.transform.localPosition = v ;
			} ;
			yield return StartCoroutine( m_move_A2B.Coroutine( act ) ) ;
		}
		{
			System.Action< Vector3, float > act = delegate( Vector3 v, float m ) {
				d.obj.transform.localPosition = v ;
				// Tilt starts past C: at 30 degrees per unit, m 8.5 with B to C of 7 gives 45
				// degrees.
				if( m > m_mag_B2C ) {
					float	mag		= ( m - m_mag_B2C ) ;
					float	angle	= m_rot_ratio_B2C * mag ;
					d.obj.transform.localRotation = Quaternion.Euler( Vector3.right * angle ) ;
				}
			} ;
			yield return StartCoroutine( m_move_B2D.Coroutine( act ) ) ;
		}
		d.bUsing = false ;
		d.obj.active = false ;
		
		m_corouine_count -- ;
	}
	
	public	void	Reset() {
		// Stopped coroutines skip their own cleanup, so every flag is cleared and every icon
		// hidden here by hand.
		StopAllCoroutines() ;
		m_corouine_count	= 0 ;
		m_plueOneSet.ForEach(  delegate( dataSet d ) { d.obj.active = false ; d.bUsing = false ; }) ;
		m_plusThreeSet.ForEach(  delegate( dataSet d ) { d.obj.active = false ; d.bUsing = false ; }) ;
	}
	
	void Update () {
		if( G.V.CurrentBehviorType == playerBehavior.DEATH ) {
			if( m_corouine_count > 0 )  {
				Reset() ;
			}
		}
	}
}
