/*
 * Each frame, shows the high-jump skill as enabled or disabled on a child
 * GUIRollingStartSkillAtlas. Zero counts as disabled and any other value as enabled.
 */
using UnityEngine;

public class GUIRollingStartSkillSelectHiJump : MonoBehaviour 
{
	private GUIRollingStartSkillAtlas m_atlas;
	
	void Update ()
	{
		if(m_atlas == null)
			m_atlas = GetComponentInChildren<GUIRollingStartSkillAtlas>();
		
		if(G.V.PlayerSkillManager.skillHiJump == 0)
		{
			m_atlas.SetPicture(GUIRollingStartSkillAtlas.ID.HIGHJUMP_DISABLE);
		}
		else
		{
			m_atlas.SetPicture(GUIRollingStartSkillAtlas.ID.HIGHJUMP_ENABLE);
		}
	}
}
