/*
 * Sets InputGame's right flag while any touch is inside the right button rect, which is built from
 * GUIArea_LR's Bounds_R with the same half-screen shift as the left button.
 */
using UnityEngine;

public class InputDigitalRight : MonoBehaviour {
	
	private Rect rect;
	private bool pushed;
    public GUIArea_LR area_lr;

    public GameObject m_leftButton;

    void Start () {
		pushed = false;
	}
	
	void Update () {
        bool contain = false;
        if( rect.width == 0.0f ) {
            Bounds bounds = area_lr.Bounds_R;
            Rect boundsRect = new Rect(bounds.center.x - bounds.extents.x, bounds.center.y - bounds.extents.y, bounds.size.x, bounds.size.y);
            rect = new Rect(boundsRect.x + Screen.width / 2, boundsRect.y + Screen.height / 2, boundsRect.width, boundsRect.height);
		}
		
                if(G.V.InputGame) {
                        foreach(Touch tch in Input.touches)
                        {
                                if(rect.Contains(tch.position)){
                                        G.V.InputGame.m_right = true;
                                		 contain = true;
                                }
                        }
                }
		// pushed only mirrors whether a touch was on the button this frame.
		if( contain != pushed ) {
			pushed = contain;
		}

	}
	
	
	[ContextMenu("Refer Left Button")]
	void ReferLeftButton() {
		// Editor helper: mirrors the left button across x = 0 and copies its scale, so a left
		// button at x -3 puts this one at x 3.
		transform.position = new Vector3( -m_leftButton.transform.position.x, m_leftButton.transform.position.y, transform.position.z );
		transform.localScale = m_leftButton.transform.localScale;
	}
	
}
