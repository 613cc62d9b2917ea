/*
 * Downloads asset bundles and tracks which downloadable products have been purchased. On start the
 * component registers itself globally, fetches a JSON version file to choose the cache version and
 * decide whether the app needs an update, then loads each required bundle. When the item-list
 * bundle arrives, it builds DLC entries from that list and loads each purchased one. Purchase
 * status lives in a static set that is mirrored into PlayerPrefs under a key derived from the app
 * version and loaded lazily on first query. Set products expand into their linked products when
 * they are loaded, unloaded or discarded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using P31RestKit;

// ------------------------------------------------------------------------------------

public class AssetBundles : MonoBehaviour { // 全端末共通同じ動きをするのでシングルトン
	/// <summary>
	/// MUSTHAVE entries are downloaded in Start. NOTUSE entries may hold an object, but both
	/// getters return null for them. A loaded DLC_SET object carries a list of linked product
	/// names.
	/// </summary>
	public enum UseType {
		NOTUSE,
		MUSTHAVE,
		DLC_PlayerSkin,
		DLC_SET,
	};
	[Serializable]
	public class Data {
		public string comment; // use for editor only

		public AB_ID abId;
		public string dlcProductName;
		public string filename;
		public UnityEngine.Object obj;
		public string options;

		public string AssetPath_editorUseOnly; // for Editor Use
		public bool DoNotCreate_inEdtior; // for Editor Use

		public string	editorError; // Made in EditorMode
		public string	runningError; // Made in RuntimeMode

		public UseType useType;
	};

	// ------------------------------------------------------------------------------------
	public URLMODE	m_urlMode;
	/// <summary>
	/// Looked up by abId and configured in the inspector.
	/// </summary>
	public Data[] m_items;
	/// <summary>
	/// Built at runtime from the item-list bundle and looked up by dlcProductName; it stays null
	/// until that bundle has loaded.
	/// </summary>
	public Data[] m_dlcItems;

	/// <summary>
	/// Shared by the version fetch and every bundle download; Start reads its error right after
	/// GetVersionOnServer, so that request must still be held here at that point.
	/// </summary>
	private WWW m_download;
	private bool m_error;
	/// <summary>
	/// Passed to LoadFromCacheOrDownload, so a cached bundle stored under a different version
	/// number is fetched again.
	/// </summary>
	private int m_cacheVersion;

	/// <summary>
	/// Null means the list has not been loaded yet or has been cleared; CheckPurchasedList fills it
	/// from PlayerPrefs only when the key exists.
	/// </summary>
	private static HashSet<string> s_purchasedList;
	/// <summary>
	/// Holds the raw saved string between a save and a restore call; null means no backup is
	/// pending.
	/// </summary>
	private static string s_emergencyBackupPurchasedList;

	public static URLMODE s_urlMode = URLMODE.AUTO; // Default Is publshed URLMODE

	// ------------------------------------------------------------------------------------
	void Awake()
	{
		// Download_sub skips any entry whose obj is already set, so values left in the inspector
		// are cleared first.
		Array.ForEach( m_items, (AssetBundles.Data m) => 
		                {
			m.obj = null;
		});
		G.AssetBundles = this;
		s_urlMode = m_urlMode;
	}

	IEnumerator Start()
	{
		S.Log ("Asset Bundles runs");
		DontDestroyOnLoad (gameObject);
		m_error = false;

			// get cache call
		yield return StartCoroutine (GetVersionOnServer ());
		// Set before the update check, so anything waiting on it proceeds even when an update is
		// required.
		G.VersionCheckingDone = true;
		if( G.NeedUpdate)
		{
			S.Log("Without update. Cannot get items and othres.");
			yield break;
		}


		if (m_download.error != null || m_error) {
			Array.ForEach (m_items, (AssetBundles.Data i) => {
				i.editorError = i.runningError = "Version File not Availble. Files on The Server are untrusted.";
			});
			S.Log ("Version File not Availble. Files on The Server are untrusted. So, we use Cache instead of it");
		}

		// Begginning.
		Array.ForEach (m_items, (AssetBundles.Data i) => {
			// Clears every entry's error text before loading; Download_sub then writes each
			// entry's result.
			i.editorError = i.runningError = string.Empty;
		});
		foreach (var i in m_items)
		{
			S.Log("AssetBundles:Start:LoadItem: " + i.abId.ToString());

			if (i.useType == UseType.MUSTHAVE) {
				yield return StartCoroutine (Download(i.abId));
			}
			// If the item-list download failed, obj is null, no DLC entries are built, and every
			// lookup by product name returns null.
			if (i.abId == AB_ID.DLC_ITEMLIST && i.obj != null) {
				ACDLC_ItemList ail = ((GameObject)i.obj).GetComponent<ACDLC_ItemList>();
				ACDLC_ItemList.Data[] list = ail.list;
				m_dlcItems = new AssetBundles.Data[list.Length];
                int j = 0;
				foreach (var dd in list)
				{
					var d=new Data(){ comment = ail.name+":"+dd.productName,abId = AB_ID.DLC_ITEM, dlcProductName = dd.productName, filename = dd.fileName, useType = dd.useType };
					m_dlcItems [j] = d;
					j++;
				}
				foreach (var dlc_i in m_dlcItems) {
					// DownloadManager returns at once for unpurchased products, so only purchased
					// ones are loaded, one after another.
					yield return StartCoroutine (DownloadManager (dlc_i.dlcProductName));
				}
			}
		}
	}

	IEnumerator GetVersionOnServer()
	{
		S.Log ("Asset Bundles runs start of GetVersion");
		m_cacheVersion = PlayerPrefs.GetInt ("CacheVersion", 0);

		/*---- Get Version */
		string adr = ND.GetVersionURL() + "?time=" + Guid.NewGuid();
		m_download = new WWW(adr);
		yield return m_download;
		if (m_download.error == null) {
		} else {
			m_error = false;
			S.Log ("Asset Bundles runs error cannot find file");
			// On this path G.VersionOnServer and G.NeedUpdate are left unchanged, and
			// m_cacheVersion keeps the stored value.
			yield break;
		}
		string ver = string.Empty;

		string json = m_download.text;

		Hashtable ht = (Hashtable)MiniJSON.jsonDecode(json);
		if (ht != null) {
			m_cacheVersion =	int.Parse((string)ht["CacheVersion"]);
			// For example, stored 3 and server 4 clears Unity's download cache and stores 4, so
			// every bundle is downloaded again.
			if (PlayerPrefs.GetInt ("CacheVersion", 0) != m_cacheVersion) {
				Caching.CleanCache ();
				PlayerPrefs.SetInt ("CacheVersion", m_cacheVersion);
				S.Log ("Clean Cache");
			}
			S.Log ("Chache Version =" + m_cacheVersion);
			ver = (string)ht ["AndroidLatestVersion"];
		}
		G.VersionOnServer = ver;

		// - バージョンが上がっていたら アップデート。

		string thisAppVersion = VersionAndroid.Version;
		G.NeedUpdate = false;
		// An empty, missing or non-numeric server version skips the check, leaving NeedUpdate
		// false.
		if (G.VersionOnServer != null && G.VersionOnServer.Length > 0 && char.IsDigit (G.VersionOnServer [0])) {
			if (CGameVersionCheck.CheckVersions (thisAppVersion , G.VersionOnServer) == CGameVersionCheck.CHECK_RESULT.OLD_VER) {
				G.NeedUpdate = true;
			}
		}
		
		S.Log ("#  This App Version : " + thisAppVersion + ", Version On Server :" + ver + " -> " + ((G.NeedUpdate) ? "Needs Update" : "Not Need Update"));
		S.Log ("Asset Bundles runs end of GetVersion");
	}

	// ------------------------------------------------------------------------------
	// ダウンロード関連

	// ------------------------------------------------------

	public void StartCoroutineDownloadManager(string id)
	{
		S.Log (GetType () + "StartCoroutineDownloadManager");
		StartCoroutine (DownloadManager (id));
	}

	/// <summary>
	/// Runs only for purchased products. After the download, a loaded DLC_SET also marks each of
	/// its linked products as purchased and loads any of them not yet in memory.
	/// </summary>
	public IEnumerator DownloadManager(string id)
	{
		S.LogGUI ("Download:" + id);
		bool dlcp = GetDlcStatus (id);
		if (!dlcp) {
			S.Log ("Not Purchased! Download cancelled");
			yield break;
		}

		yield return StartCoroutine (LoadDLC_Force (id));	// Always Download in APP Starting.

			// Else Process
		Data dlc_i = Find (id);	// d_i is a prot
		if (dlc_i != null && dlc_i.useType == UseType.DLC_SET && dlc_i.obj != null) {	// Dlc is productsLinked Products List
			ACDLC_ProductsListForSetItem apls = ((GameObject)dlc_i.obj).GetComponent<ACDLC_ProductsListForSetItem>();
			foreach (var pn in apls.productNames)
			{
				Data dpn = Find (pn);
				SaveDlcStatus(dpn.dlcProductName, true);
				if( dpn.obj==null)
				{
					yield return StartCoroutine(LoadDLC_Force(dpn.dlcProductName));
				}
			}
		}
	}
	/// <summary>
	/// Clears the purchase flags of a set's linked products and then the product itself; loaded
	/// objects stay in memory until DiscardDLC is called.
	/// </summary>
	public void UnloadManager(string id)
	{
		Data dlc_i = Find (id);	// d_i is a prot
		if (dlc_i.useType == UseType.DLC_SET && dlc_i.obj != null) {	// Dlc is productsLinked Products List
			ACDLC_ProductsListForSetItem apls = ((GameObject)dlc_i.obj).GetComponent<ACDLC_ProductsListForSetItem>();
			foreach (var pn in apls.productNames)
			{
				Data dpn = Find (pn);
				SaveDlcStatus(dpn.dlcProductName, false);
			}
		}
		SaveDlcStatus(id, false);
	}

	public IEnumerator LoadDLC_Force(string id)
	{	// Always Download Now
			yield return StartCoroutine(Download(id));
	}

	/// <summary>
	/// Linear search returning the first entry with a matching product name, or null before the DLC
	/// list exists.
	/// </summary>
	private Data Find(string pn)
	{
		if( m_dlcItems == null) return null;
		foreach (var d in m_dlcItems) {
			if( d.dlcProductName == pn)
			{
				return d;
			}
		}
		return null;
	}

	private Data Find(AB_ID id)
	{
		foreach (var d in m_items) {
			if( d.abId == id)
			{
				return d;
			}
		}
		return null;
	}

	private string GetPlatform1Chr()
	{
		return "A";
	}

	IEnumerator Download(string productname)
	{
		S.Log ("Download > " + productname);
		var d = Find (productname);
		yield return StartCoroutine (Download_sub (d));
	}
	IEnumerator Download(AB_ID id)
	{
		S.Log ("Download > " + id.ToString());
		var d = Find (id);
		yield return StartCoroutine (Download_sub (d));
	}
	/// <summary>
	/// Does nothing for a null entry or one already loaded. For a filename of skin01, the address
	/// becomes the server URL followed by /A/skin01.unity3d.
	/// </summary>
	IEnumerator Download_sub(Data d)
	{
		if (d == null) yield break;
		if (d.obj != null) {
			S.Log(d.dlcProductName + " Alrady loaded");
			yield break;
		}
		
		// - - AssetBundles Load
		string adr1 = ND.GetServerURL() + "/" + GetPlatform1Chr() + "/" + d.filename + ".unity3d";

		m_download = WWW.LoadFromCacheOrDownload(adr1, m_cacheVersion);
		yield return m_download;

		if (m_download.error != null || ( m_download.assetBundle == null)) {
			d.runningError = DateTime.Now.ToShortTimeString() + " Not Found ";
			S.Log ("Not Found :" + adr1 + " err = " + (m_download.error == null ? "no error" : m_download.error));
			d.obj = null;
		} else {
			// Only the main asset is kept; Unload(false) releases the bundle but leaves the loaded
			// asset alive. If there is no main asset, obj stays null.
			if (m_download.assetBundle.mainAsset != null) {
				d.obj = m_download.assetBundle.mainAsset;
				d.runningError = DateTime.Now.ToShortTimeString() + "<OK>";
				S.Log ("<OK>:" + adr1);
			}
			m_download.assetBundle.Unload(false);
		}
		// The request is disposed and dropped after each bundle, so m_download is null between
		// downloads.
		m_download.Dispose();
		m_download = null;
	}

	//--------------------------------------------------------------------
	public void DiscardDLC(string id)
	{
		Data d = Find (id);
		if (d != null) {
			if (d.obj != null && d.useType == UseType.DLC_SET) {
				ACDLC_ProductsListForSetItem pl = ((GameObject)d.obj).GetComponent<ACDLC_ProductsListForSetItem>();
				foreach (var pn in pl.productNames)
				{
					Data e = Find (pn);
					if (e != null) {
						if (e.obj != null) {
							UnityEngine.Object.Destroy (e.obj);
						}
						e.obj = null;
					}
				}
			}
			UnityEngine.Object.Destroy (d.obj);
			d.obj = null;
		}
	}

	/// <summary>
	/// Returns the object only when it is loaded, not NOTUSE, and still purchased, so unregistering
	/// a product hides it without destroying it.
	/// </summary>
	public UnityEngine.Object GetDlcObject(string id)
	{
		Data d = Find (id);
		if (d != null) {
			if (d.obj != null) {
				if (d.useType == UseType.NOTUSE)
					return null;
				if(!GetDlcStatus(id))
				{
					return null;
				}
				return d.obj;
			}
		}
		return null;
	}
	/// <summary>
	/// Unlike GetDlcObject, this applies no purchase check.
	/// </summary>
	public UnityEngine.Object GetObject(AB_ID id)
	{
		Data d = Find (id);
		if (d != null) {
			if (d.obj != null) {
				if (d.useType == UseType.NOTUSE)
					return null;
				return d.obj;
			}
		}
		return null;
	}

	// --------------------------------------------------------------


	public static void SaveDlcStatus(string productname, bool b)
	{
		S.Log ("SaveDlcStatus (" + productname + "):" + b);
		if (b) {
			RegisterPurchasedProduct(productname);
		} else {
			UnRegisterProduct(productname);
		}
	}
	public static bool GetDlcStatus(string productname)
	{
		return IsPurchased (productname);
	}

	public static void SaveAllDlcStatusToFalse()
	{
		ClearPurchasedList ();
	}

	public static string s_savepurchasedlistname {
		get
		{
			// For version 1.2.3 the key is purchasedProductList1_2_3, so each app version reads
			// its own list.
			return "purchasedProductList" + VersionAndroid.Version.Replace ('.', '_');
		}
	}

	/// <summary>
	/// Loads from storage only once, and only if the key exists; otherwise the set stays null.
	/// </summary>
	private static void CheckPurchasedList()
	{
		if (PlayerPrefs.HasKey (s_savepurchasedlistname)) {
			if(s_purchasedList == null)
			{
				S.Log ("Load purchased Product List");
				s_purchasedList = Utility.loadToMemory(s_savepurchasedlistname);
				S.Log("Load Purchased List : " + PlayerPrefs.GetString (s_savepurchasedlistname));
			}
		}
	}

	/// <summary>
	/// The HashSet ignores duplicates, and the whole set is written back to storage on every call.
	/// </summary>
	private static void RegisterPurchasedProduct(string productname)
	{
		S.Log ("RegisterPurchasedProduct : " + productname);
		CheckPurchasedList ();
		if (s_purchasedList == null) {
			s_purchasedList = new HashSet<string>();
		}
		s_purchasedList.Add (productname);
		Utility.saveToMemory (s_savepurchasedlistname, s_purchasedList);
	}

	private static void ClearPurchasedList()
	{
		s_purchasedList = null;
		Utility.saveToMemory (s_savepurchasedlistname, null);
	}

	/// <summary>
	/// Removes only the stored key; the in-memory set keeps answering IsPurchased until it is
	/// cleared.
	/// </summary>
	public static void ForceToClearPurchasedList()
	{
		PlayerPrefs.DeleteKey (s_savepurchasedlistname);
	}

	private static bool IsPurchased(string productname)
	{
		CheckPurchasedList ();
		if (s_purchasedList == null)
			return false;
		return s_purchasedList.Contains (productname);
	}

	/// <summary>
	/// The removal happens in memory only; the stored list is rewritten on the next register or
	/// clear.
	/// </summary>
	private static void UnRegisterProduct(string productname)
	{
		CheckPurchasedList ();
		if (s_purchasedList == null) {
			S.Log("Unexpected:s_purchasedList Not Exist");
		} else {
			s_purchasedList.Remove (productname);
		}
	}

	/// <summary>
	/// When the key is absent, writes the current set, which may be null, so the key now exists,
	/// and returns false to show it was just created.
	/// </summary>
	public static bool HasPurchasedProductList_and_Created()
	{
		bool bret = PlayerPrefs.HasKey (s_savepurchasedlistname);
		S.Log ("HasPurchasedProductList_and_Created returned :" + bret.ToString ());
		if (bret) {
			return true;
		} else {
			CheckPurchasedList ();
			Utility.saveToMemory (s_savepurchasedlistname, s_purchasedList);
			return false;
		}
	}

	public static bool HasPurchasedProductList()
	{
		bool bret = PlayerPrefs.HasKey (s_savepurchasedlistname);
		return bret;
	}

	[ ContextMenu("Log Purchased Product List")]
	public void LogPurchasedProductList()
	{
		S.Log ("LogPurchasedProductList");
		foreach (String s in s_purchasedList) {
			S.Log (s);
		}
	}

	// -------------------------------------------------
	// if app has been destroyed by GameCenter Login, it should be reset.
	public static void DiscardAllPurchasedProduct()
	{
		S.Log ("DiscardAllPurchasedProduct");
		CheckPurchasedList ();
		ClearPurchasedList ();
	}
	/// <summary>
	/// True copies the raw stored string. False writes it back if a copy exists and nulls the set
	/// so that the next query reloads from the restored value.
	/// </summary>
	public static void EmergencyBackupPurchaseList(bool SaveOrRestore)
	{
		if (SaveOrRestore) {
			s_emergencyBackupPurchasedList = PlayerPrefs.GetString (s_savepurchasedlistname);
		} else {
			if( null != s_emergencyBackupPurchasedList) {
				PlayerPrefs.SetString( s_savepurchasedlistname, s_emergencyBackupPurchasedList);
				s_emergencyBackupPurchasedList = null;
				s_purchasedList = null;
			}
		}
	}

}
