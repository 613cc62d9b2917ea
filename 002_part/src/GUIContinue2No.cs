/*
 * When clicked, sends PushNo up the hierarchy for GUIContinue2 to handle.
 */
using UnityEngine;

public class GUIContinue2No : MonoBehaviour 
{
	void Start () {
	}
	void OnClick()
	{
		this.SendMessageUpwards("PushNo");
	}
}
