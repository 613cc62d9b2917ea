/*
 * Holds the interstitial and icon advertisement lists, filters each one in Start to the entries
 * valid for the running platform, and hands entries out in rotation. The rotation position lives
 * in PlayerPrefs, so it carries over between sessions and between instances. On platforms other
 * than Android and iPhone the filtered arrays stay null, GetCount and GetCount_icon report 0, and
 * GetNext or GetNext_icon must not be called.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class AdInterstitial_Data : MonoBehaviour
{
    public Advertisement.Adress[] m_list;
    public Advertisement.Adress[] m_list_icon;

    int m_index;
    int m_index_icon;

    Advertisement.Adress[] m_list_use;
    Advertisement.Adress[] m_list_icon_use;

    private void Start()
    {
        m_index = 0;
        m_index_icon = 0;

        if (Application.platform == RuntimePlatform.Android)
        {
            m_list_use = this.Listup(RuntimePlatform.Android, m_list);
            m_list_icon_use = this.Listup(RuntimePlatform.Android, m_list_icon);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            m_list_use = this.Listup(RuntimePlatform.IPhonePlayer, m_list);
            m_list_icon_use = this.Listup(RuntimePlatform.IPhonePlayer, m_list_icon);
        }
    }

    Advertisement.Adress[] Listup(RuntimePlatform ptfm, Advertisement.Adress[] i_lst)
    {
        List<Advertisement.Adress> lst = new List<Advertisement.Adress>();

        Advertisement.useType type = Advertisement.useType.NOTUSE;
        if (ptfm == RuntimePlatform.Android)
        {
            type = Advertisement.useType.ANDROID_ONLY;
        }
        if (ptfm == RuntimePlatform.IPhonePlayer)
        {
            type = Advertisement.useType.IOS_ONLY;
        }

        // Keeps entries marked ALL or marked with this platform's own value, and drops NOTUSE
        // entries and those for the other platform. For example, ALL, IOS_ONLY, ANDROID_ONLY on
        // Android yields ALL and ANDROID_ONLY, in that order.
        Array.ForEach(i_lst, a =>
        {
            if (a.useType == Advertisement.useType.ALL ||
                a.useType == type)
            {
                lst.Add(a);
            }
        });

        return lst.ToArray();
    }

    public int GetCount()
    {
        if (m_list_use == null)
        {
            return 0;
        }
        return m_list_use.Length;
    }

    public int GetCount_icon()
    {
        if (m_list_icon_use == null)
        {
            return 0;
        }
        return m_list_icon_use.Length;
    }

    public Advertisement.Adress GetNext()
    {
        // Reads the stored counter (0 when the key is absent), saves counter plus one, and wraps
        // the old value by the list length. Stored 7 with 3 entries returns entry 1 and saves 8.
        // An empty list makes the modulo throw, which is why Flow checks GetCount first.
        m_index = PlayerPrefs.GetInt("AdvertisementIndex");
        int index = m_index;
        ++m_index;
        PlayerPrefs.SetInt("AdvertisementIndex", m_index);
        index %= m_list_use.Length;
        return m_list_use[index];
    }

    public Advertisement.Adress GetNext_icon()
    {
        m_index_icon = PlayerPrefs.GetInt("AdvertisementIndexIcon");
        int index = m_index_icon;
        m_index_icon++;
        PlayerPrefs.SetInt("AdvertisementIndexIcon", m_index_icon);
        index %= m_list_icon_use.Length;
        return m_list_icon_use[index];
    }
}
