/*
 * Keeps an iPhone-only object for banner calls. Start removes it on other platforms or when m_use
 * is off, and otherwise keeps it across scene loads so other scripts can find it at the root as
 * /Ad_iAd.
 */
using System;
using UnityEngine;

public class Ad_iAd : MonoBehaviour
{
    public bool m_use;

    private void Start()
    {
        // iPhone以外ではこのクラス自体を削除する。
        if (Application.platform != RuntimePlatform.IPhonePlayer)
        {
            UnityEngine.Object.Destroy(this.gameObject);
            return;
        }

        if (!m_use)
        {
            UnityEngine.Object.Destroy(this.gameObject);
            return;
        }
        DontDestroyOnLoad(this.gameObject);
    }

    private void Start2()
    {
    }

    public void StartBanner()
    {
    }

    public void ShowBanner()
    {
    }

    public void HideBanner()
    {
    }
}
