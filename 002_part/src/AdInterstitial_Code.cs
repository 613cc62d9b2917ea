/*
 * Chooses interstitial and icon ads for the running platform from data in the asset bundles and
 * hands them out in rotation. SetUp must run once the GAMEOVER_AD object can be loaded. It filters
 * both lists through Listup, and until it succeeds the counts are zero and the getters return
 * null. GetNext and GetNext_icon keep their positions in PlayerPrefs, so the rotation continues
 * across sessions.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class AdInterstitial_Code : MonoBehaviour
{

    AdInterstitial_Data m_addata;
    int m_index;
    int m_index_icon;

    Advertisement.Adress[] m_list_use;
    Advertisement.Adress[] m_list_icon_use;
    /// <summary>
    /// 取得はしつつ、、誰が、プラットフォームかを調べ、これを使う人だけにする
    /// </summary>
    void Awake()
    {
        G.AdInterstital_Code = this;
    }

    void Start()
    {
        m_index=0;
        m_index_icon = 0;
    }

    public void SetUp()
    {
        S.Log("AdInterstitial Setup --------------------------------------------------------------");
        UnityEngine.Object obj=null;
        if (G.AssetBundles != null)
        {
            obj = G.AssetBundles.GetObject(AB_ID.GAMEOVER_AD);
        }
        if (obj != null)
        {

            GameObject o = (GameObject)obj;
            S.Log("Found GameOver Ad Data ----------------------------------------------------------");
            m_addata = o.GetComponent<AdInterstitial_Data>();
            if(m_addata){S.Log("Found GameOver Ad Data OK OK ----------------------------------------------------------");}
        }

        if (m_addata != null)
        {
            // The editor counts as Android, so it uses the Android entries; any other platform
            // leaves both lists null.
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
            {
                m_list_use = Listup(RuntimePlatform.Android, m_addata.m_list);
                m_list_icon_use = Listup(RuntimePlatform.Android, m_addata.m_list_icon);
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                m_list_use = Listup(RuntimePlatform.IPhonePlayer, m_addata.m_list);
                m_list_icon_use = Listup(RuntimePlatform.IPhonePlayer, m_addata.m_list_icon);
            }
        }
        
        
    }

    /// <summary>
    /// 共通処理、指定プラットフォーと同一か、ALLなら採用、１つもかかるものがなければnullを返す
    /// </summary>
    /// <returns></returns>
    Advertisement.Adress[] Listup( RuntimePlatform ptfm, Advertisement.Adress[] i_lst)
    {
        // Entries marked ALL are kept on every platform. An entry for one platform is kept only
        // when it matches: Android maps to ANDROID_ONLY and iPhone to IOS_ONLY.
        List<Advertisement.Adress> list = new List<Advertisement.Adress>();
        Advertisement.useType type=Advertisement.useType.NOTUSE;
        if (ptfm == RuntimePlatform.Android) type = Advertisement.useType.ANDROID_ONLY;
        if (ptfm == RuntimePlatform.IPhonePlayer) type = Advertisement.useType.IOS_ONLY;

        if( i_lst!=null && i_lst.Length>0)
        Array.ForEach(i_lst, a => 
        {  
            if (a.useType == Advertisement.useType.ALL || a.useType == type)
            {
                list.Add(a);
            }
        });

        // Returning null instead of an empty array lets each getter handle both cases with one
        // null check.
        if (list.Count == 0)
        {
            return null;
        }
        return list.ToArray();
    }

    public int GetCount()
    {
        if( m_list_use == null) return 0;

        return m_list_use.Length;
    }

    public int GetCount_icon()
    {
        if( m_list_icon_use == null) return 0;

        return m_list_icon_use.Length;
    }

    public Advertisement.Adress GetNext()
    {
        if( m_list_use == null) return null;

        // The index is read back from PlayerPrefs on every call, and a missing key reads as 0.
        // Example: with 3 ads and a stored 4, the call returns ad 1 and stores 5.
        m_index = PlayerPrefs.GetInt("AdvertisementIndex");
        int index = m_index;
        m_index++;
        PlayerPrefs.SetInt("AdvertisementIndex", m_index);
        index = index % m_list_use.Length;

        return m_list_use[index];
    }

    public Advertisement.Adress GetNext_icon()
    {
        if(m_list_icon_use == null || m_list_icon_use.Length == 0) return null;

        // Same rotation as GetNext, kept under its own PlayerPrefs key so icons and interstitials
        // advance independently.
        m_index_icon = PlayerPrefs.GetInt("AdvertisementIndexIcon");
        int index = m_index_icon;
        m_index_icon++;
        PlayerPrefs.SetInt("AdvertisementIndexIcon", m_index_icon);
        index = index % m_list_icon_use.Length;

        return m_list_icon_use[index];
    }

    public string GetJumpURL(Advertisement.Adress ad)
    {
        string url = ad.jump;
        //プラットフォーム依存のURLだったらここに判定をまとめる
        if (Application.platform == RuntimePlatform.IPhonePlayer && ad.jump_ios != null && ad.jump_ios != string.Empty)
		{
			url = ad.jump_ios;
		} 
		return url;
    }

    public string GetAnalyticsmsg(Advertisement.Adress ad)
    {
        // Adds _I on iPhone and _A on Android so the analytics key differs per platform; in the
        // editor the key is returned unchanged.
        string msg = ad.googleanalysis_key;
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            msg += "_I";
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            msg += "_A";
        }
        return msg;
    }
}
