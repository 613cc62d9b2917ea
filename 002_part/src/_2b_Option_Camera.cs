/*
 * Keeps the input method in step with a two-button radio group. Start focuses Button1 when the
 * input is analog or digital, and Button2 otherwise. Update writes the method only when the
 * focused button changes: Digital for Button1 and Digital_2 for any other focus.
 */
using UnityEngine;

public class _2b_Option_Camera : MonoBehaviour {

	private GUIButton m_camera01;
	private GUIButton m_camera02;
	private GUIRadioButtonParent m_raidoBtnParent;
	private GUIParent m_guiParent;
	private GUIButton m_savedFocus;


	void Start() {
		m_guiParent           = GetComponent<GUIParent>();
		m_camera01            = m_guiParent.GetButton( "Button1" );
		m_camera02            = m_guiParent.GetButton( "Button2" );
		m_raidoBtnParent      = GetComponent<GUIRadioButtonParent>();

		if (G.V.InputGame.isAnalogOrDigital) {
			m_raidoBtnParent.Focus(m_camera01);
			m_savedFocus      = m_camera01;
		} else {
			m_raidoBtnParent.Focus(m_camera02);
			m_savedFocus      = m_camera02;
		}
	}

	void Update () {
		if (m_savedFocus != m_raidoBtnParent.GetFocusedBtn()) {
			m_savedFocus = m_raidoBtnParent.GetFocusedBtn();

			if (m_raidoBtnParent.GetFocusedBtn() == m_camera01) {
				G.V.InputGame.m_inputMethod = inputMethods.Digital;
			} else { 
				G.V.InputGame.m_inputMethod = inputMethods.Digital_2;
			}
		}

	}
}
