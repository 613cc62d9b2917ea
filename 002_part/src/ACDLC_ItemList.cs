/*
 * Holds an inspector-editable array of entries, each with a product name, file name and use type.
 */
using UnityEngine;

public class ACDLC_ItemList : MonoBehaviour {
	[System.Serializable] public class Data {
		public string productName;
		public string fileName;
		public AssetBundles.UseType useType;
	};
	public Data[] list;
}
