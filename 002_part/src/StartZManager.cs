/*
 * Activates the loading-progress object before starting the scene load through it.
 */
using UnityEngine;

public class StartZManager : MonoBehaviour {
	public StartZLoadingProgress loadPrg;

	public void LoadScene( string level ){
		loadPrg.gameObject.SetActiveRecursively( true );
		loadPrg.StartLoadScene( level );
	}
}
