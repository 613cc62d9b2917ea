/*
 * Runs a continue prompt driven by messages. Child GUIContinue2Yes and GUIContinue2No objects send
 * PushYes and PushNo to set flags. SetAlpha is sent to this object's components so they fade when
 * no continue items remain. Yes spends one item and sets the result true; No sets it false.
 */
using UnityEngine;
using System.Collections;

public class GUIContinue2 : MonoBehaviour 
{
	private bool			m_continue;
	public float 			m_timeToFadeForInvalid = 1.0f;
	private bool			m_yesPushed;
	private bool			m_noPushed;

	void OnEnable()
	{
		m_continue = false;
		m_yesPushed = false;
		m_noPushed = false;
		// A previous run ends by deactivating the whole hierarchy, so the children are reactivated
		// and alpha is reset first.
		ca.ActivateAllChildren(this.gameObject);
		this.SendMessage("SetAlpha",1.0f);
		StartCoroutine(Flow());
	}

	IEnumerator Flow()
	{
		float targetTime = Time.realtimeSinceStartup + 0.5f;

		if(ItemBuyManager.GetNumOfItem(PlayerSkill.CONTIUNE) == 0){
			// コンティニューが無い場合。消して閉じる
			float t = 0.0f;
			// t grows by 0.1 per frame, not by elapsed time, so at the default 1.0 alpha steps
			// from 1.0 down by about 0.1 each frame for about ten frames.
			while(t < this.m_timeToFadeForInvalid){
				float a = Mathf.Lerp(1.0f,0.0f,t/this.m_timeToFadeForInvalid);
				t += 0.100f;
				this.SendMessage("SetAlpha",a);
				yield return null;
			}
			m_continue = false;
			gameObject.SetActiveRecursively(false);

		}else{
			// コンティニューが有る場合。
			while(true)
			{
				yield return null;
				
				if(m_yesPushed){
					ItemBuyManager.AddNumToItem(PlayerSkill.CONTIUNE,-1);
					m_continue = true;
					gameObject.SetActiveRecursively(false);
				}
				if(m_noPushed){
					m_continue = false;
					gameObject.SetActiveRecursively(false);
				}
			}
		}
	}
	private void PushYes()
	{
		m_yesPushed = true;
	}
	private void PushNo()
	{
		m_noPushed = true;
	}
	public bool IsContinue()
	{
		return m_continue;
	}
}
