// Stand-in for Prime31's In-App Billing Android plugin (IABAndroid and IABAndroidManager): calls are logged and
// answered as a phone without a billing service answers. Nothing here reports a purchase; only a test's own call to
// a Raise method raises one. Billing support is reported only by the answer to init (unsupported): the store stays shut.
using System;
using System.Collections;
using P31RestKit;
using UnityEngine;

public static class IABAndroid
{
	const string k_unavailable = "billing service unavailable";

	public static void init(string publicKey)
	{
		Debug.Log("IABAndroid.init: " + k_unavailable);
		PluginAnswers.Later(() => IABAndroidManager.RaiseBillingSupported(false));
	}

	public static void purchaseProduct(string productId)
	{
		purchaseProduct(productId, null);
	}

	public static void purchaseProduct(string productId, string developerPayload)
	{
		Debug.Log("IABAndroid.purchaseProduct " + productId + ": " + k_unavailable);
		// Every purchase fails here, a frame later, with the unavailable message; the real plugin
		// hands the product to the billing service, which answers with success, cancellation or
		// failure.
		PluginAnswers.Later(() => IABAndroidManager.RaisePurchaseFailed(productId, k_unavailable));
	}

	public static void restoreTransactions()
	{
		Debug.Log("IABAndroid.restoreTransactions: " + k_unavailable);
		// Restoring always fails here; the real plugin asks the billing service for the user's
		// past purchases and can answer transactionsRestoredEvent.
		PluginAnswers.Later(() => IABAndroidManager.RaiseTransactionRestoreFailed(k_unavailable));
	}

	public static void stopBillingService()
	{
		Debug.Log("IABAndroid.stopBillingService");
	}

	public static void enableLogging(bool enable)
	{
		Debug.Log("IABAndroid.enableLogging " + enable);
	}
}

public static class IABAndroidManager
{
	public static event Action<bool> billingSupportedEvent;
	public static event Action<string, string> purchaseSucceededEvent;
	public static event Action<Hashtable> purchaseSignatureVerifiedEvent;
	public static event Action<string, string> purchaseCancelledEvent;
	public static event Action<string, string> purchaseRefundedEvent;
	public static event Action<string, string> purchaseFailedEvent;
	public static event Action transactionsRestoredEvent;
	public static event Action<string> transactionRestoreFailedEvent;

	internal static void RaiseBillingSupported(bool supported) { if (billingSupportedEvent != null) billingSupportedEvent(supported); }
	public static void RaisePurchaseSucceeded(string a, string b) { if (purchaseSucceededEvent != null) purchaseSucceededEvent(a, b); }
	public static void RaisePurchaseSignatureVerified(Hashtable data) { if (purchaseSignatureVerifiedEvent != null) purchaseSignatureVerifiedEvent(data); }
	public static void RaisePurchaseCancelled(string a, string b) { if (purchaseCancelledEvent != null) purchaseCancelledEvent(a, b); }
	public static void RaisePurchaseRefunded(string a, string b) { if (purchaseRefundedEvent != null) purchaseRefundedEvent(a, b); }
	public static void RaisePurchaseFailed(string a, string b) { if (purchaseFailedEvent != null) purchaseFailedEvent(a, b); }
	public static void RaiseTransactionsRestored() { if (transactionsRestoredEvent != null) transactionsRestoredEvent(); }
	public static void RaiseTransactionRestoreFailed(string error) { if (transactionRestoreFailedEvent != null) transactionRestoreFailedEvent(error); }
}
