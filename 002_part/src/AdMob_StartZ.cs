/*
 * Calls the adapter's 320x50 banner creation every half second, ten times, skipping calls while no
 * adapter is registered.
 */
using UnityEngine;
using System.Collections;

public class AdMob_StartZ : MonoBehaviour 
{
	// Use this for initialization
	IEnumerator Start () 
	{
       
		int i = 0;
		while (i < 10 )
		{
			yield return new WaitForSeconds(0.5f);
			if (G.AdMobAndroidAdapterForTD)
			{
				G.AdMobAndroidAdapterForTD.CreateBanner_320x50();
			}
			i++;
		}
		yield break;
	}
}
