/*
 * Registers itself as self and sets its orthographic size to half of BugFix.V.ScreenHight, which
 * gives one world unit per pixel.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GUICamera : MonoBehaviour 
{
	public static GUICamera self;
	
	public Camera camera;
	
	void Awake()
	{
		self = this;
		camera = GetComponent<Camera>();
		
		camera.orthographicSize = BugFix.V.ScreenHight /2;
	}
}
