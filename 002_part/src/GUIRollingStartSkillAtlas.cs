/*
 * Shows one picture from one of four atlas textures on this renderer, chosen by ID. SetPicture
 * looks the ID up in m_map and picks the texture field for the entry's atlas. It swaps that
 * texture in only when it differs from the current one. It then shows one of five horizontal
 * strips through texture offset and scale.
 */
using UnityEngine;

public class GUIRollingStartSkillAtlas : MonoBehaviour 
{
	public enum ID
	{
		DASH_DISABLED = 0,
		DASH_UP,
		DASH_UPx2,
		DASH_UPx3,
		DASH_UPx4,
		DASH_UPx5,
		FREE_ENABLE,
		FREE_DISABLE,
		SLOW_ENABLE,
		SLOW_DISABLE,
		OK_NORMAL,
		OK_PUSHED,
		OK_3,
		OK_2,
		OK_1,
		HIGHJUMP_ENABLE,
		HIGHJUMP_DISABLE,
		
		NUM
	};
	
	enum ATLAS
	{
		DASHATLAS = 0,
		SKILATLAS,
		SKILATLAS_2,
		OKATLAS
	};
	
	public Texture m_DashSpeedUpAtlas;
	public Texture m_SkillAtlas;
	public Texture m_SkillAtlas_2;
	public Texture m_OKAtlas;
	
	ID m_curId = ID.NUM;
	
	class ATLASMAP
	{
		public ID id;
		public ATLAS atlas;
		public int index;
	};
	
	/// <summary>
	/// Indexed by (int)ID, so entries must stay in the same order as the ID enum. Fields left out
	/// take their defaults, so DASH_DISABLED maps to SKILATLAS strip 4 and DASH_UP maps to
	/// DASHATLAS strip 0.
	/// </summary>
	[System.NonSerialized]
	ATLASMAP[] m_map = 
	{
		new ATLASMAP(){atlas=ATLAS.SKILATLAS, index = 4},
		new ATLASMAP(){id=ID.DASH_UP},
		new ATLASMAP(){id=ID.DASH_UPx2, index=1},
		new ATLASMAP(){id=ID.DASH_UPx3, index=2},
		new ATLASMAP(){id=ID.DASH_UPx4, index=3},
		new ATLASMAP(){id=ID.DASH_UPx5, index=4},
		
		new ATLASMAP(){id=ID.FREE_ENABLE, atlas=ATLAS.SKILATLAS},
		new ATLASMAP(){id=ID.FREE_DISABLE, atlas=ATLAS.SKILATLAS, index=1},
		new ATLASMAP(){id=ID.SLOW_ENABLE, atlas=ATLAS.SKILATLAS, index=2},
		new ATLASMAP(){id=ID.SLOW_DISABLE, atlas=ATLAS.SKILATLAS, index=3},
		new ATLASMAP(){id=ID.OK_NORMAL, atlas=ATLAS.OKATLAS},
		new ATLASMAP(){id=ID.OK_PUSHED, atlas=ATLAS.OKATLAS, index=1},
		new ATLASMAP(){id=ID.OK_3, atlas=ATLAS.OKATLAS, index=2},
		new ATLASMAP(){id=ID.OK_2, atlas=ATLAS.OKATLAS, index=3},
		new ATLASMAP(){id=ID.OK_1, atlas=ATLAS.OKATLAS, index=4},
		new ATLASMAP(){id=ID.HIGHJUMP_ENABLE, atlas=ATLAS.SKILATLAS_2},
		new ATLASMAP(){id=ID.HIGHJUMP_DISABLE, atlas=ATLAS.SKILATLAS_2, index=1},
	};
	
	public void SetPicture(ID id)
	{
		// Returns early when id equals m_curId.
		if(m_curId == id) return;
		
		ATLASMAP map = m_map[(int)id];
		
		Texture atlas = null;
		switch(map.atlas)
		{
		case ATLAS.DASHATLAS:
			atlas = m_DashSpeedUpAtlas;
			break;
		case ATLAS.OKATLAS:
			atlas = m_OKAtlas;
			break;
		case ATLAS.SKILATLAS:
			atlas = m_SkillAtlas;
			break;
		case ATLAS.SKILATLAS_2:
			atlas = m_SkillAtlas_2;
			break;
		}
		
		Texture orgTexture = renderer.material.GetTexture("_MainTex");
		if(orgTexture != atlas)
		{
			renderer.material.SetTexture("_MainTex", atlas);
		}
		
		// Each atlas is split into five strips of height 0.2, so index 3 gives a vertical offset
		// of 0.6.
		Vector2 pos = new Vector2(0.0f, map.index/5.0f);
		Vector2 scale = new Vector2(1.0f, 0.2f);
		renderer.material.SetTextureOffset("_MainTex", pos);
		renderer.material.SetTextureScale("_MainTex", scale);
	}
}
