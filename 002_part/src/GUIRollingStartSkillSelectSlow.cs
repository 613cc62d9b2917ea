/*
 * Each frame, shows the slow skill as enabled or disabled on a child GUIRollingStartSkillAtlas.
 * Zero counts as disabled and any other value as enabled.
 */
using UnityEngine;

public class GUIRollingStartSkillSelectSlow : MonoBehaviour 
{
	private GUIRollingStartSkillAtlas m_atlas;
	
	void Update () 
	{
		if(m_atlas == null)
			m_atlas = GetComponentInChildren<GUIRollingStartSkillAtlas>();
		
		if(G.V.PlayerSkillManager.skillSlow == 0)
		{
			m_atlas.SetPicture(GUIRollingStartSkillAtlas.ID.SLOW_DISABLE);
		}
		else
		{
			m_atlas.SetPicture(GUIRollingStartSkillAtlas.ID.SLOW_ENABLE);
		}
	}
}
