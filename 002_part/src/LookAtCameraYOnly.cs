/*
 * Turns the object each frame to face the game camera around the vertical axis only.
 */
using UnityEngine;

public class LookAtCameraYOnly : MonoBehaviour {
	
    public Camera cameraToLookAt;
	
	void Start(){
		cameraToLookAt = G.V.GAME_CAMERA;
	}
	
	void Update() {
	
		Vector3 diff = cameraToLookAt.transform.position - transform.position;
		
		// The aim point becomes (camera x, own y, camera z), so the object stays upright.
		diff.x = diff.z = 0;
	
		transform.LookAt(cameraToLookAt.transform.position - diff);
	}
	
}
