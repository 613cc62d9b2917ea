using UnityEngine;

/// <summary>
/// One instance of T for the whole run, made on first use on its own object, which scene loads
/// keep.
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T> {
	static T s_instance;

	public static T instance {
		get {
			if(s_instance == null){
				GameObject obj = new GameObject(typeof(T).Name);
				DontDestroyOnLoad(obj);
				s_instance = obj.AddComponent<T>();
			}
			return s_instance;
		}
	}
}
