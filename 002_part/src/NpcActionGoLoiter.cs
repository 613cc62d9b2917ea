/*
 * Makes the animated child wander inside the area object's renderer bounds. It walks toward a
 * hidden target cube and moves the cube to a new random spot when it arrives or when a step would
 * leave the area. Colliders are removed and renderers hidden, so only bounds tests matter.
 * Movement runs only while m_IsAction is true.
 */
using UnityEngine;

public class NpcActionGoLoiter : MonoBehaviour {
	public GameObject m_areaObject;

	GameObject m_npc;
	public bool m_IsAction = false;
	public float m_velocity;

	GameObject m_target;

	// Use this for initialization
	void Start() {
		// The object moved is the first child carrying an Animation component.
		m_npc = GetComponentInChildren<Animation> ().gameObject;
		if (m_areaObject.collider != null) {
			Destroy(m_areaObject.collider);
		}
		m_areaObject.renderer.enabled = false;


		m_target = GameObject.CreatePrimitive(PrimitiveType.Cube);
		Destroy(m_target.collider);
		m_target.name = "target";
		m_target.transform.rotation = this.transform.rotation;
		m_target.transform.parent = this.transform;
		m_target.transform.localScale = new Vector3(2f, 2f, 2f);
		m_target.renderer.enabled = false;

		SetTarget();
	}
	
	// Update is called once per frame
	void Update () {
		if (m_IsAction) {
			Vector3 savePos = m_npc.transform.position;
			if (m_target.renderer.bounds.Contains(savePos)) {
				SetTarget();
				return;
			}

			// go forward
			m_npc.transform.LookAt(m_target.transform.position, Vector3.up);
			float dis = m_velocity * Time.deltaTime;
			Vector3 d = Vector3.forward * dis;
			m_npc.transform.Translate(d);

			// The step is undone so the NPC never ends a frame outside the area.
			if (m_areaObject.renderer.bounds.Contains(m_npc.transform.position) == false) {
				// reset
				m_npc.transform.position = savePos;
				
				// get next target
				SetTarget();
			}
		}

	}


	/// <summary>
	/// x and z are drawn between minus and plus the area's half-size and set as the target's local
	/// offset from this object, with y at 0.
	/// </summary>
	void SetTarget() {
		float extentX = m_areaObject.renderer.bounds.extents.x;
		float extentZ = m_areaObject.renderer.bounds.extents.z;
		float x = Random.Range(-extentX, extentX);
		float z = Random.Range(-extentZ, extentZ);

		m_target.transform.localPosition = new Vector3(x, 0f, z);
	}
}
