/*
 * Holds a time limit set by Reset and lowers it by the frame time in each Update.
 */
using UnityEngine;

public class GUIRollingStartSkillSelectOK : MonoBehaviour 
{
	private float m_limit;
	
	public void Reset(float limit)
	{
		m_limit = limit;
	}
	
	
	void Update () 
	{
		m_limit -= Time.deltaTime;
	}
}
