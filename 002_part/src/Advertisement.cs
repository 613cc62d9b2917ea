/*
 * Declares the serialized advertisement entry and the platform filter that AdInterstitial_Data
 * uses; the component itself has no behaviour.
 */
using UnityEngine;
using System;

public class Advertisement : MonoBehaviour
{
    AdInterstitial_Data m_add;

    [Serializable]
    public class Adress
    {
        public useType useType;
        public Texture tex;
        public string jump;
        public string jump_ios;
        public string googleanalysis_key;
    }
    
    /// <summary>
    /// Listup keeps ALL and the running platform's value, so NOTUSE entries are never handed out on
    /// Android or iPhone.
    /// </summary>
    public enum useType
    {
        NOTUSE,

        ALL,

        // Android端末のみ
        ANDROID_ONLY,

        // iOS端末のみ
        IOS_ONLY,
    };
}
