/*
 * When ca.IsTouch reports true for this renderer, sends GoBackPage up the hierarchy, which
 * DebugStartScreen handles.
 */
using UnityEngine;

public class BackPage : MonoBehaviour {
	
	void Update () {
		
		if(ca.IsTouch(renderer, true)){
			SendMessageUpwards("GoBackPage");
		}
			
	}
			
}
