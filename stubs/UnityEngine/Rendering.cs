// Stand-in for UnityEngine's rendering types (Unity is not rebuilt; nothing is drawn): Renderer and its kinds,
// Material, Shader, Texture, Texture2D, Mesh, MeshFilter, TextMesh and RenderSettings hold what the scripts set and
// give it back. A renderer's bounds follow its transform (its mesh's vertices, or a unit cube) so screen-space
// buttons can be hit.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum FogMode { Linear = 1, ExponentialSquared = 3 }

	public enum TextureFormat { ARGB32 = 5 }

	public class Renderer : Component
	{
		Material[] m_materials = { new Material((Shader)null) { name = "Default-Material" } };
		[NonSerialized] bool m_instanced;
		bool m_enabled = true;
		public bool castShadows = true;
		public bool receiveShadows = true;

		public bool enabled { get { return m_enabled; } set { m_enabled = value; } }

		public Material sharedMaterial
		{
			get { return m_materials.Length > 0 ? m_materials[0] : null; }
			set { m_materials = new Material[] { value }; m_instanced = false; }
		}

		// The first use makes the renderer its own copies of its materials, as Unity does.
		public Material[] materials
		{
			get
			{
				if (!m_instanced) {
					for (int i = 0; i < m_materials.Length; i++) {
						if (m_materials[i] == null) continue;
						m_materials[i] = new Material(m_materials[i]);
						m_materials[i].name += " (Instance)";
					}
					m_instanced = true;
				}
				return (Material[])m_materials.Clone();
			}
			set { m_materials = (Material[])value.Clone(); m_instanced = true; }
		}

		public Material material
		{
			get { return m_materials.Length > 0 ? materials[0] : null; }
			set { m_materials = new Material[] { value }; m_instanced = true; }
		}

		public Bounds bounds
		{
			get
			{
				MeshFilter f = GetComponent<MeshFilter>();
				Mesh m = f != null ? f.sharedMesh : null;
				if (m == null || m.m_vertices.Length == 0) return Collider.Box(transform, Vector3.zero, Vector3.one);
				Bounds b = new Bounds(transform.TransformPoint(m.m_vertices[0]), Vector3.zero);
				foreach (Vector3 v in m.m_vertices) b.Encapsulate(transform.TransformPoint(v));
				return b;
			}
		}
	}

	public class MeshRenderer : Renderer {}

	public class SkinnedMeshRenderer : Renderer {}

	public class LineRenderer : Renderer
	{
		Vector3[] m_positions = new Vector3[0];

		public void SetVertexCount(int count) { Array.Resize(ref m_positions, count); }
		public void SetPosition(int index, Vector3 position) { m_positions[index] = position; }
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> s_shaders = new Dictionary<string, Shader>();

		/// <summary>
		/// Any name gives a shader here: it is made on the first request and the same one is
		/// returned to later calls. Unity's Shader.Find gives null for a name it has no shader for.
		/// </summary>
		public static Shader Find(string name)
		{
			Shader s;
			if (!s_shaders.TryGetValue(name, out s)) s_shaders[name] = s = new Shader { name = name };
			return s;
		}
	}

	public class Material : Object
	{
		Dictionary<string, object> m_values = new Dictionary<string, object>();
		public Shader shader;
		public int renderQueue = 2000;

		public Material(Shader shader) { this.shader = shader; }

		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			renderQueue = source.renderQueue;
			m_values = new Dictionary<string, object>(source.m_values);
		}

		internal override Object CloneAsset() { return new Material(this); }

		T Get<T>(string name, T unset) { object v; return m_values.TryGetValue(name, out v) ? (T)v : unset; }

		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public void SetColor(string propertyName, Color color) { m_values[propertyName] = color; }
		public Color GetColor(string propertyName) { return Get(propertyName, Color.black); }
		public void SetFloat(string propertyName, float value) { m_values[propertyName] = value; }
		public void SetTexture(string propertyName, Texture texture) { m_values[propertyName] = texture; }
		public Texture GetTexture(string propertyName) { return Get<Texture>(propertyName, null); }
		public void SetTextureOffset(string propertyName, Vector2 offset) { m_values[propertyName + "_ST.offset"] = offset; }
		public Vector2 GetTextureOffset(string propertyName) { return Get(propertyName + "_ST.offset", Vector2.zero); }
		public void SetTextureScale(string propertyName, Vector2 scale) { m_values[propertyName + "_ST.scale"] = scale; }
	}

	public class Texture : Object
	{
		internal int m_width;
		internal int m_height;

		public int width { get { return m_width; } }
		public int height { get { return m_height; } }
	}

	public class Texture2D : Texture
	{
		/// <summary>
		/// The format and mipmap flag are ignored here, and only the size is kept.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			m_width = width;
			m_height = height;
		}

		/// <summary>
		/// SetPixel and Apply do nothing here, so no pixel is stored. In Unity, SetPixel changes
		/// the texture's memory copy and Apply uploads the changes to the GPU.
		/// </summary>
		public void SetPixel(int x, int y, Color color) {}
		public void Apply() {}
	}

	public class Mesh : Object
	{
		internal Vector3[] m_vertices = new Vector3[0];
		Vector3[] m_normals = new Vector3[0];
		Vector2[] m_uv = new Vector2[0];
		int[] m_triangles = new int[0];

		public Vector3[] vertices { get { return (Vector3[])m_vertices.Clone(); } set { m_vertices = (Vector3[])value.Clone(); } }
		public Vector3[] normals { get { return (Vector3[])m_normals.Clone(); } set { m_normals = (Vector3[])value.Clone(); } }
		public Vector2[] uv { get { return (Vector2[])m_uv.Clone(); } set { m_uv = (Vector2[])value.Clone(); } }
		public int[] triangles { get { return (int[])m_triangles.Clone(); } set { m_triangles = (int[])value.Clone(); } }
		public int vertexCount { get { return m_vertices.Length; } }

		/// <summary>
		/// Does nothing here, and the mesh keeps no bounds. Unity recomputes the mesh's bounds from
		/// its vertices, while Renderer.bounds here reads the vertices itself each time.
		/// </summary>
		public void RecalculateBounds() {}

		internal override Object CloneAsset()
		{
			Mesh m = (Mesh)MemberwiseClone();
			m.m_vertices = vertices;
			m.m_normals = normals;
			m.m_uv = uv;
			m.m_triangles = triangles;
			return m;
		}
	}

	public class MeshFilter : Component
	{
		Mesh m_mesh;
		[NonSerialized] bool m_instanced;

		public Mesh sharedMesh { get { return m_mesh; } set { m_mesh = value; m_instanced = false; } }

		// The first use makes the filter its own copy of the mesh, as Unity does.
		public Mesh mesh
		{
			get
			{
				if (!m_instanced) {
					Mesh m = m_mesh == null ? new Mesh() : (Mesh)m_mesh.CloneAsset();
					if (m_mesh != null) m.name = m_mesh.name + " Instance";
					m_mesh = m;
					m_instanced = true;
				}
				return m_mesh;
			}
			set { m_mesh = value; m_instanced = true; }
		}
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public static class RenderSettings
	{
		public static Color ambientLight;
		public static float flareStrength;
		public static bool fog;
		public static Color fogColor;
		public static float fogDensity;
		public static float fogEndDistance;
		public static FogMode fogMode;
		public static float fogStartDistance;
		public static float haloStrength;
		public static Material skybox;
	}
}
