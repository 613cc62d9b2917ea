/*
 * Drives the posting overlay. Enabling it shows the bird and camera. ShowError or ShowSuccess
 * swaps the bird for a message, holds it three seconds, then hides the message and camera.
 */
using UnityEngine;
using System.Collections;

public class TwitterWaiting : MonoBehaviour {
	public GameObject TwitterBird;
	public GameObject ErrorMsg;
	public GameObject SuccessMsg;
	public GameObject Camera1;


	void OnEnable() {
		TwitterBird.active = true;
		Camera1.active = true;
	}
	public IEnumerator ShowError() {
		TwitterBird.active = false;
		ErrorMsg.active = true;
		yield return new WaitForSeconds(3);
		ErrorMsg.active = false;
		Camera1.active = false;
	}
	public IEnumerator ShowSuccess() {
		TwitterBird.active = false;
		SuccessMsg.active = true;
		yield return new WaitForSeconds(3);
		SuccessMsg.active = false;
		Camera1.active = false;
		
	}

}
