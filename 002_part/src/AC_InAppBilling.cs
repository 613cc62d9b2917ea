/*
 * Connects the Android in-app billing plugin to the game. Start attaches handlers to the plugin's
 * static events, StartService initialises billing, and the billing-supported event then sets the
 * usable flag and may start a restore. A verified purchase arrives as a hashtable whose signedData
 * JSON is walked by getOrders into OrderData records. Those records are passed through a stored
 * delegate to IAB_Check_PurchasedPoducts, which grants skill items, starts DLC downloads or
 * unloads products. Callers poll GetStatus, which returns IDLE, REQUESTING, SUCCESS or FAILED and,
 * through its ref parameter, the last error text.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Collections;

/*
 * 
 * 課金処理からコールバックはここに来る
 * 新しく差分ＤＬＣのアイテムが買われたら、DLCを始める
 * 
 */
public class AC_InAppBilling : MonoBehaviour 
{
    /// <summary>
    /// Last request issued, set by IAB_PURCHASE or IAB_RESTORE; when it is RESTORE,
    /// IAB_Check_PurchasedPoducts rebuilds every saved DLC flag after handling the orders.
    /// </summary>
    private Request m_request;
    public enum Request
    {
        NONE,
        PURCHASE,
        RESTORE
    }

    public bool m_use; // false:Disable , true:Enable
    /// <summary>
    /// Turns on the test buttons drawn in OnGUI.
    /// </summary>
    public bool m_gui;

    /// <summary>
    /// Error text returned by GetStatus; only IAB_PURCHASE clears it, so a later success keeps the
    /// previous failure text.
    /// </summary>
    private string m_errormsg = string.Empty;
    /// <summary>
    /// IAB_PURCHASE sets this to REQUESTING, and the plugin callbacks move it to SUCCESS or FAILED;
    /// SUCCESS is set both when the plugin reports success and after the orders are applied.
    /// </summary>
    private Status m_status;
    public enum Status
    {
        IDLE,
        REQUESTING,
        SUCCESS,
        FAILED,
    }

    /// <summary>
    /// Receiver for the parsed order list; SetCallbacks points it at IAB_Check_PurchasedPoducts,
    /// and while it is null the verified orders are only logged.
    /// </summary>
    private Action<List<OrderData>> m_puchaseProductsAction;
    
    /// <summary>
    /// One order from the signed purchase data; every field stays a string, so purchaseState is
    /// compared as the text "0", "1" or "2".
    /// </summary>
    public class OrderData
    {
        public string orderId;
        public string productId;
        public string purchaseState;

        /// <summary>
        /// Writes into the last record in the list, so a value must come after the orderId key that
        /// created its record; other keys are ignored and a null or empty list drops the value.
        /// Example: with records [A, B], set("productId", "x", ref list) changes only B.
        /// </summary>
        public static void set(string key, string val, ref List<OrderData> list)
        {
            if (list == null || list.Count == 0) return;
            OrderData d = list[list.Count - 1];
            if (key == "orderId")
            {
                d.orderId = val;
            }
            if (key == "productId")
            {
                d.productId = val;
            }
            if (key == "purchaseState")
            {
                d.purchaseState = val;
            }
        }

    }
   
    /// <summary>
    /// Set only by the billing-supported event; purchase, restore, order handling and the shop
    /// buttons all depend on it being true.
    /// </summary>
    private bool m_IAB_OK_TO_USE;
    public GUISkin m_skin;

    public bool IsAvailabeToInAppBillingService()
    {
        return m_IAB_OK_TO_USE;
    }
    /// <summary>
    /// 外部に公開するステータス情報
    /// </summary>
    /// <param name="error"></param>
    /// <returns></returns>
    public Status GetStatus(ref string error)
    {
        error = m_errormsg;
        return m_status;
    }  
    
    // Event handling

    //以下は内部処理用
   void billingSupportedEventCalled (bool b)
   {
        S.Log("NNNNNN BillingSupportedEventCalled b = " + b.ToString());
   }

   void purchaseSucceededEventCalled ( string a, string b )
   {
        // Marks the request as done as soon as the plugin reports success, before the verified
        // order data has been processed.
        this.m_status = Status.SUCCESS;
        S.Log("NNNNNN purchaseSucceededEvent a=" + a + " b=" + b);
   }
    
