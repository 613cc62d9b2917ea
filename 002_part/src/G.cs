/*
 * Holds process-wide static state shared across scenes: references to service components, version
 * and mode flags, and small PlayerPrefs-backed settings for input method and audio. AudioReset
 * applies the saved audio choice to the global listener volume.
 */
using UnityEngine;

public class G : MonoBehaviour
{
	public static AdMob AdMob;
	public static AC_InAppBilling AC_InAppBilling;
	public static AssetBundles AssetBundles;
	public static ClientSvcManager AClient;
	public static UserInfoManager UserInfoManager;
	public static AppDriverApp AppDriverApp;
	public static Analytics Analytics;
	public static AdInterstitial_Code AdInterstital_Code;
	public static bool VersionCheckingDone;
	public static string VersionOnServer;
	public static bool NeedUpdate;
	
	public static float ExchangeRateForDistancePoint;
	
	public static bool UseDebugServer;
	
	public static string dlcPlayerCostume;
	
	public static S V;

	public static AdMobAndroidAdapterForTD AdMobAndroidAdapterForTD = null;
	
	public static void SaveInputMethod(inputMethods m){
		PlayerPrefs.SetInt("InputMethod", (int)m);
	}
	
	/// <summary>
	/// Clamps the stored integer into the enum's index range, so a missing or out-of-range value
	/// still yields a member; with three names, 7 becomes 2 and -1 becomes 0.
	/// </summary>
	public static inputMethods LoadInputMethod(){
		return (inputMethods)Mathf.Clamp(PlayerPrefs.GetInt("InputMethod", 0), 0, System.Enum.GetNames(typeof(inputMethods)).Length-1);
	}
	
	public static void SaveAudioOnOff(bool b){

		PlayerPrefs.SetInt("Audio OnOff", b? 1 : 0);
	}
	
	public static bool LoadAudioOnOff(){
		// An unset key defaults to 1, so audio starts on.
		return PlayerPrefs.GetInt("Audio OnOff", 1)==1;
	}
	
	
	
	public static void AudioReset(){
		if (G.LoadAudioOnOff()){
			AudioListener.volume = 1f;
		}else{
			AudioListener.volume = 0f;
		}
	}
	
	
	public static gameMode gameMode;
	public static string CurrentCourseID;
	
}
