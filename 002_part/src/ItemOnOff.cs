/*
 * Flips G.V.PlayerCmn.m_cheatDefines.m_deleteITEM on each touch and labels the result as "Delete
 * ALL" or "ON".
 */
using UnityEngine;

public class ItemOnOff : MonoBehaviour {
	
	public Camera m_camera;
	exSpriteFont m_esf;
	
	void Start(){
		m_esf = GetComponent<exSpriteFont>();
		ShowText();
	}
	
	void Update () {
		
		if(ca.IsTouch(renderer, true)){
			
			G.V.PlayerCmn.m_cheatDefines.m_deleteITEM = ! G.V.PlayerCmn.m_cheatDefines.m_deleteITEM;
				
			ShowText();
		}
			
	}
	
	void ShowText(){
		if( G.V.PlayerCmn.m_cheatDefines.m_deleteITEM ){
			m_esf.text = "ITEM : Delete ALL";
		}
		else{
			m_esf.text = "ITEM : ON";
		}	
	}
	
}
