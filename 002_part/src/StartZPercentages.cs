/*
 * Shows m_percent using three renderers, each showing one slot of a texture strip whose slots are
 * 8/96 of its width. Update chooses a slot per digit, and SetMaterial, which is also on the
 * context menu, applies the offset and scale.
 */
using UnityEngine;

public class StartZPercentages : MonoBehaviour{
	public int		m_percent;
	public Renderer m_render0;
	public Renderer m_render1;
	public Renderer m_render2;
	public Renderer m_render3;
	
	public int 		m_rdr;
	public int 		m_num;
	
	Vector2			m_scale = new Vector2(8.0f/96.0f,1.0f);

	void Update (){
		// For 57, h is 0, d is 5 and o is 7, so renderers 0, 1 and 2 get slots 11, 5 and 7.
		int h = m_percent/100;
		int d = (m_percent-(h*100))/10;
		int o = (m_percent%10);

		if( h == 0 ){
			SetMaterial(0,11);
			if( d == 0 ){
				SetMaterial(1,11);
			}
		}
		else{
			SetMaterial(0,1);
			if( d == 0 ){
				SetMaterial(1,0);
			}
		}

		if( d > 0 ){
			SetMaterial(1,d);
		}
		
		SetMaterial(2,o);
	}

	void SetMaterial( int rnum, int num ){
		m_rdr = rnum;
		m_num = num;
		SetMaterial();
	}

	[ContextMenu("Set Material")]
	void SetMaterial(){
		Vector2 offset = new Vector2(8.0f/96.0f*m_num,0);
		
		Renderer r = null;
		if( m_rdr == 0 ){ r = m_render0; }
		else if( m_rdr == 1 ){ r = m_render1; }
		else if( m_rdr == 2 ){ r = m_render2; }
		else{ r = m_render3; }
		
		r.material.SetTextureOffset(	"_MainTex",offset );
		r.material.SetTextureScale(		"_MainTex",m_scale );
	}
}
