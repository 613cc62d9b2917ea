/*
 * Flips the BGM setting through G.V.AudioOnOff on each touch. The label is read back from
 * GetBgmOnOff after the change.
 */
using UnityEngine;

public class SSBgmOnOff : MonoBehaviour {
	
	exSpriteFont m_esf;
	
	void Start(){
		m_esf = GetComponent<exSpriteFont>();
		SetText();
	}
	
	void Update () {
		
		if(ca.IsTouch(renderer, true)){
			
			G.V.AudioOnOff.SetBgmOnOff(
				! G.V.AudioOnOff.GetBgmOnOff()
			);
			
			SetText();
			
		}
			
	}
	
	void SetText(){
		string txt = (G.V.AudioOnOff.GetBgmOnOff())?("ON"):("OFF");
		m_esf.text = "BGM : " + txt;
	}
	
}
