/*
 * Controls background music on an AudioSource: it switches the music on or off and stores that in
 * PlayerPrefs, fades the volume to zero and stops it, or restores the starting volume and plays.
 */
using UnityEngine;
using System.Collections;

public class AudioOnOff : MonoBehaviour {
	private AudioSource m_as;

	private bool m_bgmOnOff;
	private float m_defaultVolume;

	public float m_fadein_time = 1.0f;

	void Start () {
		m_as = GetComponent<AudioSource> ();
		m_bgmOnOff = true;
		m_as.enabled = m_bgmOnOff;
		m_defaultVolume = m_as.volume;
		m_as.Stop ();
	}

	public void SetBgmOnOff(bool onOff)
	{
		m_as.enabled = onOff;
		m_bgmOnOff = m_as.enabled;
		PlayerPrefs.SetInt("BGM", m_bgmOnOff ? 1:0);
	}

	public bool GetBgmOnOff()
	{
		// Calls made before Start fetch the AudioSource here. Whenever G.V exists with the debug
		// screen off, on is reported regardless of the source.
		if( null == m_as) {
			m_as = GetComponent< AudioSource>();
		}
		if( null != G.V && false == G.V.bDebugScreen)
		{
			return true;
		}
		return m_as.enabled;
	}

	public void Fadein()
	{
		StartCoroutine (Fadein_cr ());
	}

	IEnumerator Fadein_cr()
	{
		// Volume drops per second so that the full default volume reaches zero in m_fadein_time;
		// for example, 0.8 over 2 seconds is 0.4 per second.
		float	diff	= m_defaultVolume / m_fadein_time;
		while (m_as.volume>0.0f) {
			float v_next = m_as.volume - diff*Time.deltaTime;
			if( v_next > 0.0f) {
				m_as.volume = v_next;
			} else {
				m_as.volume = 0.0f;
			}
			yield return null;
		}
		
		m_as.Stop ();
	}
	public void Reset()
	{
			m_as.volume = m_defaultVolume;
			m_as.Play ();
	}
}
