// The host's part: what Unity itself does and the game's scripts never call. Scenes registered by build index and
// name (LoadLevel runs their builder), the frame loop (Awake/OnEnable/OnDisable as objects turn on and off, Start,
// FixedUpdate, Update, coroutines, animations, LateUpdate, OnGUI, end of frame, Destroy, level loads), simulated time,
// input for the next frame (with a GUI button press and a typed character), what OnGUI drew, trigger callbacks and
// prefab assets. Used by the example and the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public static RuntimePlatform Platform = RuntimePlatform.Android;
		public static string OperatingSystem = "Android OS 4.0.4 / API-15";
		public static SystemLanguage Language = SystemLanguage.English;
		public static int ScreenWidth = 800;
		public static int ScreenHeight = 480;
		public static float ScreenDpi = 160f;
		public static readonly List<string> OpenedURLs = new List<string>();
		public static bool QuitRequested;
		// Exceptions thrown by the scripts' engine-called methods (logged and passed over, as Unity does).
		public static readonly List<Exception> Exceptions = new List<Exception>();
		// What OnGUI drew in the last frame: kind (Button, Label, TextArea) and text.
		public static readonly List<(string Kind, string Text)> Drawn = new List<(string Kind, string Text)>();

		class Scene { internal int m_index; internal string m_name; internal Action m_build; }

		internal static readonly List<GameObject> s_objects = new List<GameObject>();
		internal static readonly List<Object> s_destroy = new List<Object>();
		static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
		static readonly List<Scene> s_scenes = new List<Scene>();
		static readonly Dictionary<(Type, string), MethodInfo[]> s_methods = new Dictionary<(Type, string), MethodInfo[]>();
		internal static int s_building;
		static bool s_inFrame;
		static int s_pass;
		static Scene s_load;
		static Scene s_asyncScene;
		static AsyncOperation s_async;
		static int s_asyncFrames;

		public static void RegisterScene(int buildIndex, string name, Action build)
		{
			s_scenes.Add(new Scene { m_index = buildIndex, m_name = name, m_build = build });
		}

		// Takes the tree out of the scene as an asset: no messages, not found; Object.Instantiate makes live copies.
		// Components added to it (or objects parented under it) afterwards stay asleep too.
		public static GameObject MakePrefab(GameObject go)
		{
			go.transform.parent = null;
			go.m_asset = true;
			Sync(go);
			return go;
		}

		// Builds the tree with Awake/OnEnable held back (as in a scene build), then makes it a prefab asset.
		public static GameObject MakePrefab(Func<GameObject> build)
		{
			s_building++;
			try {
				return MakePrefab(build());
			} finally {
				s_building--;
			}
		}

		public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }

		public static bool RunUntil(Func<bool> done, int maxFrames)
		{
			for (int i = 0; i < maxFrames && !done(); i++) Frame();
			return done();
		}

		public static void Frame()
		{
			s_inFrame = true;
			try {
				float step = 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60);
				Time.s_frameCount++;
				Time.s_deltaTime = step * Time.timeScale;
				Time.s_time += Time.s_deltaTime;
				Time.s_realtime += step;
				Input.NextFrame();
				RunStarts();
				CallAll("FixedUpdate");
				foreach (Rigidbody r in FindAll(typeof(Rigidbody), false)) r.Step(Time.deltaTime);
				Resume(0);
				CallAll("Update");
				Resume(1);
				foreach (Animation a in FindAll(typeof(Animation), false)) if (a.m_on) a.Advance(Time.deltaTime);
				CallAll("LateUpdate");
				Drawn.Clear();
				CallAll("OnGUI");
				GUI.s_press = null;
				Event.current.character = '\0';
				Resume(2);
				while (s_destroy.Count > 0) {
					Object[] list = s_destroy.ToArray();
					s_destroy.Clear();
					foreach (Object o in list) DestroyNow(o);
				}
				if (s_async != null && --s_asyncFrames <= 0) {
					s_load = s_asyncScene;
					s_async.m_progress = 1f;
					s_async.m_isDone = true;
					s_async = null;
				} else if (s_async != null) {
					s_async.m_progress = 0.9f * (3 - s_asyncFrames) / 3f;
				}
				if (s_load != null) {
					Scene s = s_load;
					s_load = null;
					Load(s);
				}
			} finally {
				s_inFrame = false;
			}
		}

		// Tests: destroy everything, forget scenes, time back to 0, input cleared, timeScale 1.
		public static void Reset()
		{
			foreach (GameObject g in s_objects.ToArray()) if (g.transform.m_parent == null) DestroyNow(g);
			s_objects.Clear();
			s_destroy.Clear();
			s_coroutines.Clear();
			s_scenes.Clear();
			s_load = s_asyncScene = null;
			s_async = null;
			s_building = 0;
			Time.s_time = Time.s_realtime = 0f;
			Time.s_deltaTime = 1f / 60f;
			Time.s_frameCount = 0;
			Time.timeScale = 1f;
			Time.fixedDeltaTime = 0.02f;
			Application.targetFrameRate = -1;
			Application.s_loadedLevel = 0;
			Application.s_loadedLevelName = "";
			Input.Clear();
			TouchScreenKeyboard.lastOpened = null;
			OpenedURLs.Clear();
			QuitRequested = false;
			Exceptions.Clear();
			Drawn.Clear();
			GUI.s_press = null;
			Event.current.character = '\0';
		}

		// Input for the next frame: touches and keys last that frame; the mouse and axes hold until changed.
		public static void Touch(Vector2 screenPos, TouchPhase phase) { Input.s_nextTouches.Add(new Touch { m_position = screenPos, m_phase = phase }); }
		public static void Key(KeyCode key) { Input.s_nextKeys.Add(key); }
		public static void Mouse(Vector3 pos, bool down) { Input.s_mousePosition = pos; Input.s_nextMouse = down; }
		public static void Axis(string name, float value) { Input.s_axes[name] = value; }
		public static void PressButton(string text) { GUI.s_press = text; }
		public static void Type(char character) { Event.current.character = character; }

		public static void TriggerEnter(Collider self, Collider other)
		{
			self.gameObject.SendMessage("OnTriggerEnter", other, SendMessageOptions.DontRequireReceiver);
		}

		internal static void LoadLevel(int index, string name, AsyncOperation async)
		{
			Scene s = s_scenes.Find(x => name == null ? x.m_index == index : x.m_name == name);
			if (s == null) {
				Debug.LogError("Level '" + (name ?? index.ToString()) + "' couldn't be loaded because it has not been added to the build settings.");
				if (async != null) async.m_isDone = true;
			} else if (async != null) {
				s_async = async;
				s_asyncScene = s;
				s_asyncFrames = 3;
			} else if (s_inFrame) {
				s_load = s;
			} else {
				Load(s);
			}
		}

		static void Load(Scene s)
		{
			foreach (GameObject g in s_objects.ToArray())
				if (!g.m_destroyed && g.transform.m_parent == null && !g.m_keep && !g.m_asset) DestroyNow(g);
			Application.s_loadedLevel = s.m_index;
			Application.s_loadedLevelName = s.m_name;
			s_building++;
			try {
				s.m_build();
			} finally {
				s_building--;
			}
			foreach (GameObject g in s_objects.ToArray()) if (g.transform.m_parent == null) Sync(g);
		}

		internal static Object[] FindAll(Type type, bool includeInactive)
		{
			List<Object> list = new List<Object>();
			foreach (GameObject g in s_objects) {
				if (!includeInactive && !g.activeInHierarchy) continue;
				if (type.IsInstanceOfType(g)) list.Add(g);
				foreach (Component c in g.m_components) if (type.IsInstanceOfType(c)) list.Add(c);
			}
			return list.ToArray();
		}

		// Brings each component of the tree to its state: Awake once when first active, OnEnable/OnDisable on change,
		// coroutines stopped when the object is inactive. Held back while a scene is being built.
		internal static void Sync(GameObject g)
		{
			if (s_building > 0 || g.m_destroyed) return;
			foreach (GameObject x in g.Tree(true)) foreach (Component c in x.m_components.ToArray()) SyncComponent(c);
		}

		internal static void SyncComponent(Component c)
		{
			if (s_building > 0 || c.m_destroyed) return;
			GameObject g = c.m_gameObject;
			MonoBehaviour b = c as MonoBehaviour;
			if (!c.m_awoken && g.activeInHierarchy) {
				c.m_awoken = true;
				if (b != null) Message(b, "Awake", null, false);
			}
			bool on = c.m_awoken && !c.m_destroyed && g.activeInHierarchy && (!(c is Behaviour) || ((Behaviour)c).m_enabled);
			if (on != c.m_on) {
				c.m_on = on;
				if (on) c.OnEngineEnable();
				if (b != null) Message(b, on ? "OnEnable" : "OnDisable", null, false);
			}
			if (b != null && !g.activeInHierarchy) StopCoroutines(b, null);
		}

		internal static void DestroyNow(Object o)
		{
			if (o == null) return;
			if (o is Transform) {
				Debug.LogError("Destroying the transform component is not allowed.");
				return;
			}
			List<Component> comps = new List<Component>();
			GameObject g = o as GameObject;
			if (g != null) {
				foreach (GameObject x in g.Tree(true)) comps.AddRange(x.m_components);
			} else if (o is Component) {
				comps.Add((Component)o);
			}
			foreach (Component c in comps) {
				if (!c.m_on) continue;
				c.m_on = false;
				if (c is MonoBehaviour) Message((MonoBehaviour)c, "OnDisable", null, false);
			}
			foreach (Component c in comps) {
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && b.m_awoken) Message(b, "OnDestroy", null, false);
				if (b != null) {
					StopCoroutines(b, null);
				}
				c.m_destroyed = true;
			}
			if (g != null) {
				foreach (GameObject x in g.Tree(true)) x.m_destroyed = true;
				Transform p = g.transform.m_parent;
				if (p != null) p.m_children.Remove(g.transform);
				s_objects.RemoveAll(x => x.m_destroyed);
			} else if (o is Component) {
				((Component)o).m_gameObject.m_components.Remove((Component)o);
			}
			o.m_destroyed = true;
		}

		static void RunStarts()
		{
			for (bool again = true; again; ) {
				again = false;
				foreach (MonoBehaviour b in FindAll(typeof(MonoBehaviour), false)) {
					if (!b.m_on || b.m_started || b.m_destroyed) continue;
					b.m_started = true;
					again = true;
					Message(b, "Start", null, false);
				}
			}
		}

		static void CallAll(string method)
		{
			foreach (MonoBehaviour b in FindAll(typeof(MonoBehaviour), false))
				if (b.m_on && b.m_started && !b.m_destroyed) Message(b, method, null, false);
		}

		// The method by that name (any access, up to MonoBehaviour), with a parameter when there is a value if it can.
		internal static MethodInfo Method(Type type, string name, bool withValue)
		{
			MethodInfo[] found;
			if (!s_methods.TryGetValue((type, name), out found)) {
				List<MethodInfo> list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) list.Add(m);
				s_methods[(type, name)] = found = list.ToArray();
			}
			foreach (MethodInfo m in found) if ((m.GetParameters().Length == 1) == withValue) return m;
			return found.Length > 0 ? found[0] : null;
		}

		internal static object[] Args(MethodInfo m, object value)
		{
			ParameterInfo[] ps = m.GetParameters();
			if (ps.Length == 0) return null;
			return new object[] { value ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
		}

		// Calls a message method on a behaviour; a method that returns an IEnumerator runs as a coroutine.
		internal static bool Message(MonoBehaviour b, string name, object value, bool withValue)
		{
			MethodInfo m = Method(b.GetType(), name, withValue);
			if (m == null) return false;
			try {
				IEnumerator e = m.Invoke(b, Args(m, value)) as IEnumerator;
				if (e != null) StartCoroutine(b, e, null);
			} catch (TargetInvocationException ex) {
				Report(ex.InnerException);
			} catch (ArgumentException ex) {
				Report(ex);
			}
			return true;
		}

		static void Report(Exception e)
		{
			Exceptions.Add(e);
			Debug.LogError(e);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator routine, string name)
		{
			if (routine == null) return null;
			if (!b.gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + b.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { m_owner = b, m_name = name };
			c.m_stack.Push(routine);
			s_coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour b, string name)
		{
			foreach (Coroutine c in s_coroutines.ToArray())
				if (c.m_owner == (object)b && (name == null || c.m_name == name)) Finish(c);
		}

		static void Finish(Coroutine c)
		{
			c.m_done = true;
			s_coroutines.Remove(c);
		}

		// Runs the routine to its next yield; a yielded IEnumerator runs nested, its end resumes the outer one.
		static void Step(Coroutine c)
		{
			while (!c.m_done) {
				IEnumerator top = c.m_stack.Peek();
				bool more;
				try {
					more = top.MoveNext();
				} catch (Exception ex) {
					Report(ex);
					Finish(c);
					return;
				}
				if (c.m_done) return;
				if (!more) {
					c.m_stack.Pop();
					if (c.m_stack.Count > 0) continue;
					Finish(c);
					foreach (Coroutine w in s_coroutines.ToArray()) if (w.m_wait == c && !w.m_done) Step(w);
					return;
				}
				object y = top.Current;
				if (y is IEnumerator) {
					c.m_stack.Push((IEnumerator)y);
					continue;
				}
				c.m_wait = y;
				c.m_frame = Time.frameCount;
				c.m_pass = s_pass;
				if (y is WaitForSeconds) c.m_until = Time.time + ((WaitForSeconds)y).m_seconds;
				return;
			}
		}

		// phase 0: after FixedUpdate, 1: after Update, 2: end of frame.
		static void Resume(int phase)
		{
			s_pass++;
			foreach (Coroutine c in s_coroutines.ToArray()) {
				if (c.m_done) continue;
				if (c.m_owner.m_destroyed || !c.m_owner.gameObject.activeInHierarchy) Finish(c);
				else if (Ready(c, phase)) Step(c);
			}
		}

		static bool Ready(Coroutine c, int phase)
		{
			object w = c.m_wait;
			if (w is WaitForFixedUpdate) return phase == 0 && s_pass > c.m_pass;
			if (w is WaitForEndOfFrame) return phase == 2 && s_pass > c.m_pass;
			if (phase != 1) return false;
			if (w is Coroutine) return ((Coroutine)w).m_done;
			if (w is WWW) return ((WWW)w).isDone;
			if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
			return Time.frameCount > c.m_frame && (!(w is WaitForSeconds) || Time.time >= c.m_until);
		}
	}
}
