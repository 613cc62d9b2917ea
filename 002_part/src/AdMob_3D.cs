/*
 * Creates a 320x50 banner one frame after start when the adapter is registered, then hides it
 * through AdManager one second later.
 */
using UnityEngine;
using System.Collections;

public class AdMob_3D : MonoBehaviour 
{
	// Use this for initialization
	IEnumerator Start () 
	{

        if (G.AdMobAndroidAdapterForTD == null)
        {
            yield break;
        }
        yield return null;
        G.AdMobAndroidAdapterForTD.CreateBanner_320x50();
        yield return new WaitForSeconds( 1f );
        AdManager.HideAd();
	}
}
