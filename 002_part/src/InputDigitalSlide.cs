/*
 * Sets InputGame's slide flag when a touch begins on the slide button. It writes slide-hold as
 * whether any touch is on the button.
 */
using UnityEngine;

public class InputDigitalSlide : MonoBehaviour {
        public Rect rect;
        private Renderer rendr;

        void Start() {
            rendr = GetComponentInChildren<Renderer>();
        }

        void Update() {
            if( rect.width == 0.0f ) {
                Bounds bounds = rendr.bounds;

                Rect boundsRect = new Rect( bounds.center.x - bounds.extents.x, bounds.center.y - bounds.extents.y, bounds.size.x, bounds.size.y );
                rect = new Rect( boundsRect.x + Screen.width/ 2, boundsRect.y + Screen.height/ 2,  boundsRect.width, boundsRect.height );
            }

            bool contain = false;
            // While an unconsumed slide is pending, the loop is skipped, so contain stays false
            // and slide-hold is written false for that frame.
            if( G.V.InputGame && G.V.InputGame.m_slide == false ) {
                foreach( Touch tch in Input.touches ) {
					bool bContain = rect.Contains(tch.position);
	                if( tch.phase == TouchPhase.Began && bContain ) {
	                    G.V.InputGame.m_slide = true;
	                }
					if( !contain ){ contain = bContain; }
                }
            }
            G.V.InputGame.m_slideHold = contain;
        }
    }
