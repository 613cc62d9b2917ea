/*
 * Flips G.V.PlayerCmn.m_inputDefines.m_IsAutoRun whenever ca.IsTouch reports true for this
 * renderer, and shows the new value on the sprite-font label.
 */
using UnityEngine;

public class AutoRunTextChange : MonoBehaviour {
	
	public Camera m_camera;
	exSpriteFont m_esf;
	
	void Start(){
		m_esf = GetComponent<exSpriteFont>();
		SetText();
	}
	
	string m_nameText = "AUTO RUN :";
	
	void Update () {
		
		if(ca.IsTouch(renderer, true)){
			G.V.PlayerCmn.m_inputDefines.m_IsAutoRun = ! G.V.PlayerCmn.m_inputDefines.m_IsAutoRun;
			SetText();
		}
			
	}
	
	void SetText(){
		// The label reads e.g. "AUTO RUN :TRUE", with no space after the colon.
		string regStr = (G.V.PlayerCmn.m_inputDefines.m_IsAutoRun)?("TRUE"):("FALSE");
		m_esf.text = m_nameText + regStr;
	}
	
}