   /// <summary>
   /// Handles verified purchase data: it logs every entry, parses the signedData value as JSON,
   /// collects the orders, and passes the list (null when no orders key was found) to the stored
   /// delegate.
   /// </summary>
   void purchaseSignatureVerifiedEventCalled(Hashtable h)
   {
       S.Log("NNNNNN [S.Log BEGIN] purchaseSignatureVerifiedEvent h = " + h.ToString());
       foreach (DictionaryEntry e in h)
       {
           S.Log("key = " + e.Key + ", value = " + e.Value);
       }

       string sdata = h["signedData"].ToString();
       JSONObject obj = new JSONObject(sdata);
       
       List<OrderData> list = null;
       // The list starts null and is created only when an orders key is reached.
       getOrders(obj, ref list, string.Empty);
       if (list != null)
       {
           list.ForEach(d =>
           {
               S.Log("NNNNNN orderId = " + d.orderId + ", productId = " + d.productId + ", purchaseState = " + d.purchaseState);
           });
       }


       if (m_puchaseProductsAction != null)
       {
           S.LogGUI("CPA", false);
           m_puchaseProductsAction(list);
       }
       else
       {
           S.LogGUI("NoCPA", false);
       }
       
       S.Log("NNNNNN [S.Log END] purchaseSignatureVerifiedEvent ");
   }

   void purchaseCancelledEventCalled ( string a, string b )
   {
       // A cancellation, a failed confirmation, a failed purchase and a failed restore each set
       // FAILED with their own error text; refunds and successful restores only log.
       this.m_status = Status.FAILED;
        this.m_errormsg = "cancelled";
        S.Log("NNNNNN purchaseCancelledEvent a=" + a + " b=" + b);
   }

   void confirmationFailedEventCalled ( string a, string b )
   {
       this.m_status = Status.FAILED;
       this.m_errormsg = "confirm failed";
        S.Log("NNNNNN confirmationFailedEvent a=" + a + " b=" + b);
   }

   void purchaseRefundedEventCalled ( string a, string b )
   {
        S.Log("NNNNNN purchaseRefundedEvent a=" + a + " b=" + b);
   }

   void purchaseFailedEventCalled ( string a, string b )
   {
       this.m_status = Status.FAILED;
       this.m_errormsg = "purchase faild";
        S.Log("NNNNNN purchaseFailedEvent a= " + a +" b=" + b);
   }

   void transactionsRestoredEventCalled ()
   {
        S.Log("NNNNNN transactionsRestoredEvent");
   }

   /// <summary>
   /// This handler and IAB_RESTORE_FAILED are both attached to the restore-failure event, so a
   /// failure sets FAILED and also calls the emergency backup with false.
   /// </summary>
   void transactionRestoreFailedEventCalled ( string a )
   {
       this.m_status = Status.FAILED;
       this.m_errormsg = "restore faild";

        S.Log("NNNNNN transactionRestoreFailedEvent a=" + a);
   }
   

   /////////////////////////////////



   private void accessData(JSONObject obj)
   {
       // Logs a JSON tree depth first: the key of every object member, then each leaf value with a
       // type prefix.
       switch (obj.type)
       {
           case JSONObject.Type.OBJECT:
               for (int i = 0; i < obj.list.Count; i++)
               {
                   string key = (string)obj.keys[i];
                   JSONObject j = (JSONObject)obj.list[i];
                   S.Log(key);
                   accessData(j);
               }
               break;
           case JSONObject.Type.ARRAY:
               foreach (JSONObject j in obj.list)
               {
                   accessData(j);
               }
               break;
           case JSONObject.Type.STRING:
               S.Log("str:" + obj.str);
               break;
           case JSONObject.Type.NUMBER:
               S.Log("num:" + obj.n);
               break;
           case JSONObject.Type.BOOL:
               S.Log("bool:" + obj.b);
               break;
           case JSONObject.Type.NULL:
               S.Log("NULL");
               break;
       }
       
   }
   /// <summary>
   /// Depth-first walk that fills the list. An orders key creates a new list, each orderId key
   /// appends a blank OrderData before its value is visited, and string or number leaves are stored
   /// under their key through OrderData.set. Example:
   /// {"orders":[{"orderId":"a","productId":"p","purchaseState":0}]} gives one record with a, p and
   /// "0".
   /// </summary>
   private void getOrders(JSONObject obj, ref List<OrderData> list, string ikey)
   {
       switch (obj.type)
       {
           case JSONObject.Type.OBJECT:
               for (int i = 0; i < obj.list.Count; i++)
               {
                   string key = (string)obj.keys[i];
                   JSONObject j = (JSONObject)obj.list[i];

                   if (key == "orders")
                   {
                       // A second orders key replaces the list, dropping the records collected so
                       // far.
                       list = new List<OrderData>();
                   }
                   if (key == "orderId")
                   {
                       OrderData d = new OrderData();
                       // An orderId found before any orders key yields a record that is thrown
                       // away, because the list is still null.
                       if (list != null) list.Add(d);
                   }
                   // The current key is passed down by value, so the elements of an array are
                   // stored under the array's own key and sibling members do not affect each
                   // other.
                   ikey = key;
                   getOrders(j, ref list, ikey);
               }
               break;
           case JSONObject.Type.ARRAY:
               foreach (JSONObject j in obj.list)
               {
                   getOrders(j, ref list, ikey);
               }
               break;
           case JSONObject.Type.STRING:
               OrderData.set(ikey, obj.str, ref list);
               break;
           case JSONObject.Type.NUMBER:
               // Numbers are stored as text, so a numeric purchaseState of 0 becomes "0" and
               // matches the string checks in IAB_Check_PurchasedPoducts.
               OrderData.set(ikey, obj.n.ToString(), ref list);
              break;
           case JSONObject.Type.BOOL:
               S.Log(obj.b.ToString());
               break;
           case JSONObject.Type.NULL:
               S.Log("NULL");
               break;
       }

   }

