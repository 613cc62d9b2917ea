/*
 * Steps G.V.InputGame.m_inputMethod on each touch and shows its name. G.V.InputGame.PerformChanged
 * is called only when this object is destroyed.
 */
using UnityEngine;

public class InputStartSelect : MonoBehaviour {
	
	public Camera m_camera;
	exSpriteFont m_esf;
	
	void Start(){
		m_esf = GetComponent<exSpriteFont>();
		SetText();
	}

	void Update () {
		
		if(ca.IsTouch(renderer, true)){
			
			
			// The integer value of the enum alternates between 0 and 1 through (value+1)%2.
			G.V.InputGame.m_inputMethod 
			=
			(inputMethods)((((int)(G.V.InputGame.m_inputMethod))+1)%2);
			
			SetText();
		}
			
	}
	
	
	void SetText(){
		// Other values leave the label unchanged.
		switch(G.V.InputGame.m_inputMethod){
		case inputMethods.Digital:
			m_esf.text = "INPUT : DIGITAL 1";
			break;
		case inputMethods.Digital_2:
			m_esf.text = "INPUT : DIGITAL 2";
			break;
		}
	}
				
	void OnDestroy(){
		G.V.InputGame.PerformChanged();
	}
	
}
