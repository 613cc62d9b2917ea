/*
 * Emits sliding smoke from existing objects. Start gathers the children of the child transforms
 * named 0 to 3 and gives each LookAtCameraYOnly and a SmokeController sharing one
 * SmokeControllerData. Smoking restarts them in turn at G.V.ExitMan's position plus adjust every
 * firePeriod seconds. Update shows on a change into SLIDE and hides on a change out of it. Either
 * dbg flag forces one show or hide and then stops behavior tracking for good.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
#pragma warning disable 0219 // warning CS0219: The variable `n' is assigned but its value is never used
#pragma warning disable 0168 // warning CS0168: The variable 'ex' is declared but never used

public class SmokeSlideEffect : MonoBehaviour {
	List< GameObject >	m_list ;
	
	bool	isShow ;

    public	SmokeControllerData	smokeControllData ;
	
    public	int		nextNum ;
	
	public	bool	dbg_forceShow ;
	public	bool	dbg_forceHide ;
	bool	dbg_ignoreState ;

	
	void Start () {
		m_list = new List< GameObject >() ;
		Transform parent ;
		System.Action< string > act = delegate( string name ) {
			// transform.Find returns null for a missing name, so all four groups must exist or
			// reading childCount throws.
			parent = transform.Find( name ) ;
		    for( int j=0; j< parent.childCount; j++ ) {
				m_list.Add( parent.GetChild( j ).gameObject ) ;
			}
		} ;
		act( "0" ) ;
		act( "1" ) ;
		act( "2" ) ;
		act( "3" ) ;
		
		foreach( GameObject o in m_list ) {
			o.AddComponent< LookAtCameraYOnly >() ;
			SmokeController	sc = o.AddComponent< SmokeController >() ;
			sc.Set( smokeControllData ) ;
		}
		
		isShow			= false ;
	}
	
	public	void	Hide() {
		isShow	= false ;
		StopCoroutine( "Smoking" ) ;
	}
	
	public	void	Show() {
		isShow	= true ;
		StartCoroutine( "Smoking" ) ;
	}
	
	GameObject	GetSmoke() {
		// m_list.Count sets the rotation length, so an empty pool makes this modulo divide by
		// zero.
		int	num		= nextNum % m_list.Count ;
		nextNum ++ ;
		return m_list[ num ] ;
	}
	
	public	float	firePeriod = 0.1f ;
	public	Vector3 adjust	=  new Vector3( 0, 1, 0 ) ;
	IEnumerator	Smoking() {
		while( true ) {
			GameObject	o = GetSmoke() ;
			SmokeController	sc = o.GetComponent< SmokeController >() ;
			sc.StartAnimation( G.V.ExitMan.transform.position + adjust ) ;
			yield return new WaitForSeconds( firePeriod ) ;
		}
	}
	
	void	AbortEffect() {
		StopAllCoroutines() ;
	}
	
	playerBehavior	save_playerBehavior	= playerBehavior.IDLE ;

	void Update () {
		if( dbg_forceShow ) {
			dbg_ignoreState = true ;
			dbg_forceShow = false ;
			Show() ;
		}
		if( dbg_forceHide ) {
			dbg_ignoreState = true ;
			dbg_forceHide = false ;
			Hide() ;
		}
		// Acts only on behavior changes, so Show is not restarted each frame while sliding.
		if( !dbg_ignoreState && save_playerBehavior != G.V.CurrentBehviorType ) {
			if( G.V.CurrentBehviorType == playerBehavior.SLIDE ) {
				Show() ;
			} else
			if( save_playerBehavior == playerBehavior.SLIDE ) {
				Hide() ;
			}
			save_playerBehavior = G.V.CurrentBehviorType ;
		}
	}
}
