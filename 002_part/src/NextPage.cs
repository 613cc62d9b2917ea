/*
 * When ca.IsTouch reports true for this renderer, sends GoNextPage up the hierarchy, which
 * DebugStartScreen handles.
 */
using UnityEngine;

public class NextPage : MonoBehaviour {
	
	public Camera m_camera;
	
	void Update () {
		
		if(ca.IsTouch(renderer, true)){
			SendMessageUpwards("GoNextPage");
		}
			
	}
	
}