   /// <summary>
   /// Second handler on billingSupportedEvent. It records whether billing is available and, when it
   /// is and AssetBundles.HasPurchasedProductList_and_Created returns false, starts a restore.
   /// </summary>
   private void IAB_Callback_billingSupportedEventCalled(bool b)
   {
       m_IAB_OK_TO_USE = b;

       if (b && AssetBundles.HasPurchasedProductList_and_Created() == false)
       {
           IAB_RESTORE();
       }
   }

   /// <summary>
   /// Applies each order. State "0" either adds skill items, when the item stand recognises the
   /// product, or marks the DLC as bought and starts its download if its saved status is not
   /// already true. States "1" and "2" unload the product. Orders without a productId are skipped.
   /// A null or empty list, or unavailable billing, returns before the status changes.
   /// </summary>
   private void IAB_Check_PurchasedPoducts(List<OrderData> list)
   {
        S.LogGUI("CPP0", false);
       if (m_IAB_OK_TO_USE == false) return;
       if (list == null) return;
       if (list.Count == 0) return;

       S.LogGUI("CPP1", false);
       // Needs a scene object named _startzInit that carries a startzInit component;
       // GameObject.Find returns null when no object has that name.
       startzInit init = GameObject.Find("_startzInit").GetComponent<startzInit>();
       foreach (var o in list)
       {
           if (o.productId == null || o.productId.Length == 0) continue;

           S.LogGUI(o.productId + ":" + o.purchaseState, false);

           if (o.purchaseState == "0")
           {
               
               S.LogGUI("ST0",false);
               PlayerSkill skill;
               int num;

               if (init.ItemStand.Check(o.productId, out skill, out num))//スキルアイテムを買っていたら
               {
                   S.LogGUI("SK",false);
                   ItemBuyManager.AddNumToItem(skill, num);
               }
               else if (AssetBundles.GetDlcStatus(o.productId) == false)//差分DLCを買っていて状況が完了でなかったら
               {
                    S.LogGUI("DL",false);
                   
                   // The status is saved before the download starts, so a repeated product later
                   // in the same list takes the else branch instead of downloading twice.
                   AssetBundles.SaveDlcStatus(o.productId, true);

                   S.Log("IAB_Check_PurchaseProduts>> " + o.productId.ToString());
                   this.StartCoroutine(G.AssetBundles.DownloadManager(o.productId));     
               }
               else
               {
                    S.LogGUI("AH",false);
               }
           }
           else if(o.purchaseState == "1" || o.purchaseState == "2") // 1:Cancel,2Refund,
           {
               S.LogGUI("12",false);
               G.AssetBundles.UnloadManager(o.productId);
           }
           else
           {
               S.LogGUI("?",false);
           }
       }

       // After a restore, all DLC flags are reset and set again only for products in state "0",
       // skill products included, so cancelled or refunded products end up false.
       if (this.m_request == Request.RESTORE)
       {
           AssetBundles.SaveAllDlcStatusToFalse();

           foreach (var o in list)
           {
               if (o.productId == null || o.productId.Length == 0) continue;
               if (o.purchaseState == "0")
               {
                   AssetBundles.SaveDlcStatus(o.productId, true);
               }
           }
       }
       this.m_status = Status.SUCCESS;
   }


