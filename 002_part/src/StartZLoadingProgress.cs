/*
 * Persists across scene loads and updates a loading bar and a percentage while a scene loads
 * asynchronously, then destroys itself one second after loading ends.
 */
using UnityEngine;
using System.Collections;

public class StartZLoadingProgress : MonoBehaviour{

	public Transform m_loadingBar;
	public StartZPercentages m_percent;
	
	void Start () {
		DontDestroyOnLoad( this );
	}
	
	public void StartLoadScene( string level ){
		StartCoroutine( StartLoadScene_CR( level ) );
	}

	IEnumerator StartLoadScene_CR( string level ){
		var async = Application.LoadLevelAsync( level );
		
		while ( !async.isDone ){
			m_loadingBar.transform.localScale = new Vector3( async.progress, 1, 1 );
			m_percent.m_percent = (int)(async.progress*100);
			print(m_percent.m_percent);
			yield return null;
			// Two yields mean the display updates every second frame.
			yield return null;
		}
		//ロード時間短い為、非同期の割合がイマイチの気がするので
		m_percent.m_percent = 100;
		yield return new WaitForSeconds(1);
		
		Destroy( gameObject );
	}
}
