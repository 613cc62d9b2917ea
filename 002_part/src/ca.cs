using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Common helpers: lookups that also reach inactive objects, activation, layers, touch tests,
/// scaling from the 800x480 layout (origin at screen centre, 1 unit = 1 pixel) and small coroutines.
/// </summary>
public static class ca {
	/// <summary>
	/// Wraps one instance so that a pool can hand it out and take it back.
	/// </summary>
	public class enhancedObject {
		GameObject m_object;

		public void SetObject(GameObject obj){
			m_object = obj;
		}
		public GameObject GetObject(){
			return m_object;
		}
		public Transform GetTransform(){
			return m_object.transform;
		}
		/// <summary>
		/// The renderer's bounds with the centre measured from the object's position, whether it is switched on or off.
		/// </summary>
		public Bounds GetRendererBounds(){
			Bounds bounds = m_object.GetComponentsInChildren<Renderer>(true)[0].bounds;
			bounds.center -= m_object.transform.position;
			return bounds;
		}
		public void Activate(){
			ActivateAll(m_object);
		}
		public void Deactivate(){
			DeactivateAll(m_object);
		}
		public virtual string GetExtendName(){
			return "enhancedObject";
		}
	}

	static Dictionary<GameObject, Vector3> s_rollingStartPlace = new Dictionary<GameObject, Vector3>();

	/// <summary>
	/// As GameObject.Find, but inactive objects are found too: "/A/B" from a root object, "A" or
	/// "A/B" anywhere.
	/// </summary>
	public static GameObject Find(string path){
		GameObject obj = GameObject.Find(path);
		if(obj != null){
			return obj;
		}
		foreach(Transform root in Roots()){
			if(path.StartsWith("/")){
				obj = Match(root, path.Substring(1));
			}else{
				obj = Match(root, path);
				if(obj == null){
					obj = FindBelow(root, path);
				}
			}
			if(obj != null){
				return obj;
			}
		}
		return null;
	}

	/// <summary>
	/// The first descendant with the name (or relative path), at any depth; an absolute "/A/B"
	/// path is looked up from the root objects.
	/// </summary>
	public static GameObject Find(GameObject obj, string name){
		if(name.StartsWith("/")){
			return Find(name);
		}
		return FindBelow(obj.transform, name);
	}

	public static Component Find(GameObject obj, string name, Type type){
		GameObject found = Find(obj, name);
		if(found == null){
			return null;
		}
		return found.GetComponent(type);
	}

	/// <summary>
	/// The first component whose type is named typeName on the parents, nearest first.
	/// </summary>
	public static Component FindAscendantComponent(GameObject obj, string typeName){
		for(Transform t = obj.transform.parent; t != null; t = t.parent){
			foreach(Component c in t.GetComponents<Component>()){
				if(c.GetType().Name == typeName){
					return c;
				}
			}
		}
		return null;
	}

	static GameObject Match(Transform t, string path){
		int slash = path.IndexOf('/');
		if(t.name != ((slash < 0) ? path : path.Substring(0, slash))){
			return null;
		}
		Transform found = (slash < 0) ? t : t.Find(path.Substring(slash + 1));
		return (found != null) ? found.gameObject : null;
	}

	static GameObject FindBelow(Transform t, string path){
		for(int i = 0; i < t.childCount; i++){
			GameObject obj = Match(t.GetChild(i), path);
			if(obj == null){
				obj = FindBelow(t.GetChild(i), path);
			}
			if(obj != null){
				return obj;
			}
		}
		return null;
	}

	static List<Transform> Roots(){
		List<Transform> roots = new List<Transform>();
		foreach(UnityEngine.Object o in Resources.FindObjectsOfTypeAll(typeof(GameObject))){
			Transform t = ((GameObject)o).transform;
			if(t.parent == null){
				roots.Add(t);
			}
		}
		return roots;
	}

	public static void ActivateAll(GameObject obj){
		obj.SetActiveRecursively(true);
	}
	public static void DeactivateAll(GameObject obj){
		obj.SetActiveRecursively(false);
	}
	public static void ActivateAllChildren(GameObject obj){
		for(int i = 0; i < obj.transform.childCount; i++){
			obj.transform.GetChild(i).gameObject.SetActiveRecursively(true);
		}
	}

	/// <summary>
	/// Sets the layer on the object and all its descendants.
	/// </summary>
	public static void changeLayer(GameObject obj, int layer){
		obj.layer = layer;
		for(int i = 0; i < obj.transform.childCount; i++){
			changeLayer(obj.transform.GetChild(i).gameObject, layer);
		}
	}

	/// <summary>
	/// Calls act on the root and every descendant; a null root means every root object.
	/// </summary>
	public static void TraverseGameObject(GameObject root, Action<Transform> act){
		if(root == null){
			foreach(Transform t in Roots()){
				TraverseGameObject(t.gameObject, act);
			}
			return;
		}
		act(root.transform);
		for(int i = 0; i < root.transform.childCount; i++){
			TraverseGameObject(root.transform.GetChild(i).gameObject, act);
		}
	}

	/// <summary>
	/// Runs act once after sec seconds, as a coroutine of mb.
	/// </summary>
	public static void TimerAction(float sec, Action act, MonoBehaviour mb){
		mb.StartCoroutine(TimerAction_coroutine(sec, act));
	}
	static IEnumerator TimerAction_coroutine(float sec, Action act){
		yield return new WaitForSeconds(sec);
		act();
	}