   private void IAB_RESTORE_FAILED(string a)
   {
       S.Log("IAB_RESTORE_FAILED");
       // Counterpart of the EmergencyBackupPurchaseList(true) call made when a restore begins.
       AssetBundles.EmergencyBackupPurchaseList(false);
   }
    /// <summary>
    /// コールバック用の関数の割り当て
    /// </summary>
   private void SetCallbacks()
   {
       //課金ストアへの接続が完了した時に呼び出される
       IABAndroidManager.billingSupportedEvent += new System.Action<bool>(billingSupportedEventCalled);
       // Both handlers run in the order they were added, so the log line comes before the flag is
       // set.
       IABAndroidManager.billingSupportedEvent += new System.Action<bool>(IAB_Callback_billingSupportedEventCalled);

       
       m_puchaseProductsAction = new System.Action<List<OrderData>>(IAB_Check_PurchasedPoducts);
       
       IABAndroidManager.purchaseSucceededEvent += new System.Action<string, string>(purchaseSucceededEventCalled);//課金が正常終了した
       IABAndroidManager.purchaseSignatureVerifiedEvent += new System.Action<Hashtable>( purchaseSignatureVerifiedEventCalled);//正常終了した時の課金IDリスト
       IABAndroidManager.purchaseCancelledEvent += new System.Action<string, string>( purchaseCancelledEventCalled);//課金をキャンセルした。

       IABAndroidManager.purchaseRefundedEvent += new System.Action<string, string>(purchaseRefundedEventCalled);
       IABAndroidManager.purchaseFailedEvent += new System.Action<string, string>(purchaseFailedEventCalled);//課金処理が失敗し、購入ＩＤがサーバ登録されなかった

       //////////////////////////////////////////////

       IABAndroidManager.transactionsRestoredEvent += new System.Action(transactionsRestoredEventCalled);//getPurchesesで、正常終了した
       IABAndroidManager.transactionRestoreFailedEvent += new System.Action<string>(transactionRestoreFailedEventCalled);//resStoreで、failed

       // Second handler on the restore-failure event; see transactionRestoreFailedEventCalled.
       IABAndroidManager.transactionRestoreFailedEvent += new System.Action<string>(IAB_RESTORE_FAILED);
   }
    

   private void IAB_INIT()
   {
       // Cleared before init so that nothing uses billing until the plugin raises its
       // billing-supported event.
       m_IAB_OK_TO_USE = false;
       // The key is the five static parts joined in order from 1 to 5, then Base64-decoded and
       // read as ASCII; changing any part or their order changes the key given to the plugin.
       string encodedKey = AC_Key_1.key + AC_Key_2.key + AC_Key_3.key + AC_Key_4.key + AC_Key_5.key;
       string publicKey = System.Text.Encoding.ASCII.GetString(Convert.FromBase64String((encodedKey)));
       S.Log("IAB_INIT");
       IABAndroid.init (publicKey);
   }
    /// <summary>
    /// サービスを終了する
    /// </summary>
    private void IAB_UNINIT()
    {
        IABAndroid.stopBillingService();
    }
    /// <summary>
    /// 外部から呼び出し、購入済みプロダクトリストを更新する
    /// </summary>
    public void IAB_RESTORE()
   {
       // Returns silently while billing is unavailable. Otherwise it backs up and then discards
       // the saved purchase list before asking the plugin to restore, and marks the request as
       // RESTORE so the order handler rebuilds the DLC flags.
       if (m_IAB_OK_TO_USE == false) return;

       S.LogGUI("RESTORE",true);

       AssetBundles.EmergencyBackupPurchaseList(true);
       AssetBundles.DiscardAllPurchasedProduct();
       IABAndroid.restoreTransactions();
       m_request = Request.RESTORE;
   }


    /// <summary>
    /// 外部から呼び出し、指定したアイテムを購入する
    /// </summary>
    /// <param name="id"></param>
   public void IAB_PURCHASE( string id)
   {
       S.Log("Calling IAB_PURCHASE : " + id);
       // While billing is unavailable nothing changes, so GetStatus keeps reporting the previous
       // state.
       if (this.m_IAB_OK_TO_USE == false) return;

       string encodedProductId = id;
       if (!string.IsNullOrEmpty(encodedProductId))
       {
           IABAndroid.purchaseProduct(encodedProductId);
           this.m_status = Status.REQUESTING;
           this.m_errormsg = string.Empty;
           m_request = Request.PURCHASE;
       }
       else
       {
           // A null or empty id fails at once, without calling the plugin.
           this.m_status = Status.FAILED;
           this.m_errormsg = "product id is null";
       }
   }



