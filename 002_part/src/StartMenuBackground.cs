/*
 * Each time the object is enabled, it picks one background entry, either fixed or random, and
 * gives its materials to the Back and Front children. It then waits until BugFix.V exists. From
 * its screen size it stretches Back past the screen and fits Front inside it, keeping Front's
 * aspect ratio and applying an optional scale.
 */
using UnityEngine;
using System.Collections;

public class StartMenuBackground : MonoBehaviour 
{
	GameObject back;
	GameObject front;

	[System.Serializable]
	public class LoadingData{
		public Material m_front;
		public Material m_back; 
		public float m_CustomScale;
		public Vector2 m_CustomSize = Vector2.zero;
	}

	public LoadingData[] m_list;
	/// m_isRandomをfalseに指定したときのみ有効
	public int m_index = 0;

	public bool m_isRandom;
	// Use this for initialization
	void Awake () {
		back = ca.Find(this.gameObject,"Back");
		front = ca.Find(this.gameObject,"Front");
	}
	
	void OnEnable()
	{
		StartCoroutine( OnEnableCoroutine() );
	}

	IEnumerator OnEnableCoroutine()
	{
		// Waits one frame before choosing an entry.
		yield return new WaitForEndOfFrame();
		
		if(m_isRandom == true)
			m_index = Random.Range(0,m_list.Length);
		// An out-of-range fixed index falls back to entry 0.
		if( m_index < 0 || m_index >= m_list.Length)
		{
			Debug.LogError("m_index>m_list.Length");
			m_index = 0;
		}

		Material backMat = m_list[m_index].m_back;
		Material frontMat = m_list[m_index].m_front;

		Vector2 frontSize = new Vector2(frontMat.mainTexture.width,frontMat.mainTexture.height);
		// A custom size replaces the texture's pixel size only when its x is nonzero.
		if(m_list[m_index].m_CustomSize.x != 0 )
			frontSize = new Vector2(m_list[m_index].m_CustomSize.x,m_list[m_index].m_CustomSize.y);

		float scale = m_list[m_index].m_CustomScale;
		// A zero or negative scale means 1.
		if(scale <= 0)
			scale = 1;

		back.renderer.material = m_list[m_index].m_back;
		front.renderer.material = m_list[m_index].m_front;


		while (BugFix.V == null) {
			yield return new WaitForEndOfFrame();
		}

		// The 1.01 factor makes Back 1% larger than the screen on each axis.
		back.transform.localScale = new Vector3(BugFix.V.ScreenWidth* 1.01f,BugFix.V.ScreenHight * 1.01f,1.0f);
		float x;
		float y ;
		// On a 640x960 screen (ratio 1.5) with a 512x512 image (ratio 1), the width is matched:
		// x=640, y=640. A relatively wider screen matches the height instead.
		if(BugFix.V.ScreenHight/BugFix.V.ScreenWidth > frontSize.y/frontSize.x)
		{
			x = BugFix.V.ScreenWidth;
			y = frontSize.y*BugFix.V.ScreenWidth/frontSize.x;
		}
		else
		{
			y = BugFix.V.ScreenHight;
			x = frontSize.x*BugFix.V.ScreenHight/frontSize.y;
		}
		x *= scale;
		y *= scale;

		front.transform.localScale = new Vector3(x,y,1.0f);
	}
}
