/*
 * Runs first-time play setup as a coroutine. It activates the first course child and the platforms
 * if they are off, and picks the camera. It hides the start curtain behind an immediate fade, then
 * turns shadow casting and receiving off on every traversed renderer. Finally it fades out,
 * activates the next object and deactivates itself.
 */
using UnityEngine;
using System.Collections;

public class _0_Initialize : MonoBehaviour {
	
	public GameObject m_nextObject;
	public GameObject m_guiGameInfo;
	public GameObject m_startCurtain;
	FadeEffect m_fadeEffect;
	
	void Start () {
		if (m_startCurtain) {
			m_startCurtain.active = true;
		}
		// Restores normal speed, because the death and pause handling in this game lower
		// Time.timeScale to 0 or near 0.
		Time.timeScale = 1f;
		StartCoroutine(Flow());
	}

	IEnumerator Flow () {

		if (G.V.CourseDataManager.transform.GetChild (0).gameObject.active == false) {
			G.V.CourseDataManager.transform.GetChild (0).gameObject.SetActiveRecursively(true);
			yield return new WaitForEndOfFrame ();
		}

		if (G.V.Platforms.active == false) {
			G.V.Platforms.gameObject.SetActiveRecursively(true);
			yield return new WaitForEndOfFrame ();
		}

		// activate camera
		if (G.V.PlayerCmn.m_cheatDefines.m_forceCameraSetting == CameraMode.NONE) {
			if (G.V.CourseDataManager.m_CourseData.m_isFollowXYZ) {
				G.V.CameraManager.SetCamera (CameraMode.CHANGE_FOLLOW_XYZ_CAMERA);
			} else {
				G.V.CameraManager.SetCamera (CameraMode.CHANGE_FOLLOW_Z_CAMERA);
			}
		} else {
			G.V.CameraManager.SetCamera (G.V.PlayerCmn.m_cheatDefines.m_forceCameraSetting);
		}
		// get Fade effect
		m_fadeEffect = G.V.GUI.GetLabel("FadeEffect").GetComponent<FadeEffect>();
		if (m_fadeEffect == null) {
			Debug.LogError("m_fadeEffect==null");
		}
		
		yield return new WaitForEndOfFrame ();
		// delete unnecessary initial view
		GameObject test = GameObject.Find("__Test");
		if (test) {
			GameObject.Destroy(test);
		}

		if (m_fadeEffect != null) {
			m_fadeEffect.FadeInImmediately ();
		}
		if (m_startCurtain) {
			m_startCurtain.active = false;
		}
		yield return new WaitForEndOfFrame ();
		G.V.CameraManager.SetCamera (CameraMode.GAME_AND_GUI_CAMERA);
		yield return new WaitForEndOfFrame ();


		int sum = 0; int chsum =0;
		// sum counts every visited transform, while chsum counts only those whose shadow casting
		// was switched off. Disabling shadow receiving is not counted.
		System.Action<Transform> act = delegate (Transform t) {
			sum ++;
			if (t.renderer != null) {
				if (t.renderer.castShadows == true) {
					t.renderer.castShadows  = false;
					chsum++;
				}
				if (t.renderer.receiveShadows == true) {
					t.renderer.receiveShadows = false;
				}
			}
		};
		ca.TraverseGameObject (null, act);

		S.Log ("total of Changes for cast/recieve Shadow " + chsum  + " of " + sum);

		yield return new WaitForEndOfFrame ();

		// FadeOut
		if (m_fadeEffect != null) {
			m_fadeEffect.StartFadeOut ();
		}
		
		yield return new WaitForEndOfFrame ();

		// Waits for the fade-out to finish; with no fade effect the loop ends at once.
		while (m_fadeEffect != null && m_fadeEffect.FadeOutIsWorking()) {
			yield return new WaitForEndOfFrame ();
		}

		m_fadeEffect.gameObject.SetActiveRecursively (false);
		
		m_nextObject.active = true;

		gameObject.SetActiveRecursively (false);

	}
}
