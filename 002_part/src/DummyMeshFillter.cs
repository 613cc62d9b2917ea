/*
 * Stands in for one piece of a combined mesh. Start removes its own MeshFilter and renderer.
 * Vanish moves its vertex range in meshObject's CombinedMeshController to (0, -10, 0), collapsing
 * that piece to a point.
 */
using UnityEngine;

public class DummyMeshFillter : MonoBehaviour {

	public int startIndex = 0;
	public int Length = 0;

	public GameObject meshObject;

	CombinedMeshController combinedMeshController;

	void Start () {
		MeshFilter meshFilter = GetComponent<MeshFilter>();
		if (meshFilter) {
			Destroy(meshFilter);
		}
		
		if (renderer) {
			Destroy(renderer);
		}
		
		combinedMeshController = meshObject.GetComponent<CombinedMeshController>();
		if ( combinedMeshController == null ) {
			Debug.LogError( transform.parent.name + "->" + this.name + ": mesh=" + meshObject.name );
		}
	}

	public void Vanish () {
		combinedMeshController.ModifyVertices(startIndex, Length, Vector3.up * -10);
	}
}
