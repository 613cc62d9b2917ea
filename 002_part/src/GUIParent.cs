/*
 * Finds child buttons and labels by GameObject name and returns the first match or null.
 * PauseAndHide records each GUIObject child's active state and deactivates it. Resume restores
 * those states by index and clears the record, so the two calls must alternate.
 */
using UnityEngine;

public class GUIParent : MonoBehaviour
{
	void Start ()
	{
	}
	void Update () {
	
	}
	public GUIButton GetButton(string name)
	{
		GUIButton[] btns = GetComponentsInChildren<GUIButton>();
		foreach(GUIButton btn in btns){
			if(btn.gameObject.name == name){
				return btn;
			}
		}
		return null;
	}
	public GUILabel GetLabel(string name)
	{
		GUILabel[] labels = GetComponentsInChildren<GUILabel>();
		foreach(GUILabel label in labels){
			if(label.gameObject.name == name){
				return label;
			}
		}
		return null;
	}
	private GUIObject[] m_saveObjects = null;
	private bool[] m_saveStates = null;
	public void PauseAndHide()
	{
		if(m_saveObjects != null || m_saveStates != null){
			Debug.LogError("(m_saveObjects!=null || m_saveStates!=null");
		}
		m_saveObjects = GetComponentsInChildren<GUIObject>();
		// Each state is stored at the same index as its object, and Resume relies on this pairing.
		m_saveStates = new bool[m_saveObjects.Length];
		for(int i=0;i<m_saveObjects.Length;i++){
			m_saveStates[i] = m_saveObjects[i].gameObject.active;
			m_saveObjects[i].gameObject.active = false;
		}
	}
	public void Resume()
	{
		if(m_saveObjects == null || m_saveStates == null){
			Debug.LogError("(m_saveObjects==null || m_saveStates==null");
		}
		for(int i=0;i<m_saveObjects.Length;i++){
			m_saveObjects[i].gameObject.active = m_saveStates[i];
		}
		m_saveObjects = null;
		m_saveStates = null;
	}
}