	/// <summary>
	/// Touch test against the renderer as drawn by the enabled camera that shows its layer (the
	/// deepest if several); a renderer no camera shows cannot be touched.
	/// </summary>
	public static bool IsTouch(Renderer r, bool onlyBegan){
		Camera cam = null;
		foreach(Camera c in Camera.allCameras){
			if((c.cullingMask & (1 << r.gameObject.layer)) != 0 && (cam == null || c.depth > cam.depth)){
				cam = c;
			}
		}
		return cam != null && IsTouch(r, cam, onlyBegan);
	}

	/// <summary>
	/// True when a touch or the left mouse button is inside the renderer's screen rectangle;
	/// with onlyBegan, only one that went down this frame.
	/// </summary>
	public static bool IsTouch(Renderer r, Camera cam, bool onlyBegan){
		Rect rect = GetRectFromBounds(r.bounds, cam);
		foreach(Touch t in Input.touches){
			if((!onlyBegan || t.phase == TouchPhase.Began) && rect.Contains(t.position)){
				return true;
			}
		}
		bool mouse = onlyBegan ? Input.GetMouseButtonDown(0) : Input.GetMouseButton(0);
		return mouse && rect.Contains(Input.mousePosition);
	}

	/// <summary>
	/// Screen-pixel rectangle covering the bounds as seen by the GUI camera.
	/// </summary>
	public static Rect GetRectFromBounds(Bounds bounds){
		return GetRectFromBounds(bounds, G.V.GUI_CAMERA);
	}
	static Rect GetRectFromBounds(Bounds bounds, Camera cam){
		Vector3 c = bounds.center;
		Vector3 e = bounds.extents;
		float xMin = float.MaxValue, yMin = float.MaxValue, xMax = float.MinValue, yMax = float.MinValue;
		for(int i = 0; i < 8; i++){
			Vector3 p = cam.WorldToScreenPoint(new Vector3(
				c.x + (((i & 1) == 0) ? -e.x : e.x),
				c.y + (((i & 2) == 0) ? -e.y : e.y),
				c.z + (((i & 4) == 0) ? -e.z : e.z)));
			xMin = Mathf.Min(xMin, p.x);
			yMin = Mathf.Min(yMin, p.y);
			xMax = Mathf.Max(xMax, p.x);
			yMax = Mathf.Max(yMax, p.y);
		}
		return new Rect(xMin, yMin, xMax - xMin, yMax - yMin);
	}

	/// <summary>
	/// A length laid out for the 480 pixel high reference screen, scaled to this screen.
	/// </summary>
	public static float Hight(float v){
		return v * Screen.height / 480f;
	}
	/// <summary>
	/// A length laid out for the 800 pixel wide reference screen, scaled to this screen.
	/// </summary>
	public static float Width(float v){
		return v * Screen.width / 800f;
	}

	public static Vector3 Screen_TopLeft(){
		return new Vector3(-Screen.width / 2f, Screen.height / 2f, 0f);
	}
	public static Vector3 RefScreen_TopLeft(){
		return new Vector3(-400f, 240f, 0f);
	}
	public static Vector3 RefScreen_TopRight(){
		return new Vector3(400f, 240f, 0f);
	}
	public static Vector3 RefScreen_BotLeft(){
		return new Vector3(-400f, -240f, 0f);
	}
	public static Vector3 RefScreen_BotRight(){
		return new Vector3(400f, -240f, 0f);
	}

	/// <summary>
	/// True while v, going from start towards goal in either direction, has not reached goal.
	/// </summary>
	public static bool checkRange(float start, float goal, float v){
		return (start < goal) ? (start <= v && v < goal) : (goal < v && v <= start);
	}

	/// <summary>
	/// Shows the object, hidden by changeLayer, on the "GUI" layer and slides it over time seconds
	/// from start to its place. Both are laid out for 800x480 and mapped to this screen by the
	/// anchor. The place is where the object stood at its first slide, so later slides end there
	/// too.
	/// </summary>
	public static IEnumerator RollingStartMove_coroutine(GameObject obj, Vector3 start, float time, MultiScreen.Anchor anchor){
		if(!s_rollingStartPlace.ContainsKey(obj)){
			s_rollingStartPlace[obj] = obj.transform.position;
		}
		float scale;
		Vector3 from = MultiScreen.Adjust(start, anchor, out scale);
		Vector3 to = MultiScreen.Adjust(s_rollingStartPlace[obj], anchor, out scale);
		obj.transform.position = from;
		changeLayer(obj, LayerMask.NameToLayer("GUI"));
		for(float t = 0f; t < time; t += Time.deltaTime){
			obj.transform.position = from + (to - from) * (t / time);
			yield return null;
		}
		obj.transform.position = to;
	}

	/// <summary>
	/// Lower-case hex SHA-256 of the UTF-8 text.
	/// </summary>
	public static string GetSha256Hash(string text){
		return Convert.ToHexStringLower(SHA256.HashData(Encoding.UTF8.GetBytes(text)));
	}

	/// <summary>
	/// The text without leading and trailing white space.
	/// </summary>
	public static string NormalizeText(string text){
		return (text == null) ? null : text.Trim();
	}

	public static string GetGameObjectInfo(GameObject obj){
		string path = "";
		for(Transform t = obj.transform; t != null; t = t.parent){
			path = "/" + t.name + path;
		}
		string info = "name=" + obj.name + " path=" + path + " active=" + obj.active + " components=";
		foreach(Component c in obj.GetComponents<Component>()){
			info += c.GetType().Name + " ";
		}
		return info;
	}
}