    ///////////////////////////////////////////////////////

    // INTERNAL OPERATIONS


    void Awake ()
    {
        // The global reference is cleared here and set in Start only when m_use is true, so other
        // code sees null for a disabled instance.
        G.AC_InAppBilling=null;
        m_status = Status.IDLE;
    }
    void Start ()
    {
        m_status = Status.IDLE;

        if (m_use == false)
        {
            
            Destroy(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
            G.AC_InAppBilling = this;
        }
        // Handlers are attached whether or not m_use is true.
        SetCallbacks();
    }

    public void StartService()
    {
        // Billing is initialised only when AC_CheckOfficialDevice.CheckDevice returns true; until
        // then the billing-supported event never sets the usable flag.
        if (AC_CheckOfficialDevice.CheckDevice())
        {
            IAB_INIT();
        }
    }

    public void StopService()
    {
        IAB_UNINIT();
    }

    /// <summary>
    /// それなりのＧＵＩ関連
    /// </summary>
    void OnGUI()
    {
        if (m_gui == false) return;
        GUI.skin = m_skin;

        if (Application.loadedLevel != 1) return;//これはタイトル用のゲームオブジェクトなのでリザルトシーンでは表示させたくない
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            return;
        }

        if (m_IAB_OK_TO_USE)
        {
            GUILayout.BeginArea(new Rect(0, 0, 200, 100));
            if (GUILayout.Button("BUY"))
            {
                IAB_PURCHASE(dlc_reservedProduct.dlcset_1mdl.ToString());
            }
            GUILayout.EndArea();

            GUILayout.BeginArea(new Rect(0, 100, 200, 100));
            if (GUILayout.Button("RESTORE"))
            {
                IAB_RESTORE();
            }
            GUILayout.EndArea();
            // Label-only buttons that show whether the fixed test product has a saved status and
            // whether its DLC object is loaded.
            if (AssetBundles.GetDlcStatus(dlc_reservedProduct.dlcset_1mdl.ToString()) == true)
            {
                GUILayout.BeginArea(new Rect(0, 200, 200, 50));
                if (GUILayout.Button("purchased dlcset_1mdl"))
                {
                }
                GUILayout.EndArea();
            }


            if (G.AssetBundles.GetDlcObject(dlc_reservedProduct.dlcset_1mdl.ToString()) != null)
            {
                GUILayout.BeginArea(new Rect(0, 250, 200, 50));
                if (GUILayout.Button("downloaded dlcset_1mdl"))
                {
                }
                GUILayout.EndArea();
            }
        }
        else
        {
            GUILayout.BeginArea(new Rect(0,0, 200, 200));
            if (GUILayout.Button("Checking Shop open"))
            {
           
            }
            GUILayout.EndArea();
        }
        // Test button that clears the saved purchase list.
        if (AssetBundles.HasPurchasedProductList() == true)
        {
            GUILayout.BeginArea(new Rect(0, 300, 200, 50));
            if (GUILayout.Button("Clear saved purchased List"))
            {
                AssetBundles.ForceToClearPurchasedList();
            }
            GUILayout.EndArea();

        }

        GUILayout.BeginArea(new Rect(0, 350, 200, 50));
        string os = "none";
        
        string sOSVersion = SystemInfo.operatingSystem.ToLower();
        
        if (sOSVersion.Contains("android") == false)
        {
            os = "not Android";
        }
        else
        {
            
            // Takes the first run of digits in the lower-cased OS string as the major version.
            // Example: "android os 4.4.2" reads the digit 4, stops at the dot and gives 4, so the
            // label reports 4 or greater.
            int Aver = 0;
            foreach (var c in sOSVersion)
            {
                if (c >= '0' && c <= '9')
                {
                    Aver = Aver * 10 + int.Parse(c.ToString());
                }
                else if (Aver > 0)
                {
                    break;
                }
            }
            if (Aver >= 4)
            {

                os = "OS is Android 4 or grater";
            }
            else
            {
                os = "OS is Android " + Aver;
            }
           
            
        }

        GUILayout.Button(os);
        GUILayout.EndArea();

        GUILayout.BeginArea(new Rect(0, 400, 200, 50));
        if (GUILayout.Button("MDL:"+SystemInfo.deviceModel))
        {
        }
        GUILayout.EndArea();
        GUILayout.BeginArea(new Rect(0, 450, 200, 50));
        if (GUILayout.Button("NM:" + SystemInfo.deviceName ))
        {
        }
        GUILayout.EndArea();


    }




}
