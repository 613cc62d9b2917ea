/*
 * Scrolls the main texture horizontally. Start stretches it by m_scale in u, and each frame u
 * advances by m_step per second and wraps, e.g. 0.99 plus 0.02 becomes 0.01.
 */
using UnityEngine;
#pragma warning disable 0219 // warning CS0219: The variable `n' is assigned but its value is never used
#pragma warning disable 0168 // warning CS0168: The variable 'ex' is declared but never used

public class WarningUV : MonoBehaviour {
	public	float	m_step	 = 0.01f;
	public	float	m_scale	 = 1.0f ;
	
	Material	mat ;
	Vector2		m_scaleV2 ;
	float		m_u ;
	
	void Start () {
		mat = renderer.material ;
		m_scaleV2	= new Vector2( m_scale, 1 ) ;
		mat.SetTextureScale(  "_MainTex", m_scaleV2 ) ;
	}
	
	void Update () {
		m_u += m_step * Time.deltaTime ;
		if( m_u > 1 ) {
			m_u -- ;
		}
		Vector2	uv = new Vector2( m_u, 1 ) ;
		mat.SetTextureOffset(  "_MainTex", uv ) ;
	}
}
