using UnityEngine;

/// <summary>
/// Slide button: a Began touch sets slide, and hold tracks whether any touch lies inside.
/// </summary>
public class InputDigitalSlide : MonoBehaviour {
        public Rect rect;
        private Renderer rendr;

        void Start() {
            rendr = GetComponentInChildren<Renderer>();
        }

        void Update() {
            if( rect.width == 0.0f ) {
                Bounds b4v = rendr.bounds;

                Rect v1 = new Rect( b4v.center.x - b4v.extents.x, b4v.center.y - b4v.extents.y, b4v.size.x, b4v.size.y );
                rect = new Rect( v1.x + Screen.width/ 2, v1.y + Screen.height/ 2,  v1.width, v1.height );
            }

            bool contain = false;
            // While a slide is still unconsumed, touches are skipped and hold becomes false.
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
