/*
 * On start, either clears the saved purchase list or makes sure it exists and then writes each
 * test entry's purchase status, so purchases can be set from the inspector.
 */
using UnityEngine;

public class AssetBundlesDlcTest : MonoBehaviour {
	private readonly bool bEnabled = true;
	[System.Serializable] public class Data {
		public string productname;
		public bool testStatus;
	};
	public bool bRequestRestoreDLC;
	public Data[] testList;
	void Start()
	{
		if( ! bEnabled)
			return;

		S.Log (GetType ().ToString () + ".Awake running");
		if( bRequestRestoreDLC) {
			AssetBundles.DiscardAllPurchasedProduct();
		} else {
			bool b= AssetBundles.HasPurchasedProductList_and_Created();

			if( null != testList) {	// テストリストが存在する。設定されたテスト要求によって・・・
				for( int i=0;i < testList.Length; ++i)
				{
					AssetBundles.SaveDlcStatus(testList[i].productname, testList[i].testStatus);
				}
			}
		}
	}
}
