/*
 * After each update, places the camera at the target's z plus a fixed offset, ignoring the
 * target's x and y.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
	public Transform m_target;
	
	public Vector3 m_localPos = new Vector3(0, 10.0787f, -10.86f);
	
	// Update is called once per frame
	void LateUpdate ()
	{
		m_target = G.V.CameraManager.m_target;
		
		transform.position = new Vector3(0, 0, m_target.position.z) + m_localPos;
	}
}
