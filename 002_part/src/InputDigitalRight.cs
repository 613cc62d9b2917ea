using UnityEngine;

/// <summary>
/// Right lane button: any touch inside, in any phase, sets right for the frame.
/// </summary>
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
            Bounds b4v = area_lr.Bounds_R;
            Rect v1 = new Rect(b4v.center.x - b4v.extents.x, b4v.center.y - b4v.extents.y, b4v.size.x, b4v.size.y);
            rect = new Rect(v1.x + Screen.width / 2, v1.y + Screen.height / 2, v1.width, v1.height);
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
		if( contain != pushed ) {
			pushed = contain;
		}

	}
	
	
	[ContextMenu("Refer Left Button")]
	void ReferLeftButton() {
		transform.position = new Vector3( -m_leftButton.transform.position.x, m_leftButton.transform.position.y, transform.position.z );
		transform.localScale = m_leftButton.transform.localScale;
	}
	
}
