using UnityEngine;

/// <summary>
/// Hides its object once the first frame starts.
/// </summary>
public class GUIDeactive : MonoBehaviour {

	// Use this for initialization
	void Start () {
		this.gameObject.active = false;
	}
}
