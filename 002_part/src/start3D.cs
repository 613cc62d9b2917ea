/*
 * Resets the audio through G.AudioReset when this object's Start runs.
 */
using UnityEngine;

public class start3D : MonoBehaviour {
	void Start () {
		G.AudioReset ();
	}
}
