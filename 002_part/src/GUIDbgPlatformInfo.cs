/*
 * Writes one debug line each frame per platform stage index from m_oldest_index to m_next_index.
 * Each line holds P: the platform name and optional I: and N: entries, with a leading * for the
 * current platform. An index with no set gives an empty line.
 */
using UnityEngine;

public class GUIDbgPlatformInfo : MonoBehaviour
{
	private exSpriteFont		m_esf;

	void Start ()
	{
		m_esf = GetComponent<exSpriteFont>();
	}
	void Update ()
	{
		string text = string.Empty;

		for(int i=G.V.PlatformStage.m_oldest_index;i<G.V.PlatformStage.m_next_index;i++){
			string text_obj = string.Empty;
			PlatformStageSet obj = G.V.PlatformStage.GetObj(i);
			if(obj != null){
				if(obj.platform.gameObject == G.V.PlatformStage.dbg_current_platform){
					text_obj = "*";
				}	
				text_obj +=  "P:"+obj.platform.name+",";

				if(obj.item){
					text_obj +=  "I:"+obj.item+",";
				}
				if(obj.npc){
					text_obj +=  "N:"+obj.npc+",";
				}
			}
			text += text_obj + "\n";
		}
		m_esf.text = text;
	}
}
