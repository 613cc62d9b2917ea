/*
 * Shows one of two child pages, Page0 or Page1. It handles the GoNextPage and GoBackPage messages
 * that NextPage and BackPage send upwards, and reopens on page 0 each time it is enabled.
 */
using UnityEngine;

public class DebugStartScreen : MonoBehaviour {
	
	GameObject[] m_pageList;
	
	public int m_curPage = 0;
	
	void OnEnable(){
		
		
		if(m_pageList == null){
			m_pageList = new GameObject[]{ca.Find(gameObject,"Page0"),ca.Find(gameObject,"Page1")};
		}
		
		GetComponentInChildren<Camera>().gameObject.active = true;
		
		m_curPage = 0;
		ChangePage();
	}
	
	void GoNextPage(){
		m_curPage ++; m_curPage %= m_pageList.Length;	
		ChangePage();
	}
	
	void GoBackPage(){
		// Adding Length-1 steps back without a negative value. From page 0 with two pages: 0+1=1,
		// 1%2=1.
		m_curPage += m_pageList.Length - 1; m_curPage %= m_pageList.Length; 
		ChangePage();
	}
	
	void ChangePage(){
		// Every page is deactivated first, so only the current one is left active.
		foreach(GameObject g in m_pageList){
			ca.DeactivateAll(g);
		}
		
		ca.ActivateAll(m_pageList[m_curPage]);
	}
	
}
