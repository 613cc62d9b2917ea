/*
 * Replaces this object's MeshFilter mesh with a flat rectangle on Awake, in edit mode as well as
 * play mode. Changing m_width or m_height has no effect until Awake runs again.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class MeshRectangle : MonoBehaviour {

	MeshFilter m_mf;
	public float m_height = 1f;
	public float m_width = 1f;

	// Use this for initialization
	void Awake () {
		m_mf = GetComponent<MeshFilter>();
		// Builds an m_width x m_height quad centred on this object's pivot.
		m_mf.mesh = CreateOneRectangle(m_width, m_height);
		
		if(Application.isEditor){ 
			// Necessary in editor mode, otherwise the shader refer to wierd mesh.
			m_mf.sharedMesh.RecalculateBounds();
		}else{
			m_mf.mesh.RecalculateBounds();
		}
	}

	/// <summary>
	/// Builds a quad in the local XY plane at z = 0; for width 2 and height 1 the corners are (±1,
	/// ±0.5, 0).
	/// </summary>
	Mesh CreateOneRectangle(float width, float height){

		Vector3[] vertices = new Vector3[4];
		Vector3[] normals = new Vector3[4];
		Vector2[] uv = new Vector2[4];
		int[] tris = new int[6];

		float w = width / 2f;
		float h = height / 2f;
		// Corner order is bottom-left, bottom-right, top-left, top-right; the uv and triangle
		// indices below rely on this order.
		vertices[0] = new Vector3(- w, - h, 0);
		vertices[1] = new Vector3(+ w, - h, 0);
		vertices[2] = new Vector3(- w, + h, 0);
		vertices[3] = new Vector3(+ w, + h, 0);

		// Normals point along -Z, toward a camera looking down +Z.
		for(int i = 0; i < normals.Length; i++)
			normals[i] = -Vector3.forward;

		uv[0] = new Vector2(0, 0);
		uv[1] = new Vector2(1, 0);
		uv[2] = new Vector2(0, 1);
		uv[3] = new Vector2(1, 1);

		// Triangles (0,2,3) and (0,3,1) wind clockwise seen from -Z, the side Unity treats as
		// front.
		tris[0] = 0;
		tris[1] = 2;
		tris[2] = 3;
		tris[3] = 0;
		tris[4] = 3;
		tris[5] = 1;

		Mesh mesh = new Mesh();
		mesh.vertices = vertices;
		mesh.triangles = tris;
		mesh.uv = uv;
		mesh.normals = normals;

		return mesh;
	}
}
