/*
 * Each frame, splits the remaining time, the running distance and the time elapsed since
 * G.V.TimeForStarting into decimal digits. Each digit is shown on its own GUIStaticsAtlas, lowest
 * digit first.
 */
using UnityEngine;

public class GUIStatics : MonoBehaviour 
{
	public GUIStaticsAtlas[] m_MeterDigit;
	public GUIStaticsAtlas[] m_SecDigit;
	public GUIStaticsAtlas[] m_TotalTimeDigit;
	
	readonly int[] pow10 = {1, 10, 100, 1000, 10000};
	
	public int test_meter = 1234;
	public int test_sec = 987;
	
	// Use this for initialization
	void Start()
	{

	}
	
	// Update is called once per frame
	void Update () 
	{
		SetTime((int)G.V.TimeLeft);
		SetMeter((int)G.V.RunningDistance);
		
		float time = Time.time - G.V.TimeForStarting;
		SetTotalTime((int)time);
	}
	
	[ContextMenu("Test")]
	private void Test()
	{
		SetMeter(test_meter);
		SetTime(test_sec);
	}
	
	private void SetMeter(int m)
	{
		// Slots start as 0,10,10,10, so 56 becomes 6,5,10,10. Zero or less leaves 0,10,10,10, and
		// 12345 keeps only 5,4,3,2.
		int[] digit = {0,10,10,10};
		CalcDigit(m, ref digit);
		
		m_MeterDigit[0].SetNumber(digit[0]);
		m_MeterDigit[1].SetNumber(digit[1]);
		m_MeterDigit[2].SetNumber(digit[2]);
		m_MeterDigit[3].SetNumber(digit[3]);
	}
	
	private void SetTime(int t)
	{
		int[] digit = {0,10,10};
		CalcDigit(t, ref digit);
		
		m_SecDigit[0].SetNumber2(digit[0]);
		m_SecDigit[1].SetNumber2(digit[1]);
		m_SecDigit[2].SetNumber2(digit[2]);
	}
	
	private void SetTotalTime(int t)
	{
		int[] digit = {0,10,10};
		CalcDigit(t, ref digit);
		
		m_TotalTimeDigit[0].SetNumber(digit[0]);
		m_TotalTimeDigit[1].SetNumber(digit[1]);
		m_TotalTimeDigit[2].SetNumber(digit[2]);
	}
	
	private void CalcDigit(int t, ref int[] digit)
	{
		if(t <= 0)
			return;

		// The loop stops at the first power of ten above t, so the higher slots keep their start
		// value.
		for(int i = 0; i < digit.Length; ++i)
		{
			int j = t / pow10[i];
			if(j == 0) break;
			
			digit[i]=j % 10;
		}
	}
}
