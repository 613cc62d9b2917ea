// Stand-in for UnityEngine.GameObject (Unity is not rebuilt): components, activation (the old `active` and
// SetActiveRecursively beside SetActive/activeInHierarchy), layer, tag, Find by name or path,
// CreatePrimitive, and SendMessage/SendMessageUpwards/BroadcastMessage by method name.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	/// <summary>
	/// Sphere and Quad are absent; the values kept match Unity's.
	/// </summary>
	public enum PrimitiveType { Capsule = 1, Cylinder = 2, Cube = 3, Plane = 4 }

	public sealed class GameObject : Object
	{
		internal List<Component> m_components = new List<Component>();
		internal bool m_activeSelf = true;
		internal bool m_asset;
		internal bool m_keep;
		/// <summary>
		/// Any int is stored here; Unity's setter accepts only layers 0 to 31 and logs an error
		/// otherwise.
		/// </summary>
		public int layer;
		/// <summary>
		/// Any string is accepted here; Unity throws when a tag is set that is not defined in the
		/// project's tag list.
		/// </summary>
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") {}

		public GameObject(string name)
		{
			this.name = name;
			Transform t = new Transform();
			t.m_gameObject = this;
			m_components.Add(t);
			Host.s_objects.Add(this);
		}

		public Transform transform { get { return (Transform)m_components[0]; } }
		public GameObject gameObject { get { return this; } }

		public bool activeInHierarchy
		{
			get
			{
				Transform p = transform.m_parent;
				return m_activeSelf && !m_destroyed && (p == null ? !m_asset : p.gameObject.activeInHierarchy);
			}
		}

		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value)
		{
			if (m_activeSelf == value) return;
			m_activeSelf = value;
			Host.Sync(this);
		}

		public void SetActiveRecursively(bool state)
		{
			foreach (GameObject g in Tree(true)) g.m_activeSelf = state;
			Host.Sync(this);
		}

		// Depth first, this object first; without inactive objects unless asked.
		internal List<GameObject> Tree(bool includeInactive)
		{
			List<GameObject> list = new List<GameObject>();
			AddTree(list, includeInactive);
			return list;
		}

		void AddTree(List<GameObject> list, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) return;
			list.Add(this);
			foreach (Transform c in transform.m_children.ToArray()) c.gameObject.AddTree(list, includeInactive);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type componentType)
		{
			foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				if (!r.m_Type0.IsAbstract && GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.m_gameObject = this;
			m_components.Add(c);
			Host.SyncComponent(c);
			return c;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T[] GetComponents<T>() where T : Component { return Collect<T>(new List<GameObject> { this }); }
		public T GetComponentInChildren<T>() where T : Component { return (T)GetComponentInChildren(typeof(T)); }

		public Component GetComponentInChildren(Type type)
		{
			foreach (GameObject g in Tree(true)) {
				if (!g.m_activeSelf) continue;
				Component c = g.GetComponent(type);
				if (c != null) return c;
			}
			return null;
		}

		public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component { return Collect<T>(Tree(true).FindAll(g => includeInactive || g.m_activeSelf)); }

		static T[] Collect<T>(List<GameObject> objects) where T : Component
		{
			List<T> list = new List<T>();
			foreach (GameObject g in objects) foreach (Component c in g.m_components) if (c is T) list.Add((T)c);
			return list.ToArray();
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		// Active objects only, as Unity. "A/B" matches B whose parent is A; a leading '/' anchors the path at a root.
		public static GameObject Find(string name)
		{
			string[] path = name.Split('/');
			foreach (GameObject g in Host.s_objects) if (g.activeInHierarchy && Matches(g.transform, path, path.Length - 1)) return g;
			return null;
		}

		static bool Matches(Transform t, string[] path, int i)
		{
			if (t.gameObject.name != path[i]) return false;
			if (i == 0) return true;
			if (i == 1 && path[0] == "") return t.m_parent == null;
			return t.m_parent != null && Matches(t.m_parent, path, i - 1);
		}

		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			GameObject g = new GameObject(type.ToString());
			// The mesh is a new Mesh named after the type, where Unity assigns its built-in
			// primitive mesh.
			g.AddComponent<MeshFilter>().sharedMesh = new Mesh { name = type.ToString() };
			g.AddComponent<MeshRenderer>();
			// Every primitive gets a BoxCollider, sized 1×2×1 for capsule and cylinder and 10×0×10
			// for the plane; Unity gives capsule and cylinder a CapsuleCollider and the plane a
			// MeshCollider.
			BoxCollider b = g.AddComponent<BoxCollider>();
			if (type == PrimitiveType.Capsule || type == PrimitiveType.Cylinder) b.size = new Vector3(1f, 2f, 1f);
			if (type == PrimitiveType.Plane) b.size = new Vector3(10f, 0f, 10f);
			return g;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			Deliver(new List<GameObject> { this }, methodName, value, options);
		}

		public void SendMessageUpwards(string methodName) { SendMessageUpwards(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessageUpwards(string methodName, SendMessageOptions options) { SendMessageUpwards(methodName, null, options); }

		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
		{
			List<GameObject> list = new List<GameObject>();
			for (Transform t = transform; t != null; t = t.m_parent) list.Add(t.gameObject);
			Deliver(list, methodName, value, options);
		}

		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }

		public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
		{
			Deliver(Tree(false), methodName, value, options);
		}

		// Every MonoBehaviour (enabled or not) of the active objects that has the method gets it.
		static void Deliver(List<GameObject> objects, string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (GameObject g in objects) {
				if (!g.activeInHierarchy) continue;
				foreach (Component c in g.m_components.ToArray())
					if (c is MonoBehaviour && !c.m_destroyed && Host.Message((MonoBehaviour)c, methodName, value, value != null)) received = true;
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}
}
