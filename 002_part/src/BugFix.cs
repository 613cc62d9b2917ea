/*
 * Awake publishes this instance as V, caches the screen size and resets the time scale to 1.
 */
using UnityEngine;

[ExecuteInEditMode]
public class BugFix : MonoBehaviour {

	public float ScreenHight;
	public float ScreenWidth;
	public static BugFix V;


	// Use this for initialization
	void Awake () {
		V = this;
		ScreenHight = Screen.height;
		ScreenWidth = Screen.width;
		Time.timeScale = 1.0f;
	}
}
