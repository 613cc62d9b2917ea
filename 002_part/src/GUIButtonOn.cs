/*
 * Plays Button_On or Button_Off only when focus changes, at speed 1/timeScale so it runs in real
 * time. When timeScale is 0 and the animation is disabled, it sets _Alpha2 to 1 or 0 instead.
 */
using UnityEngine;

public class GUIButtonOn
{
	private bool m_savedFocus = false;
	public Animation m_animation;

	private void CheckFocusAndAnimation(bool b)
	{
		if(b == m_savedFocus)
			return ;

		m_savedFocus = b;

		if(Time.timeScale != 0){
			var buttonMotion = m_savedFocus ? "Button_On" : "Button_Off";
			m_animation[buttonMotion].speed = 1.0f/Time.timeScale;
			m_animation.Play(buttonMotion);
		}else if(!m_animation.enabled){
			//FPSテストなど、モデルが止まってしまう。。アニメーション無しで応急処置
			if(b){
				m_animation.renderer.material.SetFloat("_Alpha2",1.0f);
			}else{
				m_animation.renderer.material.SetFloat("_Alpha2",0.0f);
			}

		}
	}
	public void Focus(bool b)
	{
		CheckFocusAndAnimation(b);
	}
}
