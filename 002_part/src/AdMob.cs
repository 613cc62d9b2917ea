/*
 * Persistent banner controller that exists only on Android with m_use set, and forwards show and
 * hide calls to the adapter found among its children.
 */
using UnityEngine;

public class AdMob : MonoBehaviour 
{
    public bool m_use;

	private AdMobAndroidAdapterForTD m_admobTD;

	void Awake () 
	{
        if (Application.platform != RuntimePlatform.Android)
        {
            Destroy(gameObject);
            return;
        }

		// Registered before the m_use check, so a disabled instance is set here and then
		// destroyed.
		G.AdMob = this;

        if( m_use == false)
        {
            Destroy(gameObject);
            return;
        }

		DontDestroyOnLoad (gameObject);
	}

	// Use this for initialization
	void Start () 
	{
		m_admobTD = gameObject.GetComponentInChildren<AdMobAndroidAdapterForTD>();
	}

	public void Show()
	{
		if (m_admobTD)
		{
			m_admobTD.HideBanner(false);
		}
	}

	public void Hide()
	{
		if (m_admobTD)
		{
			m_admobTD.HideBanner(true);
		}
	}
}
