/*
 * Posts a score message to Twitter through the Android Twitter plugin while a waiting panel is
 * shown. SendTwitter hides ads and runs SendTwitter_internal, which starts the plugin, logs in if
 * needed, then formats and posts the message. Afterwards SendTwitter shows success or error on the
 * panel, hides it, invokes the callback and shows ads again. Each stage talks to the plugin
 * through the static TwitterResponse flags: it subscribes callbacks to a plugin event, resets the
 * flags, starts the call, polls isDone once per frame and then unsubscribes. Because those flags
 * are static, every stage and every caller shares them.
 */
using UnityEngine;
using System.Collections;

public class AndroidTwitter : MonoBehaviour {

	public SNS m_SNS;

	private bool m_isWorking = false;

	private string GetCourseName( string id, bool isJapan)
	{
		// Returns the name of the last entry whose id matches, since ForEach keeps going after a
		// match. If no entry matches, it returns the empty string.
		string ret = string.Empty;
		m_SNS.m_courseName.ForEach(
			l=>{
				if (l.id == id)
				{
                if (isJapan)
                {
                    ret = l.jpn;
                }
                else
                {
				    	ret = l.eng;
                }
				}
			}
		);
		return ret;
	}

	/// <summary>
	/// Whichever stage stops SendTwitter_internal, this always hides tw, invokes cb and shows ads
	/// again afterwards.
	/// </summary>
	public IEnumerator SendTwitter( TwitterWaiting tw, System.Action cb, bool isGoalOrDead, string courseID, float value)
	{
		AdManager.HideAd();

		yield return StartCoroutine(SendTwitter_internal( tw, isGoalOrDead, courseID, value));
		// The inner coroutine leaves isSuccess set by the last stage it reached, so an early yield
		// break after a failed or timed-out stage lands in the error branch.
		if (!TwitterResponse.isSuccess)
		{
			// ERROR 

			yield return StartCoroutine( tw.ShowError());
		}
		else
		{
			// OK

			yield return StartCoroutine( tw.ShowSuccess());
		}
		tw.gameObject.active = false;
		cb.Invoke();

		AdManager.ShowAd();
	}

	private IEnumerator SendTwitter_internal( TwitterWaiting tw, bool isGoalOrDead, string courseID, float value)
	{
		m_isWorking = true;
		S.Log( "SendTwitter");

		yield return null;
		tw.gameObject.active = true;

		// Subscribing before Reset and init means a callback raised during init is still recorded.
		TwitterAndroidManager.twitterInitializedEvent += TwitterResponse.okFunc;
		TwitterResponse.Reset();
		TwitterAndroid.init( "TWITTER_CONSUMER_KEY_PLACEHOLDER", "TWITTER_CONSUMER_SECRET_PLACEHOLDER" );
		
		// Only initialization has a deadline: with m_initTimeout 5 and Time.time 10, polling stops
		// at 15 and isSuccess is still false from Reset.
		float timeout = Time.time + m_SNS.m_initTimeout;
		while( !TwitterResponse.isDone && Time.time < timeout)
		{
			yield return null;
		}
		// Unsubscribing keeps a late init event from setting the shared flags during the login or
		// post stage.
		TwitterAndroidManager.twitterInitializedEvent -= TwitterResponse.okFunc;
		if (!TwitterResponse.isSuccess)
		{
			Debug.LogError( "Failed Initialization");
			yield break;
		}


		yield return null;

		// The login dialog is skipped when a session already exists. This wait has no deadline and
		// ends only on the success or fail event.
		if( !TwitterAndroid.isLoggedIn() )
		{
			TwitterAndroidManager.loginDidSucceedEvent += TwitterResponse.okFunc_wMsg;
			TwitterAndroidManager.loginDidFailEvent += TwitterResponse.errorFunc_wMsg;
			TwitterResponse.Reset();
			TwitterAndroid.showLoginDialog();
			while( !TwitterResponse.isDone)
			{
				yield return null;
			}
			TwitterAndroidManager.loginDidSucceedEvent -= TwitterResponse.okFunc_wMsg;
			TwitterAndroidManager.loginDidFailEvent -= TwitterResponse.errorFunc_wMsg;
			if (!TwitterResponse.isSuccess)
			{
				Debug.LogError( "Login Failed "+TwitterResponse.errorMsg);

				yield break;
			}
		}
		// {0} gets the value cut to an int (123.9 becomes 123) and {1} gets the course name.
		// Japanese text is used only when the system language is Japanese, and the goal templates
		// only when isGoalOrDead is true.
		string msg = string.Empty;
		if (isGoalOrDead)
		{
            if (Application.systemLanguage == SystemLanguage.Japanese)
            {
                msg = string.Format(m_SNS.m_Goal_jpnTwitter_msg, (int)value, GetCourseName(courseID, true));
            }
            else
            {
                msg = string.Format(m_SNS.m_Goal_engTwitter_msg, (int)value, GetCourseName(courseID, false));
            }
		}
		else
		{
            if (Application.systemLanguage == SystemLanguage.Japanese)
            {
                msg = string.Format ( m_SNS.m_jpnTwitter_msg, (int) value, GetCourseName(courseID, true));
            }
            else
            {
                msg = string.Format ( m_SNS.m_engTwitter_msg, (int) value, GetCourseName( courseID, false));
            }
		}
		TwitterAndroidManager.requestSucceededEvent += TwitterResponse.okFunc_wObj;
		TwitterAndroidManager.requestFailedEvent += TwitterResponse.errorFunc_wMsg;
		TwitterResponse.Reset();
		TwitterAndroid.postUpdate(msg);
		while (!TwitterResponse.isDone)
		{
			yield return null;
		}
		TwitterAndroidManager.requestSucceededEvent -= TwitterResponse.okFunc_wObj;
		TwitterAndroidManager.requestFailedEvent -= TwitterResponse.errorFunc_wMsg;
		if (!TwitterResponse.isSuccess)
		{
			Debug.LogError( "Post Failed "+TwitterResponse.errorMsg);
			
			yield break;
		}

		// This is reached only when init, login if needed, and post all succeed.
		m_isWorking = false;

	}

	public static class TwitterResponse
	{
		public static bool isDone= false;
		public static bool isSuccess = false;
		public static string errorMsg = null;
		public static string okMsg = null;
		public static object obj = null;
		
		/// <summary>
		/// Each callback sets isDone and isSuccess; the _wMsg and _wObj variants also keep their
		/// argument for the caller to read.
		/// </summary>
		public static System.Action okFunc = ()=>{isDone=true; isSuccess=true;};
		public static System.Action<string> errorFunc_wMsg = s=>{isDone=true; isSuccess=false;errorMsg=s;};
		public static System.Action<string> okFunc_wMsg = s=>{isDone=true; isSuccess=true;okMsg=s;};
		public static System.Action<object> okFunc_wObj = o =>{isDone=true; isSuccess=true;obj=o;};
		
		
		/// <summary>
		/// Only the two flags are cleared; errorMsg, okMsg and obj keep whatever an earlier stage
		/// stored.
		/// </summary>
		public static void Reset()
		{
			isDone = false;
			isSuccess = false;
		}
	}

}
