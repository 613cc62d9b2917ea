/*
 * Assigns G.V.GUI_CAMERA as the exPlane's render camera in Awake, in edit mode as well.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ex2DSetGUICamera : MonoBehaviour 
{
	void Awake () 
	{
		exPlane ep = GetComponent<exPlane>();
		ep.renderCamera = G.V.GUI_CAMERA;
	}
}
