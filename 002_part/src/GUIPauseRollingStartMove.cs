/*
 * Keeps the pause object on the NoDisplay layer and its button invalid until StartMove runs.
 * StartMove passes a start point at m_startX (keeping the object's height and depth), m_time and
 * the RightCenter anchor to ca.RollingStartMove_coroutine. The button becomes valid only after
 * that coroutine finishes.
 */
using UnityEngine;
using System.Collections;

public class GUIPauseRollingStartMove : MonoBehaviour
{
	public GameObject		m_pauseObj;
	public GUIButton		m_button;
	public float			m_startX;
	public float			m_time = 1.0f;
	private Vector3			m_save_pauseOrgPosition;

	void Awake()
	{
		Reset();
	}
	public void Reset()
	{
		ca.changeLayer(m_pauseObj,LayerMask.NameToLayer("NoDisplay"));
		m_button.m_valid = false;
	}
	[ContextMenu("StartMove")]
	public void StartMove()
	{
		StartCoroutine(StartMove_coroutine());
	}
	IEnumerator StartMove_coroutine()
	{
		yield return StartCoroutine(ca.RollingStartMove_coroutine(
			m_pauseObj,new Vector3(m_startX,m_pauseObj.transform.position.y,m_pauseObj.transform.position.z),
			m_time,
			MultiScreen.Anchor.RightCenter
			));

		m_button.m_valid = true;
	}
}
