using UnityEngine;

public class FrameRate : MonoBehaviour 
{
	exSpriteFont m_spritefont = null;
	int m_total_of_framerate = 0;

	// Use this for initialization
	void Start () 
	{
		m_spritefont = GetComponent<exSpriteFont>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Sums 30 per-frame rates and shows their mean every 30th frame.
		int tick = 30;
		
		//delta時間ゼロでなければ
		if(Time.deltaTime != 0)
		{
			//30フレーム分のフレームレートを加算する
			m_total_of_framerate += (int)(1.0 / Time.deltaTime);
		}
		else
		{
			// A zero delta, as while paused, shows NA and adds nothing to the sum.
			m_spritefont.text = "NA";
			return;
		}
		
		//30フレームごと
		if(Time.frameCount % tick == 0)
		{
			//平均値を表示
			int average_framerate = m_total_of_framerate / tick;
			m_spritefont.text = null;
			
			//フレームレート表示
			m_spritefont.text = average_framerate.ToString("d2");
			m_total_of_framerate = 0;
		}
	}
}
