/*
 * While enabled, shows the option GUI with all cameras off and moves the button cursor to the
 * GUIExtra layer. When Back is pushed it restores the cursor layer and game cameras, reactivates
 * the parent, and deactivates the options and itself.
 */
using UnityEngine;

public class _2b_Option : MonoBehaviour {
	
	public GameObject m_optionGUI;
	
	private GUIParent  m_parentOptionGUI;
	private GUIButton  m_back;
	private int m_savedCursoeLayer;

	void OnEnable(){
		m_savedCursoeLayer =  G.V.GUIButtonManager.buttonCursor.gameObject.layer;
		G.V.GUIButtonManager.buttonCursor.gameObject.layer = LayerMask.NameToLayer("GUIExtra");
		m_optionGUI.ActivateAll();
		G.V.CameraManager.SetCamera( CameraMode.ALL_OFF);
		m_parentOptionGUI = m_optionGUI.GetComponent<GUIParent>();
		m_back = m_parentOptionGUI.GetButton( "Back" );
		
	}
	
	void Update(){

		if (m_back.IsPushed()) {
			G.V.GUIButtonManager.buttonCursor.gameObject.layer = m_savedCursoeLayer;
			G.V.CameraManager.SetCamera( CameraMode.GAME_AND_GUI_CAMERA);
			transform.parent.gameObject.active = true;
			m_optionGUI.DeactivateAll();

			gameObject.DeactivateAll();

		}
		
	}
}
