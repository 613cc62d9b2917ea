/*
 * Debug start screen. Start turns every camera off and shows the debug screen under this object.
 * When NotifyEnd is called, Flow runs a sequence spread over several frames: it keeps only the
 * selected course, activates the platforms, frees unused assets, then activates the next object
 * with the game and GUI cameras and deactivates itself.
 */
using UnityEngine;
using System.Collections;
using System;

public class _00_DebugStartScreen : MonoBehaviour {
	
	public GameObject m_nextObject;
	public GameObject m_DebugStartScreen;
	public GameObject[] m_CourseDataList;
	
	void Start () {

		G.V.CameraManager.SetCamera (CameraMode.ALL_OFF);

		m_DebugStartScreen.transform.parent = transform;
		m_DebugStartScreen.active           = true;
	}

	private void NotifyEnd(){
		StartCoroutine ("Flow");
	}

	IEnumerator  Flow () {

		// Each step waits for a frame end so that activations and Destroy calls from the previous
		// step take effect first.
		yield return new WaitForEndOfFrame ();

		DeleteUnusedCoueseDataAndActivateSelectCourse();

		yield return new WaitForEndOfFrame ();

		G.V.Platforms.SetActiveRecursively (true);
		
		yield return new WaitForEndOfFrame ();

		Resources.UnloadUnusedAssets ();
		System.GC.Collect ();

		yield return new WaitForEndOfFrame ();

		m_nextObject.active = true;
		G.V.CameraManager.SetCamera (CameraMode.GAME_AND_GUI_CAMERA);

		gameObject.SetActiveRecursively (false);

	}

	private void DeleteUnusedCoueseDataAndActivateSelectCourse () {
		
		CourseData[] existCourses = G.V.CourseDataManager.gameObject.GetComponentsInChildren<CourseData>(true);
		
		// With exactly one course under the manager, its name is stored as the selection and it is
		// activated. Otherwise, every object in m_CourseDataList whose name differs from the
		// stored selection is destroyed, and the matching one is activated.
		if (existCourses.Length == 1) {
			PlayerPrefs.SetString ("CourseDataName", existCourses [0].name);
			existCourses[0].gameObject.SetActiveRecursively(true);
		} else {
			try {
				string selectedCourseName = PlayerPrefs.GetString ("CourseDataName");
				Array.ForEach (m_CourseDataList, (o) => {
					if (o.name != selectedCourseName) {
						GameObject.Destroy(o);
						S.Log("Deleted : " + o.name);
					} else {
						if (o.active == false) {
							o.SetActiveRecursively(true);
						}
					}
				});
			} catch (SystemException) {
				// do nothing
			}
		}

		S.Log ("Number of Courses :" + existCourses.Length);
		S.Log ("CourseDataName :" + PlayerPrefs.GetString ("CourseDataName"));
	}
}
