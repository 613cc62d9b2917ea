/*
 * Cycles through CourseDataManager.GetList() on each touch, shows the chosen name, and saves it to
 * PlayerPrefs. The static isNeedsReboot is set whenever the choice differs from the course data
 * that is currently loaded.
 */
using UnityEngine;

public class CourceDataTextChange : MonoBehaviour {
	
	public Camera camera;
	exSpriteFont m_esf;
	
	void Start(){
		m_esf = GetComponent<exSpriteFont>();
		
		m_list = CourseDataManager.GetList();
		
		for(int i = 0 ; i < m_list.Length ; ++ i){
			// Without a break, the last matching entry wins.
			if(m_list[i] == G.V.CourseDataManager.m_CourseData){
				m_cur = i;
			}
		}
		// If the current data is not in the list, index 0 is used.
		if(m_cur == -1){
			
			S.Log("m_cur==-1");
			
			m_cur = 0;
		}
		
		m_index = m_cur;
		
		SetText();
	}
	
	string m_nameText = "COURSE DATA :";
	
	CourseData[] m_list;
	int m_index;
	
	public static  bool isNeedsReboot = false;
	
	int m_cur = -1;
	
	
	void Update () {
		
		if(ca.IsTouch(renderer, true)){
			
			// The list needs at least one entry for this modulo and the indexing in SetText to
			// work.
			++ m_index; m_index %= m_list.Length;
			
			SetText();
		}
			
	}
	
	void SetText(){
		
		m_esf.text = m_nameText + m_list[m_index].name; 
		// This runs from Start as well, so the current name is saved even without a touch.
		PlayerPrefs.SetString("CourseDataName",m_list[m_index].name);
		
		if(m_index == m_cur){
			isNeedsReboot = false;
		}
		else{
			isNeedsReboot = true;
		}
		
	}
	
}
