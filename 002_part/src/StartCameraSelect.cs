/*
 * Cycles the forced camera mode on each touch and writes it to
 * m_cheatDefines.m_forceCameraSetting. NONE means the course's own setting is used.
 */
using UnityEngine;

public class StartCameraSelect : MonoBehaviour {
	
	
	CameraMode[] m_selection =  new CameraMode[]{
		CameraMode.NONE ,
		CameraMode.CHANGE_FOLLOW_Z_CAMERA ,
		CameraMode.CHANGE_FOLLOW_XYZ_CAMERA
	};
	
	public Camera m_camera;
	exSpriteFont m_esf;
	
	int m_cur;
	
	void Start(){
		m_esf = GetComponent<exSpriteFont>();
		
		
		m_cur = 0;
		
		// A stored mode that is not in the list falls back to index 0.
		for(int i=0;i<m_selection.Length;++i){
			
			if(G.V.PlayerCmn.m_cheatDefines.m_forceCameraSetting == m_selection[i]){
				m_cur = i;
				break;
			}
			
		}
		
		
		SetText();
	}
	

	void Update () {
		
		if(ca.IsTouch(renderer, true)){
			++ m_cur; m_cur %= m_selection.Length;
			SetText();
		}
			
	}
	
	void SetText(){
		// The cases must follow the order of m_selection. An index with no case leaves the label
		// unchanged but still stores the mode.
		switch(m_cur){
		case 0:
		
			m_esf.text = "CAMERA : USE COURSE SETTING";
			
			break;
		case 1:
		
			m_esf.text = "CAMERA : FORCE FOLLOW Z";
			
			break;
		case 2:
		
			m_esf.text = "CAMERA : FORCE FOLLOW XYZ";
			
			break;
		}
		
		G.V.PlayerCmn.m_cheatDefines.m_forceCameraSetting = m_selection[m_cur];
	}
	
}
