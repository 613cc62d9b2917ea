/*
 * On screens narrower than 800 pixels, passes both components of the sprite's scale through
 * ca.Width. It then optionally removes this component after one second.
 */
using UnityEngine;
using System.Collections;

public class ex2DChangeScaleIfSmallScreen : MonoBehaviour {
	
	public bool destorySelfAfter1sec = true;
	
	IEnumerator Start () 
	{
		
		if(Screen.width < 800.0f)
		{
			exSpriteBase esb = GetComponent<exSpriteBase>();
			esb.scale = new Vector2(ca.Width(esb.scale.x), 
			                        ca.Width(esb.scale.y));
		}
		
		
		if(destorySelfAfter1sec)
		{
			yield return new WaitForSeconds(1.0f);
			Destroy(this);
		}
	}
}
