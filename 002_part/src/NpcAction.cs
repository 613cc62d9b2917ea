/*
 * Holds one NPCACTION and one NPCSTART value as public serialized fields.
 */
using UnityEngine;

public class NpcAction : MonoBehaviour {

	public NPCACTION		m_action;
	public NPCSTART			m_start;

}
