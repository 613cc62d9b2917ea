/*
 * Maps mouse and keyboard to InputGame flags: press events set jump and slide, held buttons set
 * slide-hold, and the sign of the Horizontal and Vertical axes sets left, right, down and up.
 */
using UnityEngine;

public class InputPC : MonoBehaviour {

	// Update is called once per frame
    void Update() {
        // Flags are only ever set true here; they are cleared when InputGame's getters consume
        // them.
        if( Input.GetMouseButtonDown( 0 ) || Input.GetKeyDown( KeyCode.W ) || Input.GetKeyDown(KeyCode.UpArrow) ) {
            G.V.InputGame.m_jumped = true;
        }

        if ( Input.GetMouseButtonDown( 1 ) || Input.GetKeyDown(KeyCode.S)  || Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown( KeyCode.Space ) ) {
            G.V.InputGame.m_slide = true;
        }

        if ( Input.GetMouseButton( 1 ) || Input.GetKey(KeyCode.S)  || Input.GetKey(KeyCode.DownArrow) || Input.GetKey( KeyCode.Space ) ) {
            G.V.InputGame.m_slideHold = true;
        }

        float hori = Input.GetAxis("Horizontal");
        if( hori < 0.0f) {
            G.V.InputGame.m_left = true;
        }
        if( hori > 0.0f) {
            G.V.InputGame.m_right = true;
        }

        float vert= Input.GetAxis("Vertical");
        if( vert < 0.0f) {
            G.V.InputGame.m_down = true;
        }
        if( vert > 0.0f) {
            G.V.InputGame.m_up= true;
        }
    }
}
