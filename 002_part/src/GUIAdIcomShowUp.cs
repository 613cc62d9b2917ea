/*
 * Shows an ad icon button that stays hidden and unclickable until StartMove runs. Flow waits
 * m_wait seconds, then takes the next icon ad and puts its texture on the child renderer. It turns
 * the renderer from 90 to 0 degrees about Y at m_speed degrees per second, then makes the
 * GUIButton valid. Jump logs a click view when analytics exists and opens the ad's URL.
 */
using UnityEngine;
using System.Collections;

public class GUIAdIcomShowUp : MonoBehaviour 
{
	public float m_speed = 100f;
	public float m_wait = 10f;
	private GUIButton m_button;
	public Advertisement.Adress m_ad;
	private Renderer			m_render;

	void Awake ()
	{
		Reset();
		m_render = GetComponentInChildren<Renderer>();
	}
	void Start () 
	{
	}
	public void Reset()
	{
		ca.changeLayer(gameObject,LayerMask.NameToLayer("NoDisplay"));
		if(m_button == null){
			m_button = GetComponent<GUIButton>();
		}
		m_button.m_valid = false;
	}
	public void StartMove()
	{
		StartCoroutine(Flow());
	}
	IEnumerator Flow()
	{
		yield return new WaitForSeconds(m_wait);
		m_ad = G.AdInterstital_Code.GetNext_icon();
		// With no ad to show, the button stays hidden and invalid.
		if(m_ad == null){
			yield break;
		}
		m_render.material.SetTexture("_MainTex",m_ad.tex);
		m_render.transform.localEulerAngles = new Vector3(0,90,0);
		ca.changeLayer(gameObject,LayerMask.NameToLayer("GUI"));
		float angle = 90;
		while(angle >= 0){
			m_render.transform.localEulerAngles = new Vector3(0,angle,0);
			yield return null;
			angle -= m_speed * Time.deltaTime;
		}
		m_button.m_valid = true;
	}
	public void Jump()
	{
		if(m_ad == null)			return;

		if(G.Analytics){
			G.Analytics.RegisterView(G.AdInterstital_Code.GetAnalyticsmsg(m_ad)+"_CLICKED");
		}

		Application.OpenURL(G.AdInterstital_Code.GetJumpURL(m_ad));
	}
}
