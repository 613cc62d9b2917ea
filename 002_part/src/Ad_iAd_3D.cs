/*
 * Looks up the root Ad_iAd component once at start and stores it in G.V.Ad_iAd, ending early if it
 * is missing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 広告兼用ボタンの挙動
/// </summary>
public class Ad_iAd_3D : MonoBehaviour
{
    IEnumerator Start()
    {
        GameObject o = GameObject.Find("/Ad_iAd");
        if (o) G.V.Ad_iAd = o.GetComponent<Ad_iAd>();
        if (G.V.Ad_iAd == null) yield break;

        // 1frame待った方がいい。
        yield return null;
    }
}
