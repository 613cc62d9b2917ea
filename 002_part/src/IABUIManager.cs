/*
 * A Unity test screen for Android in-app billing: OnGUI draws two columns of buttons that call
 * IABAndroid to initialize billing, buy test or named products, restore transactions and turn on
 * detailed logs. Start subscribes handlers to IABAndroidManager events, and most of them only log
 * their arguments. The signature-verified handler parses the signedData JSON and walks it with
 * getOrders, which builds a list of OrderData entries that the handler then logs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class IABUIManager : MonoBehaviour
{
	/// <summary>
	/// Holds one order's fields as strings; getOrders converts number values to strings before
	/// storing them.
	/// </summary>
	public class OrderData {
		public string orderId;
		public string productId;
		public string purchaseState;
		/// <summary>
		/// Writes val into the last entry of list, so values always land on the most recently added
		/// order; a null or empty list, or any key other than the three field names, leaves
		/// everything unchanged.
		/// </summary>
		public static void set (string key, string val, ref List<OrderData> list) {
			if(list == null || list.Count == 0) return;
			OrderData o = list[list.Count-1];
			if(key == ("orderId")) o.orderId = val;
			if(key == ("productId")) o.productId = val;
			if(key == ("purchaseState")) o.purchaseState = val;
		}
	}

		// Listens to the IAB events
		void Start()
		{
			// Listen to events for illustration purposes
			IABAndroidManager.billingSupportedEvent += billingSupportedEventCalled;
			IABAndroidManager.purchaseSucceededEvent += purchaseSucceededEventCalled;
			// This is the only handler that reads order data; it parses that data in the method
			// below.
			IABAndroidManager.purchaseSignatureVerifiedEvent += purchaseSignatureVerifiedEventCalled;
			IABAndroidManager.purchaseCancelledEvent += purchaseCancelledEventCalled;
			IABAndroidManager.purchaseRefundedEvent += purchaseRefundedEventCalled;
			IABAndroidManager.purchaseFailedEvent += purchaseFailedEventCalled;
			IABAndroidManager.transactionsRestoredEvent += transactionsRestoredEventCalled;
			IABAndroidManager.transactionRestoreFailedEvent += transactionRestoreFailedEventCalled;
		}
	
	
		private void billingSupportedEventCalled( bool b )
		{
			Debug.Log("NNNNNN BillingSupportedEventCalled b = "+ b);
		}

		private void purchaseSucceededEventCalled( string a, string b ) {
			Debug.Log("NNNNNN purchaseSucceededEvent a="+a+" b="+b);
		}
		
		private void purchaseSignatureVerifiedEventCalled( Hashtable h )
		{
			Debug.Log("NNNNNN [LOG BEGIN] purchaseSignatureVerifiedEvent h = " + h);

			foreach (DictionaryEntry item in h)
			{
				Debug.Log("key = " + item.Key + ", value = " + item.Value);
			}

            // The order JSON is read from the signedData entry, so the table has to contain that
            // key.
            string signedData = h["signedData"].ToString();

			//JSON
			JSONObject j = new JSONObject(signedData);

			// getOrders creates the list only when it meets an orders key, so for JSON without one
			// the list stays null and no orders are logged.
			List<OrderData> accessGetOrders = null;
			getOrders(j, ref accessGetOrders, string.Empty);
			if (accessGetOrders != null)
			{
				accessGetOrders.ForEach(orderData =>
				{
					Debug.Log("NNNNNN orderId = " + orderData.orderId + ", productId = " + orderData.productId + ", purchaseState = " + orderData.purchaseState);
				});
			}

			Debug.Log("NNNNNN [LOG END] purchaseSignatureVerifiedEvent ");			
		}

		/// <summary>
		/// Walks the JSON depth first and logs each object key, then each scalar value, in document
		/// order, stepping through arrays element by element.
		/// </summary>
		void accessData(JSONObject obj){
			switch(obj.type){
			case JSONObject.Type.OBJECT:
				for(int i = 0; i < obj.list.Count; i++){
					string key = (string)obj.keys[i];
					JSONObject j = (JSONObject)obj.list[i];
					Debug.Log(key);
					accessData(j);
				}
				break;
			case JSONObject.Type.ARRAY:
				foreach(JSONObject j in obj.list){
					accessData(j);
				}
				break;
			case JSONObject.Type.STRING:
				Debug.Log("str:"+obj.str);
				break;
			case JSONObject.Type.NUMBER:
				Debug.Log("num:"+obj.n);
				break;
			case JSONObject.Type.BOOL:
				Debug.Log("bool:"+obj.b);
				break;
			case JSONObject.Type.NULL:
				Debug.Log("NULL");
				break;
			}
		}
		
		/// <summary>
		/// Depth-first walk where ikey carries the key whose value is being visited, so each string
		/// or number under orderId, productId or purchaseState goes through OrderData.set. For
		/// {"orders":[{"orderId":"A","productId":"p","purchaseState":0}]} the orders key creates
		/// the list, and the array passes orders on to its object. The orderId key then adds an
		/// entry whose orderId is A, after which productId becomes p and purchaseState becomes 0.
		/// </summary>
		void getOrders(JSONObject obj, ref List<OrderData> list ,string ikey){
			switch(obj.type){
			case JSONObject.Type.OBJECT:
				for(int i = 0; i < obj.list.Count; i++){
					string key = (string)obj.keys[i];
					JSONObject j = (JSONObject)obj.list[i];
						if (key == ("orders")) {
							// A second orders key replaces the list and discards the entries
							// gathered so far.
							list = new List<OrderData> ();
						} else if (key == ("orderId")) {
							// Each orderId key starts a new entry, so the other fields of an order
							// reach that entry only if they come after its orderId; an orderId
							// seen before any orders key adds nothing.
							OrderData oData = new OrderData ();
							if (list != null)
								list.Add (oData);
						}
					ikey = key;
					getOrders(j, ref list, ikey);
				}
				break;
			case JSONObject.Type.ARRAY:
				foreach(JSONObject j in obj.list){
					// Array elements take the key that held the array, so a scalar inside an array
					// is written to the field named by that key.
					getOrders(j, ref list, ikey);
				}
				break;
			case JSONObject.Type.STRING:
				OrderData.set(ikey,obj.str, ref list);
				break;
			case JSONObject.Type.NUMBER:
				OrderData.set(ikey, obj.n.ToString(), ref list);
				break;
			case JSONObject.Type.BOOL:
				Debug.Log(obj.b);
				break;
			case JSONObject.Type.NULL:
				Debug.Log("NULL");
				break;
			}
		}
	
		private void purchaseCancelledEventCalled( string a, string b )
		{
			Debug.Log("NNNNNN purchaseCancelledEvent a="+a+" b="+b);
		}

		private void confirmationFailedEventCalled( string a, string b ) {
			Debug.Log("NNNNNN confirmationFailedEvent a="+a+" b="+b);
		}
		
	
		private void purchaseRefundedEventCalled( string a, string b )
		{
			Debug.Log("NNNNNN purchaseRefundedEvent a="+a+" b="+b);
		}
		
	
		private void purchaseFailedEventCalled( string a, string b )
		{
			Debug.Log("NNNNNN purchaseFailedEvent a= "+a+" b="+b);
		}
		
	
		private void transactionsRestoredEventCalled()
		{
			Debug.Log("NNNNNN transactionsRestoredEvent");
		}
	
		private void transactionRestoreFailedEventCalled( string a)
		{
			Debug.Log("NNNNNN transactionRestoreFailedEvent a="+a);
		}
	
	void OnGUI()
	{
		float yPos = 5f;
		float xPos = 5f;
		// When either screen side is at least 800 pixels, buttons are 320 by 120 instead of 160 by
		// 40.
		float width = ( Screen.width >= 800 || Screen.height >= 800 ) ? 320 : 160;
		float height = ( Screen.width >= 800 || Screen.height >= 800 ) ? 120 : 40;
		// Each yPos += heightPlus inside a Rect moves down before drawing, so on a small screen
		// the left column sits at y = 5, 55, 105, 155 and 205.
		float heightPlus = height + 10;

		if( GUI.Button( new Rect( xPos, yPos, width, height ), "Initialize IAB" ) ) {
			// Replace you base 64 encoded public key string obtained from the Android Developer Portal here 
			string key = "your public key from the Android developer portal here";
			key = "YOUR_BASE64_ENCODED_PUBLIC_KEY";
			IABAndroid.init( key );
		}
		
		// The following test items return the expected product responses from the Android Billing Service and
		// each test should return the expected event. See http://developer.android.com/guide/market/billing/billing_testing.html for more information.
		if( GUI.Button( new Rect( xPos, yPos += heightPlus, width, height ), "Test Purchase" ) )
		{
			IABAndroid.purchaseProduct("android.test.purchased", "my magical payload of extra data");
		}
		
		
		if( GUI.Button( new Rect( xPos, yPos += heightPlus, width, height ), "Test Refund" ) )
			IABAndroid.purchaseProduct("android.test.refunded");
		
		
		if( GUI.Button( new Rect( xPos, yPos += heightPlus, width, height ), "Test Unavailable Item" ) )
			IABAndroid.purchaseProduct("android.test.item_unavailable");
		
		
		if( GUI.Button( new Rect( xPos, yPos += heightPlus, width, height ), "Restore Transactions" ) )
		{
			Debug.Log("NNNNNNNNNN Restore Transaction Start");
			IABAndroid.restoreTransactions();
		}
	
		
		// The second column is right-aligned with a 5-pixel margin and starts again at the top; on
		// a large screen 1280 pixels wide it sits at x = 955.
		xPos = Screen.width - width - 5;
		yPos = 5f;
		if( GUI.Button( new Rect( xPos, yPos, width, height ), "Purchase hat 1" ) )
			IABAndroid.purchaseProduct("toiletdash_hat_001");
		if( GUI.Button( new Rect( xPos, yPos += heightPlus, width, height ), "Purchase hat 2" ) )
			IABAndroid.purchaseProduct("baseball_hat");
		
		if( GUI.Button( new Rect( xPos, yPos += heightPlus, width, height ), "Enable High Details Logs" ) ) {
			IABAndroid.enableLogging( true );
			Debug.LogWarning( "YOU HAVE ENABLED HIGH DETAIL LOGS. DO NOT DISTRIBUTE THE GENERATED APK PUBLICLY. IT WILL DUMP SENSITIVE INFORMATION TO THE CONSOLE!" );
		}
			
			
		if( GUI.Button( new Rect( xPos, yPos += heightPlus, width, height ), "Quit and Crash App (for testing)" ) )
			Application.Quit();
	}

	void OnApplicationQuit()
	{
		// NOTE: if you are developing your game for Samsung devices, you must DISABLE the service connection in OnApplicationQuit
		IABAndroid.stopBillingService();
	}	
}
