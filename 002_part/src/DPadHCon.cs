/*
 * When no root object named _3D exists, moves this object along z by the near clip distance of an
 * ancestor camera minus one.
 */
using UnityEngine;

public class DPadHCon : MonoBehaviour 
{
	void Awake()
	{
		if(GameObject.Find("/_3D") == null)
		{
			Camera cam = ca.FindAscendantComponent(gameObject, "Camera") as Camera;
			if(cam == null)
				Debug.LogError("Cannot find camera");
			
			
			transform.position = new Vector3(transform.position.x, 
											 transform.position.y, 
											 transform.position.z + cam.near - 1.0f);
		}
	}
}
