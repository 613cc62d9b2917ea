/*
 * Runs a continue prompt each time the object is enabled. The message shows at once, and the yes
 * and no buttons appear half a second later in real time. With no continue items left, it waits
 * about ten frames at the default fade time and then closes with no continue. Otherwise Yes spends
 * one item and No declines, and both deactivate the object. IsContinue returns the result.
 */
using UnityEngine;
using System.Collections;

public class GUIContinue : MonoBehaviour
{
	public GUIButton		m_message;
	public GUIButton		m_yes;
	public GUIButton		m_no;
	private bool			m_continue;
	public float			m_timeToFadeForInvalid = 1.0f;

	void OnEnable()
	{
		m_continue = false;
		StartCoroutine(Flow());
	}

	IEnumerator Flow()
	{
		m_message.gameObject.SetActiveRecursively(true);
		// Real time lets the delay pass even when timeScale is 0.
		float targetTime = Time.realtimeSinceStartup + 0.5f;
		while(Time.realtimeSinceStartup < targetTime){
			yield return null;
		}
		m_yes.gameObject.SetActiveRecursively(true);
		m_no.gameObject.SetActiveRecursively(true);

		if(ItemBuyManager.GetNumOfItem(PlayerSkill.CONTIUNE) == 0){

			float t = 0.0f;
			while(t < m_timeToFadeForInvalid){
				float a = Mathf.Lerp(1.0f,0.0f,t/m_timeToFadeForInvalid);
				t += 0.100f;
				yield return null;
			}
			m_continue = false;
			gameObject.SetActiveRecursively(false);
			yield break;
		}

		while(true)
		{
			yield return null;

			if(m_yes.IsPushed()){
				ItemBuyManager.AddNumToItem(PlayerSkill.CONTIUNE,-1);
				m_continue = true;
				gameObject.SetActiveRecursively(false);
			}
			if(m_no.IsPushed()){
				m_continue = false;
				gameObject.SetActiveRecursively(false);
			}
		}
	}
	public bool IsContinue()
	{
		return m_continue;
	}
}
