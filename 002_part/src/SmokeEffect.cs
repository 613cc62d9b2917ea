/*
 * Emits smoke while the player dashes. Start builds numOfSmokes clones, each given
 * LookAtCameraYOnly and a SmokeController that shares the one SmokeControllerData. Smoking
 * restarts the next clone in turn at G.V.ExitMan's position plus adjust every firePeriod seconds.
 * Update shows on a change into DASH and hides on a change out of it. Either dbg flag forces one
 * show or hide and then switches behavior tracking off for good.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
#pragma warning disable 0219 // warning CS0219: The variable `n' is assigned but its value is never used
#pragma warning disable 0168 // warning CS0168: The variable 'ex' is declared but never used

public class SmokeEffect : MonoBehaviour {
	public	GameObject	smokePrefab ;
	GameObject[]	list ;
	
	bool	isShow ;

    public	SmokeControllerData	smokeControllData ;
	
    public	int		nextNum ;
	
	public	bool	dbg_forceShow ;
	public	bool	dbg_forceHide ;
	bool	dbg_ignoreState ;

	public	int		numOfSmokes = 10 ;
	
	void Start () {
		list = new GameObject[ numOfSmokes ] ;
		for( int i=0; i<list.Length; i++ ) {
			list[ i ] = GameObject.Instantiate( smokePrefab ) as GameObject ;
			list[ i ].name = "smoke " + i ;
			list[ i ].transform.parent = this.transform ;
			list[ i ].AddComponent< LookAtCameraYOnly >() ;
			SmokeController	sc = list[ i ].AddComponent< SmokeController >() ;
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
		// Round-robin: with 10 smokes, nextNum 13 picks clone 3, and the oldest puff is restarted
		// when all are busy.
		int	num		= nextNum % numOfSmokes ;
		nextNum ++ ;
		return list[ num ] ;
	}
	
	public	Vector3 adjust	=  new Vector3( 0, 1, 0 ) ;
	public	float	firePeriod = 0.1f ;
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
		// Reacting only when the behavior changes keeps Show from starting another coroutine every
		// frame of a dash.
		if( !dbg_ignoreState && save_playerBehavior != G.V.CurrentBehviorType ) {
			if( G.V.CurrentBehviorType == playerBehavior.DASH ) {
				Show() ;
			} else
			if( save_playerBehavior == playerBehavior.DASH ) {
				Hide() ;
			}
			save_playerBehavior = G.V.CurrentBehviorType ;
		}
	}
}
