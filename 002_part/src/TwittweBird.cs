/*
 * Spins the object about its own y axis by m_angle degrees every frame.
 */
using UnityEngine;

public class TwittweBird : MonoBehaviour {
	public float m_angle = 1;
	void Update () {
		transform.Rotate(0, m_angle, 0);
	}
}
