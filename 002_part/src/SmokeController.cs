/*
 * Grows one smoke object uniformly by speed per physics step while holding it at the given
 * position, then waits out the rest of leftTime and parks it at the origin. Set must run before
 * StartAnimation, which restarts any running animation.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SmokeControllerData {
	public	float	start_scale	= 0.001f ;
	public	float	end_scale	= 1f ;
	public	float	speed		= 0.05f ;
	public	float	leftTime	= 2 ;
}

public class SmokeController : MonoBehaviour {
	Vector3	position ;
	SmokeControllerData	smdata ;
	
	public	void	Set( SmokeControllerData i ) {
		smdata	= i ;
	}
	public	void	StartAnimation( Vector3 pos ) {
		position	= pos ;
		StopCoroutine( "Animation" ) ;
		StartCoroutine( "Animation" ) ;
	}
	IEnumerator	Animation() {
		float	scale	= smdata.start_scale ;
		float	time	= 0 ;
		while( scale <= smdata.end_scale ) {
			time		+= Time.fixedDeltaTime ;
			transform.position		= position ;
			transform.localScale	= new Vector3( scale, scale, scale ) ;
			yield return new WaitForFixedUpdate() ;
			scale	+= smdata.speed ;
		}
		// Defaults take 20 steps (0.001 to past 1), so with a 0.02 s step time is 0.4 and the wait
		// is 1.6 s.
		float	waittime = smdata.leftTime - time ;
		if( waittime>0 ) {
			yield return new WaitForSeconds( waittime ) ;
		}
		transform.position	= Vector3.zero ;
	}
}
