// Stand-in for Prime31's Twitter Android plugin (TwitterAndroid and TwitterAndroidManager): calls are logged and
// answered as a phone with no Twitter account signed in answers: the login and every post fail. A test may raise
// the events itself through the Raise methods; a raised login or request success withdraws the phone's pending answer.
using System;
using P31RestKit;
using UnityEngine;

public static class TwitterAndroid
{
	const string k_noAccount = "no Twitter account on this device";

	public static void init(string consumerKey, string consumerSecret)
	{
		Debug.Log("TwitterAndroid.init");
		PluginAnswers.Later(TwitterAndroidManager.RaiseTwitterInitialized);
	}

	public static bool isLoggedIn()
	{
		return false;
	}

	public static void showLoginDialog()
	{
		Debug.Log("TwitterAndroid.showLoginDialog: " + k_noAccount);
		PluginAnswers.Later(() => TwitterAndroidManager.RaiseLoginDidFail(k_noAccount));
	}

	public static void postUpdate(string status)
	{
		Debug.Log("TwitterAndroid.postUpdate \"" + status + "\": " + k_noAccount);
		PluginAnswers.Later(() => TwitterAndroidManager.RaiseRequestFailed(k_noAccount));
	}
}

public static class TwitterAndroidManager
{
	public static event Action twitterInitializedEvent;
	public static event Action<string> loginDidSucceedEvent;
	public static event Action<string> loginDidFailEvent;
	public static event Action<object> requestSucceededEvent;
	public static event Action<string> requestFailedEvent;

	public static void RaiseTwitterInitialized() { if (twitterInitializedEvent != null) twitterInitializedEvent(); }
	public static void RaiseLoginDidSucceed(string user) { PluginAnswers.Withdraw(); if (loginDidSucceedEvent != null) loginDidSucceedEvent(user); }
	public static void RaiseLoginDidFail(string error) { if (loginDidFailEvent != null) loginDidFailEvent(error); }
	public static void RaiseRequestSucceeded(object response) { PluginAnswers.Withdraw(); if (requestSucceededEvent != null) requestSucceededEvent(response); }
	public static void RaiseRequestFailed(string error) { if (requestFailedEvent != null) requestFailedEvent(error); }
}
