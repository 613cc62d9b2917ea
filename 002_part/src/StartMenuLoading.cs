/*
 * Loads the scene named in StartMenu.LoadSceneFile asynchronously, waiting dbg_waitTime first only
 * when running in the editor.
 */
using UnityEngine;
using System.Collections;

public class StartMenuLoading : MonoBehaviour {
	public float	dbg_waitTime = 2.0f;

	IEnumerator Start () {
		//エディタならちょっと待つ
		if( Application.isEditor ){
			S.Log( "Application.isEditor" );
			yield return new WaitForSeconds( dbg_waitTime );
		}

		AsyncOperation async = Application.LoadLevelAsync( StartMenu.LoadSceneFile );
		yield return async;
	}
}
