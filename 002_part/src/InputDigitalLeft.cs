/*
 * Sets InputGame's left flag while any touch is on the left button, which is sized from
 * GUIArea_LR's Bounds_L. When auto-run is off, it also splits the strip above the button into a
 * slide band and a jump band that set down and up.
 */
using UnityEngine;


public class InputDigitalLeft : MonoBehaviour {

    private Rect rect;
    public GUIArea_LR area_lr;

    private bool pushed;

    void Start() {
        pushed = false;
    }

    void Update() {
        bool contain = false;
        // The rect is built lazily, and it is rebuilt every frame while its width is still zero.
        if (rect.width == 0.0f) {
            Bounds bounds = area_lr.Bounds_L;
            Rect boundsRect = new Rect(bounds.center.x - bounds.extents.x, bounds.center.y - bounds.extents.y, bounds.size.x, bounds.size.y);
            rect = new Rect(boundsRect.x + Screen.width / 2, boundsRect.y + Screen.height / 2, boundsRect.width, boundsRect.height);
        }

        if (G.V.InputGame) {
            foreach (Touch tch in Input.touches) {
                if (rect.Contains(tch.position)) {
                    G.V.InputGame.m_left = true;
                    contain = true;
                }
            }
        }
        if (contain != pushed) {
            pushed = contain;
        }
		
		
		if( !G.V.PlayerCmn.m_inputDefines.m_IsAutoRun ) {
	        float rectRight = rect.x + rect.width;
	        float rectTop = rect.y + rect.height;
	        // Example: a button top at 100 on a 640-high screen gives jumpHeight 270, a slide band
	        // at y 100..370 and a jump band at y 370..640.
	        float jumpHeight = (Screen.height - rectTop) / 2.0f;
	        float slideBottom = jumpHeight + rectTop;
	
	        Rect jumpRect = new Rect(0, slideBottom, rectRight, jumpHeight);
	        Rect slideRect = new Rect(0, rectTop, rectRight, jumpHeight);
	
	        if (G.V.InputGame) {
	            foreach (Touch tch in Input.touches) {
	                if (jumpRect.Contains(tch.position)) {
	                    G.V.InputGame.m_up = true;
	                }
	
	                if (slideRect.Contains(tch.position)) {
	                    G.V.InputGame.m_down = true;
	                }
	
	            }
	        }
		}
    }
}
