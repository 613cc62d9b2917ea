/*
 * Repeatedly moves this object from the start mark toward the end mark until it leaves a box
 * around both marks. It then parks at the world origin, waits m_interval seconds and starts again.
 * OnEnable rebuilds the box and starts the Flow coroutine; OnDisable stops it.
 */
using UnityEngine;
using System.Collections;

public class TrainControlNeo : MonoBehaviour {

	public GameObject m_startMark;
	public GameObject m_endMark;
	Vector3 start_pos;
	Vector3 end_pos;

	public float m_bounds_adjustment = 1f;
	Bounds m_bounds;
	public float m_speed = 10f;
	public float m_interval = 0.1f;
	Vector3 m_velocity;

	Vector3 dbg_position;
	public GameObject dbg_boundsbox;

	void Start(){
		Init();
	}

	bool m_init = false;
	/// <summary>
	/// OnEnable runs before Start, so Init is guarded to capture the marks' local positions only
	/// once.
	/// </summary>
	void Init(){
		if(m_init) return;
		m_init = true;

		start_pos = m_startMark.transform.localPosition;
		end_pos = m_endMark.transform.localPosition;
	}

	void OnEnable(){
		Init();

		// Marks at (0,0,0) and (10,0,0) with adjustment 1 give centre (5,0,0) and size (11,1,1),
		// so the object leaves just past x = 10.5.
		Vector3 dis = m_endMark.transform.position - m_startMark.transform.position;
		Vector3 half = dis / 2f;
		Vector3 cente = half + m_startMark.transform.position;
		Vector3 absize = new Vector3(Mathf.Abs(dis.x), Mathf.Abs(dis.y), Mathf.Abs(dis.z));
		m_bounds = new Bounds(cente, absize + Vector3.one * m_bounds_adjustment);

		if(dbg_boundsbox){
			dbg_boundsbox.transform.localScale = m_bounds.size;
			dbg_boundsbox.transform.position = m_bounds.center;
		}

		// Starting by name is what lets StopCoroutine("Flow") in OnDisable stop it.
		StartCoroutine("Flow");
	}

	void OnDisable(){
		StopCoroutine("Flow");
	}

	IEnumerator Flow() {
		// Waits one frame before hiding the marks, whose positions were already read.
		yield return null;

		m_startMark.active = false;
		m_endMark.active = false;
		// Normalised, so m_speed alone sets the distance per second.
		m_velocity = Vector3.Normalize(end_pos - start_pos);

		while(true){
			transform.localPosition = start_pos;
			dbg_position = transform.position;

			while(m_bounds.Contains(transform.position)){
				yield return new WaitForEndOfFrame();
				transform.localPosition += m_velocity * m_speed * Time.deltaTime;
				S.Log(transform.position + "," + m_bounds.Contains(transform.position));
			}
			// Parked at the world origin until the wait ends; the next pass then resets to
			// start_pos.
			transform.position = Vector3.zero;

			yield return new WaitForSeconds(m_interval);
		}
	}

}
