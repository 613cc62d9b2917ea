/*
 * Finds the root Ad_iAd component, waits one frame, then asks it to show its banner; if the object
 * or component is missing, the coroutine ends without doing anything.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// AdiAd広告用のUI
/// </summary>
public class Ad_iAd_startZ : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        StartCoroutine(Flow());
    }

    IEnumerator Flow()
    {
        Ad_iAd apScr = null;

        GameObject o = GameObject.Find("/Ad_iAd");
        if (o) apScr = o.GetComponent<Ad_iAd>();
        if (apScr == null) yield break;

        yield return null;

        S.Log("Ad_iAd_startZ call StartBanner");
        apScr.ShowBanner();
    }
}
