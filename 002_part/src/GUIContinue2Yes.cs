using UnityEngine;

/// <summary>
/// When clicked, sends PushYes up the hierarchy for GUIContinue2 to handle.
/// </summary>
public class GUIContinue2Yes : MonoBehaviour 
{
	void Start () {
	
	}
	void OnClick()
	{
		this.SendMessageUpwards("PushYes");
	}
}
