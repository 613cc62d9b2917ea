/*
 * Hides the statics object on the NoDisplay layer until StartMove runs. StartMove calls
 * ca.RollingStartMove_coroutine with y set to m_startY and the TopCenter anchor.
 */
using UnityEngine;
using System.Collections;

public class GUIStaticsRollingStartMove : MonoBehaviour
{
	public GameObject m_staticsObj;
	
	public float m_startY;
	
	public float m_time = 1.0f;
	
	
	// Use this for initialization
	void Awake()
	{
		Reset();
	}
	
	
	public void Reset()
	{
		ca.changeLayer(m_staticsObj, LayerMask.NameToLayer("NoDisplay"));
	}
	
	[ContextMenu("StartMove")]
	public void StartMove()
	{
		StartCoroutine(StartMove_coroutine());
	}
	
	IEnumerator StartMove_coroutine()
	{
		yield return 
			StartCoroutine(ca.RollingStartMove_coroutine(m_staticsObj, 
		                                                  new Vector3(m_staticsObj.transform.position.x, m_startY, m_staticsObj.transform.position.z), 
		                                                  m_time, 
		                                                  MultiScreen.Anchor.TopCenter));
		
		// Unpausing the timer here means the countdown begins only after the move coroutine has
		// finished.
		G.V.GUITimer.SetPause(false);
	}
}
