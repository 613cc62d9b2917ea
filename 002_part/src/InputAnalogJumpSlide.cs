/*
 * Turns vertical swipes on the right half of the screen into jump and slide flags on the shared
 * InputGame. It also reports whether any touch is inside that half as slide-hold.
 */
using UnityEngine;

public class InputAnalogJumpSlide : MonoBehaviour {

    public Rect rect;
	public int jumpLen  = 6;
	public int slideLen = 6;

    void Start() {
        rect = new Rect( Screen.width / 2.0f, 0.0f, Screen.width / 2.0f, Screen.height );
		jumpLen  = (int)ca.Hight( jumpLen );
		slideLen = (int)ca.Hight( slideLen );
    }

    void Update() {

        if( rect.width == 0.0f ) {
            Debug.LogError( "rect.width==0.0f" );
        }
		
        bool contain = false;
        foreach( Touch tch in Input.touches ) {
			bool bContain = rect.Contains(tch.position);
			if( bContain ) {
	            // deltaPosition is the movement since the last frame, so only a fast upward swipe
	            // of more than jumpLen counts.
	            if( tch.deltaPosition.y > jumpLen ) {
	                G.V.InputGame.m_jumped = true;
	            }
				
				if( tch.deltaPosition.y < -slideLen ) {
	                G.V.InputGame.m_slide = true;
	            }
			}
			
            if( !contain ){ contain = bContain; }
        }
        G.V.InputGame.m_slideHold = contain;
    }
}
