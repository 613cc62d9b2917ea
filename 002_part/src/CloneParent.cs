/*
 * Marks a pool holder; the flag is set for series holders.
 */
using UnityEngine;

public class CloneParent : MonoBehaviour {
	public bool m_isSeries = false;

	public void SetupSeriesObjs() {
		m_isSeries = true;
	}
}
