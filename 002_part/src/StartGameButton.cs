/*
 * On each touch sends NotifyEnd up the hierarchy, and resets the label to STARTGAME every frame.
 */
using UnityEngine;

public class StartGameButton : MonoBehaviour {
	
	const string m_startMsg = "STARTGAME";
	const string m_rebootMsg = "REBOOT";
	
	public Camera m_camera;
	exSpriteFont m_esf;
	
	void Start(){
		m_esf = GetComponent<exSpriteFont>();
	}
	
	void Update () {
		
		if(ca.IsTouch(renderer, true)){
			
			gameObject.SendMessageUpwards("NotifyEnd");
		}
		
		m_esf.text = m_startMsg;
	}
	
}
