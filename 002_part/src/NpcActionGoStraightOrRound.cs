/*
 * Walks the animated child between a hidden start marker, made at its initial pose, and the hidden
 * goal object, with arrival meaning its position lies inside the current marker's renderer bounds.
 * In one-way mode it stops on the first arrival, which is at the goal; otherwise it swaps targets
 * and goes back and forth. With m_stepBackForBackward set, the return leg is walked backward.
 * OnEnable can shift the start x and the goal x to a random value each time the object is
 * re-enabled.
 */
using UnityEngine;

public class NpcActionGoStraightOrRound : MonoBehaviour {
	public GameObject m_goalObject = null;
	GameObject m_startObject;
	
	GameObject m_npc;
	public bool m_IsAction = false;
	public float m_velocity;
	public bool m_IsOneWay = false;
	public bool m_stepBackForBackward = false;

	[System.Serializable]
	public class startPosXRandomClass {
		public bool isValid = false;
		public bool useOriginalGoal = false;
		public float x_min = -10f;
		public float x_max = 10f;
	}
	public startPosXRandomClass m_startPosXRandom;

	GameObject m_currentTarget;


	Vector3 m_FirstLookAtEuler = Vector3.zero;

	// Use this for initialization
	void Start() {
		m_npc = GetComponentInChildren<Animation> ().gameObject;

		m_startObject = GameObject.CreatePrimitive(PrimitiveType.Cube);
		// The start marker copies the goal's scale, so both arrival zones are the same size.
		m_startObject.transform.localScale = m_goalObject.transform.localScale;
		m_startObject.transform.position = m_npc.transform.position;
		m_startObject.transform.rotation = m_npc.transform.rotation;
		m_startObject.name = "Start";
		m_startObject.transform.parent = this.transform;
		m_startObject.renderer.enabled = false;
		Destroy(m_startObject.collider);

		m_goalObject.name = "Goal";
		m_goalObject.renderer.enabled = false;
		Destroy(m_goalObject.collider);

		m_currentTarget = m_goalObject;
	}

	void OnEnable() {
		float randomX = 0f;
		// OnEnable runs before Start on the first enable, so m_npc is still null then and
		// randomization only happens on later enables.
		if (m_startPosXRandom.isValid && m_npc) {
			randomX = UnityEngine.Random.Range(m_startPosXRandom.x_min, m_startPosXRandom.x_max);
			m_npc.transform.localPosition = new Vector3(randomX, m_npc.transform.localPosition.y, m_npc.transform.localPosition.z);

			// Unless the original goal is kept, the goal moves to the same x, so the path stays
			// parallel to local z.
			if ( ! m_startPosXRandom.useOriginalGoal) {
				m_goalObject.transform.localPosition = new Vector3(randomX, m_goalObject.transform.localPosition.y, m_goalObject.transform.localPosition.z);
			}
		}
	}



	// Update is called once per frame
	void Update () {
		if (m_IsAction) {
			if (m_currentTarget.renderer.bounds.Contains(m_npc.transform.position)) {
				// change target
				if (m_IsOneWay) {
					m_IsAction = false;
					return;
				}

				if (m_currentTarget == m_goalObject) {
					m_currentTarget = m_startObject;
				} else {
					m_currentTarget = m_goalObject;
				}
				// Returning here means movement toward the new target starts on the next frame.
				return;
			}

			// go forward
			if (m_stepBackForBackward == false) {
				GoForward();
			} else {
				if (m_currentTarget == m_goalObject) {
					GoForward();
				} else {
					GoBackward();
				}
			}
		}

	}

	void GoForward() {
		m_npc.transform.LookAt(m_currentTarget.transform.position, Vector3.up);
		float dis = m_velocity * Time.deltaTime;
		Vector3 d = Vector3.forward * dis;
		m_npc.transform.Translate(d);
	}

	void GoBackward() {
		m_npc.transform.LookAt(m_currentTarget.transform.position, Vector3.up);
		// A half turn of PI radians makes the NPC face away from the target, so translating by -d
		// still moves it toward the target.
		m_npc.transform.RotateAroundLocal(Vector3.up, Mathf.PI);
		float dis = m_velocity * Time.deltaTime;
		Vector3 d = Vector3.forward * dis;
		m_npc.transform.Translate(-d);
	}
}
