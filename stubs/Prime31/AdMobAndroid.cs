// Stand-in for Prime31's AdMob Android plugin (AdMobAndroid): calls are logged; no ad is shown. The banner's size and
// place are the project's own AdMobAndroidAd and AdMobAdPlacement enums, which live in the game's assembly, so they
// are taken here as System.Enum.
using System;
using UnityEngine;

public static class AdMobAndroid
{
	public static void init(string publisherId)
	{
		Debug.Log("AdMobAndroid.init");
	}

	public static void createBanner(Enum adType, Enum placement)
	{
		Debug.Log("AdMobAndroid.createBanner " + adType + " " + placement);
	}

	public static void destroyBanner()
	{
		Debug.Log("AdMobAndroid.destroyBanner");
	}

	public static void hideBanner(bool hide)
	{
		Debug.Log("AdMobAndroid.hideBanner " + hide);
	}
}
