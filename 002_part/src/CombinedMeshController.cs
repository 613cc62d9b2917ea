/*
 * Keeps an editable copy of this object's mesh vertices. Callers collapse index ranges with
 * ModifyVertices, and Revive restores them from org_mesh. Update uploads the array to the mesh at
 * most once per frame, and only when something changed.
 */
using UnityEngine;

public class CombinedMeshController : MonoBehaviour {

	MeshFilter meshFilter;
	public Mesh org_mesh;
	public Vector3[] save_vertices;
	Vector3[] vertices;
	bool modified = false;

	// Use this for initialization
	void Start () {
		meshFilter = GetComponent<MeshFilter>();
		save_vertices = org_mesh.vertices;
		vertices = meshFilter.mesh.vertices;
	}

	/// <summary>
	/// startIndex + Length must stay within the vertex array, and Start must have run first,
	/// because vertices is null until then.
	/// </summary>
	public void ModifyVertices(int startIndex, int Length, Vector3 val) {
		for (int i = 0; i < Length; ++i) {
			vertices[startIndex + i] = val;
		}
		modified = true;
	}

	public void Revive()
	{
		if ( vertices == null ) {
			return;
		}
		modified = true;
		// save_vertices must hold at least vertices.Length entries, or Array.Copy throws.
		System.Array.Copy(save_vertices, vertices, vertices.Length);
		meshFilter.mesh.vertices = vertices;
	}

	// Update is called once per frame
	void Update () {
		if (modified) {
			modified=false;
			meshFilter.mesh.vertices = vertices;
		}	
	}
}
