/*
 * Cycles G.V.GameCmn.m_definedPlayerTimeLimit through a fixed list on each touch and shows the
 * value. Slot 0 is replaced by the current limit, so the label starts on it.
 */
using UnityEngine;

public class RunningTimeTextChange : MonoBehaviour {
	
	public Camera m_camera;
	exSpriteFont m_esf;
	
	void Start(){
		m_esf = GetComponent<exSpriteFont>();
		
		// With a limit of 45, the cycle runs 45, 15, 20, and so on up to 1500, then back to 45.
		// The limit is truncated to int.
		m_TimeList[0] = ((int)(G.V.GameCmn.m_definedPlayerTimeLimit));
		
		SetText();
	}
	
	string m_nameText = "RUNNING TIME :";
	
	int[] m_TimeList = new int[]{0,15,20,30,40,50,60,70,80,90,100,900,1500};
	int m_index;
	
	void Update () {
		
		if(ca.IsTouch(renderer, true)){
			
			++ m_index; m_index %= m_TimeList.Length;
			
			SetText();
		}
			
	}
	
	void OnMouseDown(){
		S.Log("OnMouseDown");
	}
					 
	void SetText(){
		m_esf.text = m_nameText + m_TimeList[m_index];
			
		// Every SetText writes back, including the one called from Start.
		G.V.GameCmn.m_definedPlayerTimeLimit =  m_TimeList[m_index];
	}
	
}
