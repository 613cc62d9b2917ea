/*
 * Turns fast vertical swipes anywhere on screen into jump and slide flags on InputGame. In a frame
 * where a jump or slide is pending, it drops any left or right flag.
 */
using UnityEngine;

public class InputDigital2JumpSlide : MonoBehaviour {

    public Rect rect;
	public int jumpLen  = 6;
	public int slideLen = 6;

    void Start() {
        rect = new Rect( 0, 0, Screen.width, Screen.height );
		jumpLen  = (int)ca.Hight( jumpLen );
		slideLen = (int)ca.Hight( slideLen );
    }

    void Update() {

        if( rect.width == 0.0f ) {
            Debug.LogError( "rect.width==0.0f" );
        }
		
        bool contain = false;
        foreach( Touch tch in Input.touches ) {
			if( rect.Contains(tch.position) ) {
	            if( tch.deltaPosition.y > jumpLen ) {
	                G.V.InputGame.m_jumped = true;
	            }
				if( tch.deltaPosition.y < -slideLen ) {
	                G.V.InputGame.m_slide = true;
	            }
			}
        }
        G.V.InputGame.m_slideHold = contain;
        
		
		// These flags are shared, so this also sees jumps or slides set earlier by other input
		// components, not just this frame's swipes.
		if( G.V.InputGame.m_jumped || G.V.InputGame.m_slide ){
        	G.V.InputGame.m_left  =false;
        	G.V.InputGame.m_right =false;
		}
    }
}
