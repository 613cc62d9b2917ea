/*
 * After each update, follows the CameraManager target. While sliding, the camera sits
 * m_slideHightDiff below the target; otherwise it copies y and z and clamps x, so an x of 5
 * becomes 3.
 */
using UnityEngine;

public class CameraFollowXYZ : MonoBehaviour
{
	Transform m_target;
	public float		m_slideHightDiff;
	public float		m_limitX= 3;
	
	void LateUpdate()
	{
		m_target = G.V.CameraManager.m_target;
		if (G.V.CurrentBehviorType == playerBehavior.SLIDE) {
			// スライド中は相対位置ではなく、絶対位置を割り当てる
			transform.position = new Vector3 (m_target.position.x, m_target.position.y - m_slideHightDiff, m_target.position.z);
		} else {
				// -3以下にならないようにして、プレイヤーのｘにカメラのx位置をあわせる
				float x= Mathf.Clamp (m_target.position.x, -m_limitX, m_limitX);
				transform.position = new Vector3 (x, m_target.position.y, m_target.position.z);				
		}
	}
}
