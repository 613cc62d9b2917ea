/*
 * Wraps the Android ad plugin's banner calls. The public creators choose a banner size, then init
 * the plugin and place the banner at the bottom centre. A flag records a live banner so it is
 * created again when the app resumes from pause. Disabling the component destroys the banner and
 * clears the flag.
 */
using UnityEngine;

public class AdMobAndroidAdapterForTD : MonoBehaviour 
{
	private AdMobAndroidAd adType;
	private bool _bannerLive=false;
	
	
	private string adMobPublisherId = "YOUR_ADMOB_PUBLISHER_ID";
	
	
	private AdMobAdPlacement placement = AdMobAdPlacement.BottomCenter;
	
	void Awake() 
	{ 
		G.AdMobAndroidAdapterForTD = this;
	}

    void OnApplicationPause( bool isPaused )
    {
        // display the banner again
        if ( _bannerLive && !isPaused )
            CreateBanner();
    }

    public void CreateBanner_320x50()
    {
        adType = AdMobAndroidAd.phone320x50;
        CreateBanner();
    }

    public void CreateBanner_Smart()
    {
        adType = AdMobAndroidAd.smartBanner;
        CreateBanner();
    }

    private void CreateBanner()
	{
        AdMobAndroid.init( adMobPublisherId );
        AdMobAndroid.createBanner( adType, placement );
		_bannerLive = true;
	}
	
	public void OnDisable()
	{
        AdMobAndroid.destroyBanner();
		
		_bannerLive = false;
	}

    public void HideBanner(bool hide)
    {
        AdMobAndroid.hideBanner(hide);
    }
}
