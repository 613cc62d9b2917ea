/*
 * Keeps one pooled copy's whole hierarchy switched on or off as a unit. Activate also revives
 * every CombinedMeshController found underneath, and RestoreWithDeactivation hides the copy and
 * puts it back under save_parent, the pool holder whose children CloneManager hands out.
 */
using UnityEngine;

public class CloneBase : MonoBehaviour {
	public bool isActive = false;
	public GameObject save_parent = null;
	public string original_name;
	public int index;
	public LevelCmn.partEnum part;
	PlatformBase platformbase;

	GameObject[] m_list = null;

	CombinedMeshController[] m_cmcList = null;


	void Start() {
		isActive = true;

		RefreshList();
	}

	public PlatformBase GetPlatformBase() {
		if (platformbase == null) {
			platformbase = this.GetComponent<PlatformBase>();
		}

		return platformbase;
	}


	/// <summary>
	/// The collected objects include this object itself, and children that are inactive at that
	/// moment are missed, because the default GetComponentsInChildren overload skips them.
	/// </summary>
	void RefreshList() {
		Transform[] list = transform.GetComponentsInChildren<Transform>();

		m_list = new GameObject[list.Length];
		for (int i=0; i<list.Length; i++) {
			m_list[i] = list[i].gameObject;
		}

		m_cmcList = GetComponentsInChildren<CombinedMeshController>();
	}


	public void Activate() {
		// CloneManager calls Deactivate right after AddComponent, before Start has run, so the
		// list is built here on first use.
		if (m_list == null) {
			RefreshList();
		}

		foreach (GameObject obj in m_list) {
			#pragma warning disable 618
			obj.active = true;
		}

		foreach (CombinedMeshController cmc in m_cmcList) {
			cmc.Revive();
		}

		isActive = true;
	}


	public void Deactivate() {
		if (m_list == null) {
			RefreshList();
		}

		foreach (GameObject obj in m_list) {
			obj.active = false;
		}
		
		isActive = false;
	}

	public void RestoreWithDeactivation() {
		Deactivate();
		transform.parent = save_parent.transform;
	}

}
