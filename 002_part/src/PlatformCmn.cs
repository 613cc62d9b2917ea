/*
 * Holds an NPC adjustment vector that PlatformManager fetches at start.
 */
using UnityEngine;

public class PlatformCmn : MonoBehaviour {
	public Vector3 m_npcAdjust;
}
