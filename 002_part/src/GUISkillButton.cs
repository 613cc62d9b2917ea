/*
 * Drives the slow-skill button. SetSkill shows it with the slow material when the player owns slow
 * items, and otherwise fades it out. While the button is valid, each push spends one item and
 * starts the slow skill coroutine. Once no items remain, the button fades out and stops reacting.
 */
using UnityEngine;
using System.Collections;

public class GUISkillButton : MonoBehaviour 
{
	Renderer m_render;
	GUIButton m_btn;
	
	public Material m_default;
	public Material m_slow;
	
	bool m_validUpdate = false;
	
	public _2a_Pause m_pause;
	
	public float m_fadeTimeForInvalid = 3.0f;
	
	void OnEnable()
	{
		// Index 0 assumes that at least one Renderer and one GUIButton exist among the children,
		// inactive ones included.
		m_render = GetComponentsInChildren<Renderer>(true)[0];
		m_btn = GetComponentsInChildren<GUIButton>(true)[0];
		
		m_render.material = m_default;
		m_render.enabled = true;
		
		m_validUpdate = false;
	}
	
	public void SetSkill()
	{
		if(ItemBuyManager.GetNumOfItem(PlayerSkill.SLOW) > 0)
		{
			m_validUpdate = true;
			m_render.enabled = true;
			m_render.material = m_slow;
		}
		else
		{
			m_render.material = m_default;
			
			m_render.enabled = true;
			m_validUpdate = false;
			
			StartCoroutine(FadeFlow());
		}
	}
	
	IEnumerator FadeFlow()
	{
		float time = 0.0f;
		while(time <= m_fadeTimeForInvalid)
		{
			// Alpha falls linearly from 1 to 0; with the default of 3 seconds, 1.5 seconds in
			// gives 0.5.
			float a = Mathf.Lerp(1.0f, 0.0f, time/m_fadeTimeForInvalid);
		
			m_render.material.SetFloat("_Alpha1", a);
			time += Time.deltaTime;
			yield return null;
		}
		
		m_render.enabled = false;
	}
	

	
	// Update is called once per frame
	void Update () 
	{
		if(!m_validUpdate) return;

		if(m_btn.IsPushed())
		{
			// Pushes made while the game is paused are ignored.
			if(m_pause.m_state == _2a_Pause.STATE.PAUSE) return;

			int num = ItemBuyManager.GetNumOfItem(PlayerSkill.SLOW);
			if(num > 0 && !G.V.PlayerSkillManager.isSlowSkillPerforming())
			{
				ItemBuyManager.AddNumToItem(PlayerSkill.SLOW, -1);
				StartCoroutine(G.V.PlayerSkillManager.SlowSkillFlow());
			}
			
			//ユーザーがアイテムを持っているかを確認
			num = ItemBuyManager.GetNumOfItem(PlayerSkill.SLOW);
			if(num <= 0)
			{
				//無効なボタン
				m_validUpdate = false;
				StartCoroutine(FadeFlow());
			}
		}
	}
}
