/*
 * Links the options radio buttons to InputGame. Start focuses Button1 or Button2 from the saved
 * isAnalogOrDigital flag, and Update writes Digital or Digital_2 into m_inputMethod when the focus
 * changes.
 */
using UnityEngine;

public class _2b_Option_Input : MonoBehaviour {

    GUIButton m_digital01;
    GUIButton m_digital02;

    GUIRadioButtonParent m_raidoBtnParent;
    GUIParent        m_guiParent;

    GUIButton        m_savedFocus;

    // Use this for initialization
    void Start () {
        m_guiParent = GetComponent<GUIParent>();
        m_digital01 = m_guiParent.GetButton( "Button1" );
        m_digital02 = m_guiParent.GetButton( "Button2" );

        // 固定
        m_raidoBtnParent = GetComponent<GUIRadioButtonParent>();
        if( G.V.InputGame.isAnalogOrDigital ){
            m_raidoBtnParent.Focus( m_digital01 );
            m_savedFocus = m_digital01;
        } else {
            m_raidoBtnParent.Focus( m_digital02 );
            m_savedFocus = m_digital02;
        }
    }
     
    // Update is called once per frame
    void Update () {
        // Comparing against the last seen focus means m_inputMethod is written only on a change.
        // isAnalogOrDigital is not updated, and the new method takes effect when InputGame.Resume
        // next runs.
        if( m_savedFocus != m_raidoBtnParent.GetFocusedBtn() ){
            // 切り替わった
            m_savedFocus = m_raidoBtnParent.GetFocusedBtn();

            if( m_raidoBtnParent.GetFocusedBtn() == m_digital01 ){
                G.V.InputGame.m_inputMethod = inputMethods.Digital;
            } else {
                G.V.InputGame.m_inputMethod = inputMethods.Digital_2;
            }
        }
    }
}
