/*
 * Treats child GUIButtons as a radio group. Each frame it calls IsPushed on every button, which
 * clears its flag, and focuses the pushed button that comes last in the list. The focus rectangle
 * takes the button's rect size and sits one unit further along Z. Focus_Sub waits until that
 * rectangle exists, so Focus may be called before Start.
 */
using UnityEngine;
using System.Collections;

public class GUIRadioButtonParent : MonoBehaviour
{
	GUIButton[]		m_btnList;
	GUIButton		m_selected = null;
	GameObject		m_focus;
	public Color	m_color;
	public string	m_shader;

	void Start ()
	{
		m_btnList = GetComponentsInChildren<GUIButton>();
		m_focus = UserMesh.CreateRectangleGameObject(m_color,m_shader);
		m_focus.layer = LayerMask.NameToLayer("GUIExtra");
		m_focus.name = "Forcus";
		m_focus.transform.parent = transform;
	}
	void Update ()
	{
		GUIButton selected = null;
		foreach(GUIButton btn in m_btnList){
			if(btn.IsPushed()){
				selected = btn;
			}
		}
		if(selected != null){
			Focus(selected);
		}
	}
	public void Focus(GUIButton btn)
	{
		m_selected = btn;
		StartCoroutine("Focus_Sub",btn);
	}
	IEnumerator Focus_Sub(GUIButton btn)
	{
		while(true){
			if(m_focus){
				break;
			}
			yield return new WaitForEndOfFrame();
		}
		m_focus.active = true;
		Rect rect = m_selected.GetRect();
		Vector3 pos = m_selected.transform.position;
		m_focus.transform.localScale = new Vector3(rect.width,rect.height,1.0f);
		m_focus.transform.position = new Vector3(pos.x,pos.y,pos.z+1.0f);
	}
	public GUIButton GetFocusedBtn()
	{
		return m_selected;
	}
}
