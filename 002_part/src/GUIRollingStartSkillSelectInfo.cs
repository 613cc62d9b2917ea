/*
 * Rebuilds a TextMesh each frame to list the active skills from G.V.PlayerSkillManager, and leaves
 * it empty when none apply.
 */
using UnityEngine;

public class GUIRollingStartSkillSelectInfo : MonoBehaviour 
{
	TextMesh m_tm;
	
	void OnEnable()
	{
		m_tm = GetComponent<TextMesh>();
	}
	
	void Update () 
	{
		string info = string.Empty;
		
		if(G.V.PlayerSkillManager.skillDashSpeedUp != 0)
		{
			// A level of 3 yields "Dash Speed Up x 3Times".
			info += "Dash Speed Up x " 
				  + G.V.PlayerSkillManager.skillDashSpeedUp
				  + "Times \n";
		}
		
		if(G.V.PlayerSkillManager.skillFreeTurn != 0)
		{
			info += "Free Turn Enabled \n";
		}
		
		// Slow is listed only when it is the skill in play and its level is non-zero.
		if((G.V.PlayerSkillManager.skillInPlay == PlayerSkill.SLOW) &&
			(G.V.PlayerSkillManager.skillSlow != 0))
		{
			info += "Slow Skill Enabled \n";
		}
		
		m_tm.text = info;
	}
}
