/*
 * Finds the first direct child whose name matches, passes it to ca.ActivateAll, and one frame end
 * later sends it a StartEvent message; a name with no matching child does nothing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
#pragma warning disable 0219 // warning CS0219: The variable `n' is assigned but its value is never used
#pragma warning disable 0168 // warning CS0168: The variable 'ex' is declared but never used

public class EventManager : MonoBehaviour {
	public	void	StartEvent( string name ) {
		for( int i=0; i<transform.childCount; i++ ) {
			Transform	t = transform.GetChild( i ) ;
			if( t.name == name ) {
				StartCoroutine( Flow( t ) ) ;
				break ;
			}
		}
	}
	
	IEnumerator	Flow( Transform t ) {
        ca.ActivateAll( t.gameObject ) ;
		// The message goes out only after the end of the frame in which ca.ActivateAll ran.
		yield return new WaitForEndOfFrame() ;
        t.SendMessage("StartEvent");
	}
}
