/*
 * Hides the filter on Start and OnEnable. Show scales it to 1.2 times the BugFix.V screen size so
 * it overhangs every edge, then activates it.
 */
using UnityEngine;

public class GUIPauseFillter : MonoBehaviour
{
	public Transform m_fillter;
	void Start ()
	{
		Hide();
	}
	void OnEnable()
	{
		Hide();
	}
	[ContextMenu("Show")]
	public void Show()
	{
		m_fillter.localScale = new Vector3(BugFix.V.ScreenWidth*1.2f,BugFix.V.ScreenHight*1.2f,1f);
		m_fillter.gameObject.active = true;
	}
	[ContextMenu("Hide")]
	public void Hide()
	{
		m_fillter.gameObject.active = false;
	}
}
