/*
 * Counts m_time down while unpaused and writes it to G.V.TimeLeft only when its whole-second value
 * changes. Reaching zero clamps the time to zero, marks a time-out and pauses. SetTime resets and
 * pauses, while AddTime extends the time without changing the pause state.
 */
using UnityEngine;

public class GUITimer : MonoBehaviour 
{
	bool m_timeOut;
	
	float m_time = 90.0f;
	int m_count = -1;
	bool m_pause = true;
	
	// Use this for initialization
	void Start () 
	{
		m_pause = true;
		m_timeOut = false;
		
		G.V.TimeLeft = G.V.GameCmn.m_definedPlayerTimeLimit;
	}
	
	public void TimerStart()
	{
		G.V.TimeLeft = G.V.GameCmn.m_definedPlayerTimeLimit;
	}
	
	void Update () 
	{
		if(m_pause)
		{
			return;
		}
		
		m_time -= Time.deltaTime;
		
		if(m_time <= 0.0f)
		{
			m_timeOut = true;
			m_time = 0.0f;
			m_pause = true;
		}
		
		// Going from 10.2 to 9.98 seconds truncates to 9, which differs from m_count of 10, so
		// TimeLeft becomes 9.
		int time = (int)m_time;
		if(time != m_count)
		{
			m_count = time;
			G.V.TimeLeft = time;
		}
	}

	public void SetPause(bool b)
	{
		m_pause = b;
	}
	
	public bool GetPause()
	{
		return m_pause;
	}

	public bool IsTimeOut()
	{
		return m_timeOut;
	}
	
	public void SetTime(float t)
	{
		m_time = t;
		m_timeOut = false;
		G.V.TimeLeft = t;
		m_pause = true;
	}
	
	public void AddTime(float t)
	{
		m_time += t;
		G.V.TimeLeft = m_time;
	}
	
	public void ClearTimeOut()
	{
		m_timeOut = false;
	}
}
