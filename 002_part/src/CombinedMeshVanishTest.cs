using UnityEngine;
using System.Collections;

/// <summary>
/// Combined mesh vanish test.
/// </summary>
public class CombinedMeshVanishTest : MonoBehaviour {
	public GameObject obj;
	private ArrayList list;
	private CombinedMeshController[] cmc;
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {
		// Always uses the first child, replacing any value set in the inspector.
		obj = transform.GetChild(0).gameObject;
		cmc = obj.GetComponentsInChildren<CombinedMeshController>();
		// This list also includes obj itself.
		Transform[] t_list = obj.GetComponentsInChildren<Transform>();
		list = new ArrayList();
		foreach ( var t in t_list ){
			// Only objects that carry DummyMeshFillter are vanished.
			if( t.GetComponent<DummyMeshFillter>() ){
				list.Add( t.gameObject );
			}
		}
		StartCoroutine(Test());
	}

	/// <summary>
	/// Test this instance.
	/// </summary>
	/// <returns>
	/// The test.
	/// </returns>
	IEnumerator Test(){
		// With no controllers or nothing to vanish, the test ends at once.
		if (cmc == null || cmc.Length == 0 || list.Count == 0 ){
			yield break;
		}
		yield return new WaitForSeconds(1);
		// Runs forever: revives every controller, then vanishes one object per frame.
		while( true ){
			foreach( var c in cmc ){
				c.Revive();
			}
			foreach( GameObject o in list ){
				o.SendMessage( "Vanish" );
				yield return new WaitForEndOfFrame();
			}
		}
	}

}
