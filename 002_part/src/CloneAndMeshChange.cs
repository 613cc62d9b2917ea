/*
 * On enable, builds one inactive child clone of obj per mesh vertex, each with only that vertex
 * moved to the origin, then deactivates obj itself.
 */
using UnityEngine;

public class CloneAndMeshChange : MonoBehaviour {

	public GameObject obj;

	void Start () {
	
	}

	void OnEnable (){
		MeshFilter mf = obj.GetComponent<MeshFilter>();
		for( int i = 0 ; i < mf.mesh.vertexCount; ++i ){
			Work(i);
		}
		obj.active = false;
	}

	void Update () {
	
	}

	void Work( int index ){
		GameObject next = Instantiate( obj ) as GameObject;
		next.transform.parent = transform;
		MeshFilter mf_next = next.GetComponent<MeshFilter>();
		Vector3[] v_next = mf_next.mesh.vertices;
		v_next[index] = Vector3.zero;
		mf_next.mesh.vertices = v_next;
		// The name records the vertex index and its UV.
		next.name = index.ToString() + ":uv=" + mf_next.mesh.uv[index].x + "," + mf_next.mesh.uv[index].y;
		next.active = false;
	}
}
