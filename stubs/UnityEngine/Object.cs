// Stand-in for UnityEngine.Object (Unity is not rebuilt): a name, Unity's rule that a destroyed object equals null,
// Destroy at the end of the frame, Instantiate as a copy of the object tree (serialized fields copied, references
// into the copied tree pointed at the copies), DontDestroyOnLoad and FindObjectsOfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		string m_name = "";
		internal bool m_destroyed;

		public virtual string name { get { return m_name; } set { m_name = value; } }

		static bool IsNull(Object o) { return (object)o == null || o.m_destroyed; }

		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : (object)a == (object)b; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return (o == null || o is Object) && this == (Object)o; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static void Destroy(Object obj) { if (obj != null) Host.s_destroy.Add(obj); }
		public static void DestroyImmediate(Object obj) { Host.DestroyNow(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject g = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
			// A child object marks its root as kept here, unlike Unity, which only warns that
			// DontDestroyOnLoad works for root GameObjects and keeps nothing.
			if (g != null) g.transform.root.gameObject.m_keep = true;
		}

		public static Object[] FindObjectsOfType(Type type) { return Host.FindAll(type, false); }

		internal virtual Object CloneAsset() { return (Object)MemberwiseClone(); }

		public static Object Instantiate(Object original)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
			if (src == null) {
				Object c = original.CloneAsset();
				c.m_destroyed = false;
				c.name = original.name + "(Clone)";
				return c;
			}
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<Component> made = new List<Component>();
			Host.s_building++;
			GameObject copy;
			try {
				copy = CopyTree(src, null, map, made);
				copy.name = src.name + "(Clone)";
				copy.transform.m_localPosition = src.transform.position;
				copy.transform.m_localRotation = src.transform.rotation;
				for (int i = 0; i < made.Count; i += 2) CopyFields(made[i], made[i + 1], map);
			} finally {
				Host.s_building--;
			}
			Host.Sync(copy);
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map, List<Component> made)
		{
			GameObject g = new GameObject(src.name);
			g.m_activeSelf = src.m_activeSelf;
			g.layer = src.layer;
			g.tag = src.tag;
			Transform st = src.transform, t = g.transform;
			t.m_localPosition = st.m_localPosition;
			t.m_localRotation = st.m_localRotation;
			t.m_localScale = st.m_localScale;
			if (parent != null) { t.m_parent = parent; parent.m_children.Add(t); }
			map[src] = g;
			map[st] = t;
			for (int i = 1; i < src.m_components.Count; i++) {
				Component c = (Component)Activator.CreateInstance(src.m_components[i].GetType(), true);
				c.m_gameObject = g;
				g.m_components.Add(c);
				map[src.m_components[i]] = c;
				made.Add(src.m_components[i]);
				made.Add(c);
			}
			foreach (Transform child in st.m_children.ToArray()) CopyTree(child.gameObject, t, map, made);
			return g;
		}

		static readonly object s_skip = new object();

		// Unity copies serialized fields: public or [SerializeField], not [NonSerialized]; the engine's own components
		// (namespace UnityEngine) keep their settings in private fields, which are copied too.
		static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			for (Type t = src.GetType(); t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false) && t.Namespace != "UnityEngine") continue;
					object v = CopyValue(f.GetValue(src), map);
					if (v != s_skip) f.SetValue(dst, v);
				}
			}
		}

		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v == null || v is string || v.GetType().IsValueType) return v;
			object c;
			if (map.TryGetValue(v, out c)) return c;
			if (v is Object) return v;
			Type t = v.GetType();
			if (v is Array && ((Array)v).Rank == 1) {
				Array a = (Array)v;
				Array n = Array.CreateInstance(t.GetElementType(), a.Length);
				map[v] = n;
				for (int i = 0; i < a.Length; i++) {
					object e = CopyValue(a.GetValue(i), map);
					n.SetValue(e == s_skip ? a.GetValue(i) : e, i);
				}
				return n;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
				IList n = (IList)Activator.CreateInstance(t);
				map[v] = n;
				foreach (object e in (IList)v) {
					object x = CopyValue(e, map);
					n.Add(x == s_skip ? e : x);
				}
				return n;
			}
			if (!t.IsDefined(typeof(SerializableAttribute), false) || (t.Namespace ?? "").StartsWith("System")) return s_skip;
			object o = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
				? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
			// Through the map, two fields that share one plain serializable object also share its
			// copy, unlike Unity, where each field gets its own copy.
			map[v] = o;
			CopyFields(v, o, map);
			return o;
		}
	}
}
