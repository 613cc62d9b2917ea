/*
 * Cycles the undead count on each touch and writes it to m_cheatDefines.m_undeadTime. Slot 0 takes
 * the current value, so the label starts on it.
 */
using UnityEngine;

public class UnDeadModeTextChange : MonoBehaviour {
	
	public Camera m_camera;
	exSpriteFont m_esf;
	
	void Start(){
		m_esf = GetComponent<exSpriteFont>();
		m_times[0] = G.V.PlayerCmn.m_cheatDefines.m_undeadTime;
		SetText();
	}
	
	string m_nameText = "UNDEAD TIMES :";
	
	int[] m_times = new int[]{0,1,5,10,10000};
	int m_cur;
	
	void Update () {
		
		if(ca.IsTouch(renderer, true)){
			++ m_cur; m_cur %= m_times.Length;
			SetText();
		}
			
	}
	
	void SetText(){
		int time = m_times[m_cur];
		// This runs from Start too, writing back the unchanged current value.
		G.V.PlayerCmn.m_cheatDefines.m_undeadTime = time;
		m_esf.text = m_nameText + time.ToString();
	}
	
}
