/*
 * Holds an inspector-editable array of product name strings and nothing else.
 */
using UnityEngine;

public class ACDLC_ProductsListForSetItem : MonoBehaviour {
	public string[] productNames;
}
