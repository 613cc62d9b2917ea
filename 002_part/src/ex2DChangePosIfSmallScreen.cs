/*
 * On screens narrower than 800 pixels, passes exScreenPosition's x through ca.Width and its y
 * through ca.Hight. It then optionally removes this component after one second.
 */
using UnityEngine;
using System.Collections;

public class ex2DChangePosIfSmallScreen : MonoBehaviour {

	public bool destorySelfAfter1sec = true;
	
	IEnumerator Start () {
		
		if(Screen.width < 800.0f)
		{
			exScreenPosition esp = GetComponent<exScreenPosition>();
			esp.x = ca.Width(esp.x);
			esp.y = ca.Hight(esp.y);
		}
		
		
		if(destorySelfAfter1sec)
		{
			yield return new WaitForSeconds(1.0f);
			Destroy(this);
		}
	}
}
