/*
 * Runs the shared platform stage's bounds check once per frame.
 */
using UnityEngine;

public class PlatformCheckInBounds : MonoBehaviour {
	void Update () {
		G.V.PlatformStage.CheckInBounds();
	}
}
