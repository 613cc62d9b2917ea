/*
 * Turns the first child's renderer into a touch or mouse button. Init waits for G.V and adds the
 * G.V.GUIButtonAnimationAsset clips to the child's Animation. Start waits for non-empty bounds and
 * builds a screen rectangle from them. Update tests pointer positions against that rectangle,
 * except while Fade_On or On_Fade_Out plays. A press is read once through IsPushed, and
 * GUIButtonOn plays hover focus animations.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(GUIObject))]
public class GUIButton : MonoBehaviour
{
	public float m_delayPushedTime = 0.5f;
	private Rect m_rect;
	public bool m_pushed;
	public bool	m_valid = true;
	private GameObject m_renderObj;
	private Renderer m_render;
	private Bounds m_renderBounds;
	private GUIButtonOn	m_guiButtonOn;
	private bool m_doneInit = false;

	IEnumerator Init()
	{
		// Both Start and OnEnable start Init, and this flag lets its body run only once.
		if(m_doneInit)		yield break;
		m_doneInit = true;

		while(G.V == null){
			yield return null;
		}

		if(G.V == null){
			Debug.LogError("1");
		}
		if(G.V.GUIButtonManager == null){
			Debug.LogError("2");
		}

		m_guiButtonOn = new GUIButtonOn();
		m_renderObj = transform.GetChild(0).gameObject;
		if( m_renderObj.animation != null){
			m_guiButtonOn.m_animation = m_renderObj.animation;
			if(m_renderObj.animation.enabled){
				System.Array.ForEach(G.V.GUIButtonAnimationAsset.clips,
					(AnimationClip o) =>{
						m_renderObj.animation.AddClip(o,o.name);
					});
			}
		}
	}
	IEnumerator Start()
	{
		m_pushed = false;
		yield return StartCoroutine(Init());
		// Wait until the child's bounds have a real size, since a zero-size rectangle could never
		// contain a pointer.
		while(m_renderObj.renderer.bounds.size.sqrMagnitude == 0){
			yield return new WaitForEndOfFrame();
		}
		m_render = m_renderObj.renderer;
		m_renderBounds = m_renderObj.renderer.bounds;
		Rect rect_exExt = new Rect(	m_renderBounds.center.x - m_renderBounds.extents.x,
			m_renderBounds.center.y - m_renderBounds.extents.y, 
			m_renderBounds.size.x,
			m_renderBounds.size.y);

		// Pointer positions are in pixels, so bounds are shifted by half the screen: on a 960x640
		// screen a bounds minimum of (-50,-20) becomes a rect starting at (430,300).
		Rect rect = new Rect(	rect_exExt.x + Screen.width/2,
			rect_exExt.y + Screen.height/2, 
			rect_exExt.width,
			rect_exExt.height);
		m_rect = rect;
	}
	public void ResetPush()
	{
		m_pushed = false;
	}
	public Rect GetRect()
	{
		return m_rect;
	}
	void Update()
	{
		if(m_renderObj != null && m_renderObj.animation != null)
		{
			if( m_renderObj.animation.enabled && (
					m_renderObj.animation.IsPlaying("Fade_On") ||
					m_renderObj.animation.IsPlaying("On_Fade_Out"))){
				return;
			}
		}
		if(!m_valid){
			return;
		}

		foreach(Touch touch in Input.touches) {
			Check(touch.position, touch.phase == TouchPhase.Ended);
		}
		if(G.V.InputGame.dbg_isPC){
			Check(Input.mousePosition,Input.GetMouseButtonDown(0));
		}
	}
	void OnEnable()
	{
		m_pushed = false;
		StartCoroutine(Init());

		if(m_renderObj != null && m_renderObj.animation != null && m_renderObj.animation.enabled) {
			// Dividing by timeScale keeps the clip at real-time speed; at timeScale 0.5 the speed
			// becomes 2. At 0 or 1 the speed is left unchanged.
			if(Time.timeScale != 0 && Time.timeScale != 1){
				m_renderObj.animation["Fade_On"].speed = 1.0f/Time.timeScale;
			}
			m_renderObj.animation.Play("Fade_On");
			S.Log(this.name+": Play Fade_On");
		}
	}
	public IEnumerator FadeAway()
	{
		if(m_renderObj.animation != null && m_renderObj.animation.enabled) {
			if(Time.timeScale != 0 && Time.timeScale != 1){
				m_renderObj.animation["On_Fade_Out"].speed = 1.0f/Time.timeScale;
			}
			m_renderObj.animation.Play("On_Fade_Out");
			S.Log(this.name+": Play On_Fade_Out");
			while(m_renderObj.animation.isPlaying){
				yield return new WaitForEndOfFrame();
			}
		}

	}
	void Check(Vector2 pos,bool isEnd)
	{
		bool isPushed = false;
		if(!gameObject.active) return;

		if(m_pushed){
			return ;
		}
		if(isEnd){
			isPushed = m_rect.Contains(pos);
		}else{
			if(m_rect.Contains(pos)){
				if(m_renderObj != null && m_renderObj.animation != null)
				{
					m_guiButtonOn.Focus(true);
				}
			}else{
				if(m_renderObj != null && m_renderObj.animation != null)
				{
					m_guiButtonOn.Focus(false);
				}
			}
		}

		// m_pushed is false here, so this fires only for a release inside the rect; restarting
		// keeps a single pending delay.
		if(isPushed != m_pushed){
			StopAllCoroutines();
			StartCoroutine(DelayPushed());
		}
	}
	private bool	dbg_runningDelayPushed = false;
	IEnumerator DelayPushed()
	{
		// The delay is counted in frames, at 0.04 s per frame: the default 0.5 s gives 12.5, so
		// the loop waits 13 frames.
		float waitFrames = m_delayPushedTime / 0.04f;
		dbg_runningDelayPushed = true;
		for(float i=0;i<waitFrames;i++){
			yield return new WaitForEndOfFrame();
		}
		m_pushed = true;
		dbg_runningDelayPushed = false;
	}
	public bool IsPushed()
	{
		if(!gameObject.active) return false;

		// Reading clears the flag, so each press is reported only once.
		bool ret = m_pushed;
		m_pushed = false;
		return ret;
	}
	//アニメーションテスト用
	[ContextMenu("Test Animation")]
	void Test()
	{
		m_renderObj.animation.Play();
	}
	public void Pause()
	{
		m_valid = false;
		m_render.enabled = false;
	}
	public void Resume()
	{
		m_valid = true;
		m_render.enabled = true;
	}
}
