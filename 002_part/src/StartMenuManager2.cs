/*
 * Runs the stage-select step. On enable it turns off the main camera and frames the select camera
 * on a reference object. GotoNext fades in, waits m_WaitForFade, then restores the main camera and
 * switches to m_Next.
 */
using UnityEngine;
using System.Collections;

public class StartMenuManager2 : MonoBehaviour {
	public GameObject	m_Next;

	public GameObject	m_CameraMain;
	public GameObject	m_SelectCameraObj;
	public GameObject	m_RefenceBoundObj;

	private Camera		m_Camera;
	private FadeInOut	m_fade;
	public float m_WaitForFade = 1.5f;

	void OnEnable (){
		m_CameraMain.active = false;
		m_Camera = m_SelectCameraObj.GetComponent<Camera>();

		m_fade = ca.Find(gameObject,"FadeIn").GetComponent<FadeInOut>();
		m_fade.gameObject.active = false;

		m_Camera.transform.position = new Vector3(
			m_RefenceBoundObj.transform.position.x,
			m_RefenceBoundObj.transform.position.y,
			-10 );

		// Orthographic size is half the view height, so the reference object's Y scale fills the
		// view vertically: a scale of 10 gives a size of 5.
		m_Camera.orthographicSize = m_RefenceBoundObj.transform.localScale.y / 2.0f;
	}

	void GotoNext(){
		StartCoroutine( "GoNextFlow" );
	}

	IEnumerator GoNextFlow(){
		m_fade.gameObject.active = true;
		m_fade.FadeIn();
		yield return new WaitForSeconds( m_WaitForFade );
		m_CameraMain.active = true;
		m_Next.SetActiveRecursively( true );
		gameObject.SetActiveRecursively(false);
	}
}
