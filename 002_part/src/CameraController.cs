/*
 * Switches a camera rig on or off. The first child Camera, inactive ones included, is found once
 * and cached; with m_IsHoldParent set, deactivating turns off only the camera's object.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
	Camera	__camera;
	public Camera	m_camera
	{
		get
		{
			if(__camera) return __camera;
			Camera[] camList=GetComponentsInChildren<Camera>(true);
			if(camList.Length>0) __camera=camList[0];
			return __camera; 
		}
	}
	
	public bool		m_IsHoldParent;
	
	public void Activate()
	{
		gameObject.active= true;
		m_camera.gameObject.active = true;
	}
	public void Deactivate()
	{
		if( !m_IsHoldParent)
			gameObject.active= false;
		m_camera.gameObject.active = false;
	}
}
