/*
 * Each frame, shows the dash speed-up level from G.V.PlayerSkillManager as one of six pictures on
 * a child GUIRollingStartSkillAtlas.
 */
using UnityEngine;

public class GUIRollingStartSkillSelectDash : MonoBehaviour 
{
	private GUIRollingStartSkillAtlas m_atlas;
	
	void Update () 
	{
		// The atlas is found on the first Update. Levels outside 0 to 5 match no case and leave
		// the current picture as it is.
		if(m_atlas == null)
			m_atlas = GetComponentInChildren<GUIRollingStartSkillAtlas>();
	
		switch(G.V.PlayerSkillManager.skillDashSpeedUp)
		{
		case 0:
			m_atlas.SetPicture(GUIRollingStartSkillAtlas.ID.DASH_DISABLED);
			break;
		case 1:
			m_atlas.SetPicture(GUIRollingStartSkillAtlas.ID.DASH_UP);
			break;
		case 2:
			m_atlas.SetPicture(GUIRollingStartSkillAtlas.ID.DASH_UPx2);
			break;
		case 3:
			m_atlas.SetPicture(GUIRollingStartSkillAtlas.ID.DASH_UPx3);
			break;
		case 4:
			m_atlas.SetPicture(GUIRollingStartSkillAtlas.ID.DASH_UPx4);
			break;
		case 5:
			m_atlas.SetPicture(GUIRollingStartSkillAtlas.ID.DASH_UPx5);
			break;
		}
	}
}
