/*
 * Plays two animations each time G.V.RunningDistance passes the next multiple of m_period. For
 * that time m_obj is attached to G.V.ExitMan at zero offset. Update checks the distance every
 * frame and starts the Play coroutine, which runs the animations for m_time seconds and then
 * returns m_obj to its saved parent.
 */
using UnityEngine;
using System.Collections;

public class Achieve1000 : MonoBehaviour {

	public float m_period  = 1000.0f;
	public float m_time = 1.0f;
	
	public GameObject m_obj;
	
	public Animation m_animObjBG;
	public Animation m_animObjFE;
	
	float m_target;
	
	// Use this for initialization
	void Start () {
		// The first trigger happens once the distance exceeds one full period, e.g. above 1000
		// with the default.
		m_target =m_period;
		// Both animations are stopped at start so they only run when Play starts them.
		m_animObjBG.Stop();
		m_animObjFE.Stop();
	}
	
	// Update is called once per frame
	void Update () {
		float dis = G.V.RunningDistance;
		
		if( dis > m_target ){
			// The target moves on by only one period per frame. A jump from 900 to 2500 sets the
			// target to 2000 on this frame and to 3000 on the next, so Play starts twice.
			m_target += m_period;
			
			StartCoroutine( Play() );
		}		
	}
	
	IEnumerator Play(){
		
		S.Log("Play");
		
		Transform save_parent;
		
		save_parent = m_obj.transform.parent;
		m_obj.transform.parent = G.V.ExitMan.transform;
		m_obj.transform.localPosition = Vector3.zero;
		
		// One frame passes after reparenting before the animations start.
		yield return new WaitForEndOfFrame();
		
		
		m_animObjBG.Play();
		m_animObjFE.Play();
		
		yield return new WaitForSeconds( m_time );
		
		
		m_animObjBG.Stop();
		m_animObjFE.Stop();
		
		m_obj.transform.parent = save_parent;
		m_obj.transform.localPosition = Vector3.zero;
	
	}
	
}
