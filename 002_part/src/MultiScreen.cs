/*
 * Maps positions authored for an 800x480 reference screen onto the actual screen, in coordinates
 * centred on the screen middle. The ratios are computed once, on the first Adjust call, from the
 * size BugFix.V cached, so BugFix must have woken first and later size changes are not picked up.
 * Corner and edge anchors keep an element's distance from its anchor scaled by the uniform ratio.
 * Center stretches both axes independently. The scale out parameter always returns the uniform
 * ratio.
 */
using UnityEngine;

public class MultiScreen {
	public enum Anchor{
		TopLeft,
		TopRight,
		BotLeft,
		BotRight,
		TopCenter,
		BotCenter,
		Center,
		RightCenter,
		LeftCenter
	}

	/// <summary>
	/// NaN marks these as not yet computed.
	/// </summary>
	static float ratio_w = float.NaN;
	static float ratio_h = float.NaN;
	static float ratio = float.NaN;

	public static Vector3 Adjust(Vector3 org, Anchor anc, out float scale){
		if(float.IsNaN(ratio_w)){
			ratio_w = BugFix.V.ScreenWidth / 800f;
			ratio_h = BugFix.V.ScreenHight / 480f;
			// The smaller ratio keeps elements from overflowing on either axis; an 800x960 screen
			// gives ratio_w 1, ratio_h 2, ratio 1.
			ratio = Mathf.Min( ratio_w , ratio_h );
		}
		scale = ratio;

		switch(anc){
			case Anchor.TopLeft:  		return Adjust_TopLeft(org);
			case Anchor.TopRight: 		return Adjust_TopRight(org);
			case Anchor.BotLeft:  		return Adjust_BotLeft(org);
			case Anchor.BotRight: 		return Adjust_BotRight(org);
			case Anchor.TopCenter:		return Adjust_TopCenter(org);
			case Anchor.BotCenter:		return Adjust_BotCenter(org);
			case Anchor.Center:			return Adjust_Center(org);
			case Anchor.RightCenter:	return Adjust_RightCenter(org);
			case Anchor.LeftCenter:		return Adjust_LeftCenter(org);
		}

		// Reached only for a value outside the enum; the caller gets the origin.
		Debug.LogError("UnExpected!");
		return Vector3.zero;
	}

	/// <summary>
	/// Keeps y unchanged and scales the gap from the right edge by ratio_w, not the uniform ratio.
	/// </summary>
	static Vector3 Adjust_RightCenter(Vector3 org){
		float deltaX_ref = ca.RefScreen_TopRight().x - org.x;
		float deltaX = BugFix.V.ScreenWidth / 2f - deltaX_ref * ratio_w;
		return new Vector3(deltaX, org.y, org.z);
	}

	static Vector3 Adjust_LeftCenter(Vector3 org){
		float deltaX_ref = org.x - ca.RefScreen_TopLeft().x;
		float deltaX = - BugFix.V.ScreenWidth / 2f + deltaX_ref * ratio_w;
		return new Vector3(deltaX, org.y, org.z);
	}

	static Vector3 Adjust_BotRight(Vector3 org){
		// Absolute values assume the point lies inside the reference screen, left of and above
		// that corner.
		float deltaX_ref = Mathf.Abs(ca.RefScreen_BotRight().x - org.x);
		float deltaY_ref = Mathf.Abs(ca.RefScreen_BotRight().y - org.y);
		float deltaX = BugFix.V.ScreenWidth / 2f - deltaX_ref * ratio;
		float deltaY = - BugFix.V.ScreenHight / 2f + deltaY_ref * ratio;
		return new Vector3(deltaX, deltaY, org.z);
	}
	static Vector3 Adjust_Center(Vector3 org){
		float x = org.x * ratio_w;
		float y = org.y * ratio_h;
		return new Vector3(x, y, org.z);
	}
	/// <summary>
	/// -240 is the reference bottom edge; on 800x960, y = -200 gives 40 * 2 - 480 = -400.
	/// </summary>
	static Vector3 Adjust_BotCenter(Vector3 org){
		float cur_delta_y = org.y - -240f;
		float deltaY = cur_delta_y * ratio_h - BugFix.V.ScreenHight / 2f;
		return new Vector3(org.x * ratio, deltaY, org.z);
	}
	/// <summary>
	/// 240 is the reference top edge; on 800x960, (100, 200) becomes (100, 440), still 40 below the
	/// top.
	/// </summary>
	static Vector3 Adjust_TopCenter(Vector3 org){
		float x = org.x * ratio;

		float delta_y = 240f - org.y;
		float y = BugFix.V.ScreenHight / 2f - delta_y * ratio;

		return new Vector3(x, y, org.z);
	}

	static Vector3 Adjust_BotLeft(Vector3 org){
		float deltaX_ref = org.x - ca.RefScreen_BotLeft().x;
		float deltaY_ref = org.y - ca.RefScreen_BotLeft().y;
		float deltaX = - BugFix.V.ScreenWidth / 2f + deltaX_ref * ratio;
		float deltaY = - BugFix.V.ScreenHight / 2f + deltaY_ref * ratio;
		return new Vector3(deltaX, deltaY, org.z);
	}

	static Vector3 Adjust_TopRight(Vector3 org){
		S.Log("Adjust_TopRight");
		float deltaX_ref = ca.RefScreen_TopRight().x - org.x;
		float deltaY_ref = ca.RefScreen_TopRight().y - org.y;
		float deltaX = BugFix.V.ScreenWidth / 2f - deltaX_ref * ratio;
		float deltaY = BugFix.V.ScreenHight / 2f - deltaY_ref * ratio;
		return new Vector3(deltaX, deltaY, org.z);
	}

	static Vector3 Adjust_TopLeft(Vector3 org){
		float deltaX_ref = Mathf.Abs(ca.RefScreen_TopLeft().x - org.x);
		float deltaY_ref = Mathf.Abs(ca.RefScreen_TopLeft().y - org.y);
		float deltaX = -BugFix.V.ScreenWidth / 2f + deltaX_ref * ratio;
		float deltaY = BugFix.V.ScreenHight / 2f - deltaY_ref * ratio;

		return new Vector3(deltaX, deltaY, org.z);
	}
}
