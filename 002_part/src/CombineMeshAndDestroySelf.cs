/*
 * One second after Start, sends Adjust to this object and its children and adds CombineChildren.
 * It then polls at each frame end until a child named "Combined mesh" appears, and finally removes
 * both CombineChildren and itself.
 */
using UnityEngine;

/// Combine window's all pains into one for optimalizing performance.
public class CombineMeshAndDestroySelf : MonoBehaviour {
	
	void Start(){
		StartCoroutine( Work() );
	}
	
	System.Collections.IEnumerator Work(){
		yield return new WaitForSeconds( 1.0f );
		
		BroadcastMessage( "Adjust", SendMessageOptions.DontRequireReceiver );
		CombineChildren combinedChildren = gameObject.AddComponent<CombineChildren>();

		for(int i=0; ; i++ ){
			if( i == 100 ){
				Debug.LogError( "i==100" );
			}
			yield return new WaitForEndOfFrame();
			if( transform.Find( "Combined mesh" ) ){
				break;
			}
		}
		
		Destroy( combinedChildren );
		Destroy( this );
	}
}
