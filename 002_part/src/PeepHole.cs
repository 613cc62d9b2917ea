/*
 * Fits the object to the screen at start. After KickOff, Update sets the main texture's scale and
 * offset from m_scale every frame. EndOFAnimation stops that, resets both to one and hands
 * ca.TimerAction a delegate that disables the renderer.
 */
using UnityEngine;
#pragma warning disable 0219 
#pragma warning disable 0168 // warning CS0168: The variable 'ex' is declared but never used

public class PeepHole : MonoBehaviour {
	public	float	m_scale ;
	
	private bool	m_working ;

	void Start () {
		m_working	= false ;
		float	y	= BugFix.V.ScreenHight / 480f ;
		float	x	= BugFix.V.ScreenWidth / 800f ;
		// Takes the larger ratio to 800x480, so a 1600x960 screen gives 2 and the scale is
		// multiplied by 3.
		float	m	= Mathf.Max( y, x ) ;
		transform.localScale *= ( m * 1.5f ) ;
	}
	
	[ContextMenu("KickOff")]
	public void KickOff() {
		m_working = true ;
		renderer.enabled = true ;
		animation.Play() ;
	}

	void Update () {
		if ( !m_working ) {
			return ;
		}
		// The offset keeps the scaled texture centred: m_scale 3 gives -1, so UVs span -1 to 2.
		float	p = -( m_scale - 1 ) / 2 ;
		Material	m ;
		m = renderer.material ;
		m.SetTextureOffset( "_MainTex", new Vector2( p, p ) ) ;
		m.SetTextureScale ( "_MainTex", new Vector2( m_scale, m_scale ) ) ;
	}
	
	void EndOFAnimation() {
		m_working = false ;
		ca.TimerAction( 1.0f, delegate {
			renderer.enabled = false ;
		}, this ) ;
		
		Material	m ;
		m = renderer.material ;
		m.SetTextureOffset( "_MainTex", Vector2.one ) ;
		m.SetTextureScale ( "_MainTex",  Vector2.one ) ;
	}
	
	public bool	IsWorking() {
		return m_working ;
	}
}
