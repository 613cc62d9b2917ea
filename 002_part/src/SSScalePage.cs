/*
 * Scales this page so the 800x480 design fits the screen while keeping its aspect ratio.
 */
using UnityEngine;

public class SSScalePage : MonoBehaviour {
	
	void Start(){
		Vector2 designSize = new Vector2(800.0f,480.0f);
		
		float x,y;
		
		// If the screen is taller than 0.6 of its width, the page fits the width. With 1024x768,
		// 0.75 > 0.6 gives x=1024 and y=614.4, so both scales are 1.28.
		if(
			BugFix.V.ScreenHight/BugFix.V.ScreenWidth
			>
			designSize.y/designSize.x
		){
			x=BugFix.V.ScreenWidth;
			y=designSize.y*BugFix.V.ScreenWidth/designSize.x;
		}
		else{
			y=BugFix.V.ScreenHight;
			x=designSize.x*BugFix.V.ScreenHight/designSize.y;
		}
		
		x/=designSize.x;
		y/=designSize.y;
		
		transform.localScale = new Vector3(x,y,1.0f);
	}
}
