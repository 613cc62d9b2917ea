/*
 * Puts this renderer's material into render queue Order + OverlayOffset, e.g. 5 + 4000 = 4005, on
 * Awake or from the context menu.
 */
using UnityEngine;

public class Overlay_RenderingOrder : MonoBehaviour {

	public int Order;
	public int OverlayOffset = 4000;

	public bool SetWhenAwake = true;

	[ContextMenu("Set GUI Order")]
	void SetGUIOrder(){
		// Accessing renderer.material gives this renderer its own material instance.
		renderer.material.renderQueue = Order + OverlayOffset;
	}

	void Awake(){
		if(SetWhenAwake)
			SetGUIOrder();
	}

}
