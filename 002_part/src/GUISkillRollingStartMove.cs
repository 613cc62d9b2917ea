/*
 * Keeps the skill button hidden on the NoDisplay layer and unclickable until StartMove runs.
 * StartMove calls ca.RollingStartMove_coroutine with the current x and z, y set to m_startY and
 * the BotCenter anchor.
 */
using UnityEngine;
using System.Collections;

public class GUISkillRollingStartMove : MonoBehaviour
{
	public GameObject m_skillBtnObj;
	
	public GUIButton m_button;
	
	public float m_startY;
	public float m_time = 1.0f;
	
	
	Vector3 m_save_pauseOrgPosition;
	

	// Use this for initialization
	void Awake()
	{
		Reset();
	}
	
	
	public void Reset()
	{
		ca.changeLayer(m_skillBtnObj, LayerMask.NameToLayer("NoDisplay"));
		m_button.m_valid = false;
	}
	
	[ContextMenu("StartMove")]
	public void StartMove()
	{
		StartCoroutine(StartMove_coroutine());
	}
	
	IEnumerator StartMove_coroutine()
	{
		yield return StartCoroutine(ca.RollingStartMove_coroutine(m_skillBtnObj, 
		                                                  new Vector3(m_skillBtnObj.transform.position.x, m_startY, m_skillBtnObj.transform.position.z), 
		                                                  m_time, 
		                                                  MultiScreen.Anchor.BotCenter));
		
		
		// This is set after the yield, so the button refuses clicks while it is still moving.
		m_button.m_valid = true;
	}
}
