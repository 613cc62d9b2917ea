using UnityEngine;

#if UNITY_EDITOR
using UnityEditor;
#endif



[ExecuteInEditMode]
public class ItemCmn : MonoBehaviour {

	[System.Serializable]
	public class itemDataClass {
		[HideInInspector]
		public string name;
		public itemEnum id;
		public GameObject se_get;
		public GameObject ve_get;
		public float addTime;
		public transitOrderEnum order;
	}

	public GameObject m_item_ve_prefab;


	public itemDataClass[] m_idata = new itemDataClass[0];
}
