/*
 * Keeps a pool of inactive blossoms cloned from m_prefabs under this transform. Every
 * m_periodtimeOfShowup seconds it takes up to m_startNumberOfBlossom inactive ones. Each is placed
 * at a random x and z inside the width and depth box on its top edge, then activated, its
 * rigidbody woken and sent Kick. When every pooled blossom is active, the rest of that round's
 * requests are skipped.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
#pragma warning disable 0219 // warning CS0219: The variable `n' is assigned but its value is never used
#pragma warning disable 0168 // warning CS0168: The variable 'ex' is declared but never used

public class ShowerBlossom : MonoBehaviour {
	public	GameObject[]	m_prefabs ;
	public	int		m_numberOfBlossom ;
	public	int		m_startNumberOfBlossom ;
	public	float	m_hight ;
	public	float	m_width ;
	public	float	m_depth ;
	public	float	m_periodtimeOfShowup ;
	
	List< GameObject > m_list ;

	void Start () {
		m_list = new List< GameObject >() ;
		for( int i=0; i<m_numberOfBlossom; i++ ) {
			// i % Length cycles through the prefabs, e.g. three prefabs give 0, 1, 2, 0 and so on.
			GameObject	o = GameObject.Instantiate( m_prefabs[ i % m_prefabs.Length ] ) as GameObject ;
			o.transform.parent	= this.transform ;
			o.active			= false ;
			m_list.Add( o ) ;
		}
		StartCoroutine( StartShower() ) ;
	}
	
	private	void	SetupBlossom( GameObject o ) {
		o.transform.position	= new Vector3(
			transform.position.x + m_width * UnityEngine.Random.Range( -0.5f, 0.5f ),
			transform.position.y + m_hight * 0.5f,
			transform.position.z + m_depth * UnityEngine.Random.Range( -0.5f, 0.5f )
			) ;
		o.active		= true ;
		o.rigidbody.isKinematic	= false ;
		o.rigidbody.WakeUp() ;
		o.SendMessage( "Kick" ) ;
	}
	
	private	IEnumerator	StartShower() {
		while( true ) {
			yield return new WaitForSeconds( m_periodtimeOfShowup ) ;

			for( int i=0; i<m_startNumberOfBlossom; i++ ) {
				GameObject	o = GetBlossom() ;
				if( o!= null ) {
					SetupBlossom( o ) ;
				}
			}
		}
	}
	
	private	GameObject	GetBlossom() {
		foreach( var o in m_list ) {
			if( !o.active ) {
				return o ;
			}
		}
		return null ;
	}
}
