using UnityEngine;

/// <summary>
/// Meshes built in code.
/// </summary>
public class UserMesh {
	/// <summary>
	/// A new object showing a 1x1 rectangle centred on its origin, in the colour and shader given;
	/// its scale sets the size.
	/// </summary>
	public static GameObject CreateRectangleGameObject(Color color, string shaderName){
		GameObject obj = new GameObject("Rectangle");
		new plane_MxN_UV(obj.AddComponent<MeshFilter>()).Create(1, 1, 1f, 1f, -0.5f, -0.5f, new Rect(0f, 0f, 1f, 1f));
		Material material = new Material(Shader.Find(shaderName));
		material.SetColor("_Color", color);
		obj.AddComponent<MeshRenderer>().material = material;
		return obj;
	}

	/// <summary>
	/// An m x n grid of separate quads facing -z, written into the MeshFilter, so that every quad
	/// can show the same part of a texture.
	/// </summary>
	public class plane_MxN_UV {
		MeshFilter m_meshFilter;
		Mesh m_mesh;

		public plane_MxN_UV(MeshFilter mf){
			m_meshFilter = mf;
		}

		/// <summary>
		/// width x height in all, lower-left corner at (x, y); every quad shows uv.
		/// </summary>
		public void Create(int m, int n, float width, float height, float x, float y, Rect uv){
			Vector3[] vertices = new Vector3[m * n * 4];
			Vector3[] normals = new Vector3[m * n * 4];
			int[] triangles = new int[m * n * 6];
			float w = width / m;
			float h = height / n;
			for(int q = 0; q < m * n; q++){
				float x0 = x + (q % m) * w;
				float y0 = y + (q / m) * h;
				int v = q * 4;
				vertices[v]     = new Vector3(x0, y0, 0f);
				vertices[v + 1] = new Vector3(x0, y0 + h, 0f);
				vertices[v + 2] = new Vector3(x0 + w, y0 + h, 0f);
				vertices[v + 3] = new Vector3(x0 + w, y0, 0f);
				for(int k = 0; k < 4; k++){
					normals[v + k] = -Vector3.forward;
				}
				int[] quad = new int[]{ v, v + 1, v + 2, v, v + 2, v + 3 };
				quad.CopyTo(triangles, q * 6);
			}
			m_mesh = new Mesh();
			m_mesh.vertices = vertices;
			m_mesh.normals = normals;
			m_mesh.triangles = triangles;
			m_meshFilter.mesh = m_mesh;
			UpdateIdentical(uv);
		}

		/// <summary>
		/// Sets the same UV rectangle on every quad.
		/// </summary>
		public void UpdateIdentical(Rect uv){
			Vector2[] uvs = new Vector2[m_mesh.vertexCount];
			for(int v = 0; v < uvs.Length; v += 4){
				uvs[v]     = new Vector2(uv.x, uv.y);
				uvs[v + 1] = new Vector2(uv.x, uv.y + uv.height);
				uvs[v + 2] = new Vector2(uv.x + uv.width, uv.y + uv.height);
				uvs[v + 3] = new Vector2(uv.x + uv.width, uv.y);
			}
			m_mesh.uv = uvs;
		}
	}
}
