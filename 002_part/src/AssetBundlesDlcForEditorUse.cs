/*
 * Holds a serialized array of bundle entries on a component, with no runtime logic.
 */
using UnityEngine;

public class AssetBundlesDlcForEditorUse : MonoBehaviour {
	public AssetBundles.Data[] dlcList;
}
