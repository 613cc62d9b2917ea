/*
 * Flips G.V.PlayerCmn.m_cheatDefines.m_deleteNPC on each touch and labels the result as "Delete
 * ALL" or "ON".
 */
using UnityEngine;

public class NpcOnOff : MonoBehaviour {
	
	public Camera m_camera;
	exSpriteFont m_esf;
	
	void Start(){
		m_esf = GetComponent<exSpriteFont>();
		ShowText();
	}
	
	void Update () {
		
		if(ca.IsTouch(renderer, true)){
			
			G.V.PlayerCmn.m_cheatDefines.m_deleteNPC = ! G.V.PlayerCmn.m_cheatDefines.m_deleteNPC;
				
			ShowText();
		}
			
	}
	
	void ShowText(){
		if( G.V.PlayerCmn.m_cheatDefines.m_deleteNPC ){
			m_esf.text = "NPC : Delete ALL";
		}
		else{
			m_esf.text = "NPC : ON";
		}	
	}
	
}
