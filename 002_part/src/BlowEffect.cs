/*
 * Spawns randomly placed, randomly timed effect animations in front of the game camera while
 * m_enabled is set, with ranges and duration read from a BlowEffectManager on the parent. Update
 * starts a Show coroutine whenever none is running, and m_count doubles as the busy flag. Each
 * Show moves one animation's holder under G.V.GAME_CAMERA, plays it, then puts it back under this
 * object.
 */
using UnityEngine;
using System.Collections;

public class BlowEffect : MonoBehaviour {

	[System.NonSerialized]
	public Animation[] m_anim;
	BlowEffectManager m_bem;
	
	float m_minX { get{ return m_bem.m_rangeX; } }
	float m_maxX { get{ return -m_bem.m_rangeX; } }
	float m_minY { get{ return m_bem.m_rangeY; } }
	float m_maxY { get{ return -m_bem.m_rangeY; } }
	
	Transform[] m_list;
	
	[System.NonSerialized]
	public bool m_enabled;
	
	/// <summary>
	/// A value of -1 means idle. Show sets it to a positive duration before its first yield, so
	/// Update starts no second Show while one runs.
	/// </summary>
	[System.NonSerialized]
	public float m_count = -1.0f;

	// Use this for initialization
	void Start () {
		m_bem = transform.parent.GetComponent<BlowEffectManager>();
		m_anim = new Animation[transform.childCount];
		
		for(int i=0;i<transform.childCount;++i){
			// Each child must have a child carrying the Animation. Its parent, the direct child,
			// is the holder that Show moves.
			m_anim[i] = transform.GetChild(i).GetChild(0).animation;
		}
		
		// The list holds this transform as well as every descendant.
		m_list = GetComponentsInChildren<Transform>();
		if(m_list.Length==0){
			Debug.LogError("m_list.Length==0");
		}
		DeactivateAll();
	}
	
	// Update is called once per frame
	void Update () {
		
		if( m_enabled ){
			if( m_count < 0.0f ){
				StartCoroutine( Show() );
			}
		}
		
	}
	
	void DeactivateAll(){
		foreach(Transform t in m_list){
			t.gameObject.active = false;
		}
	}
	
	IEnumerator Show(){
	
		// The descendants are switched back on only if they were deactivated. This object itself
		// is skipped.
		if( ! transform.GetChild(0).gameObject.active ){
			foreach(Transform t in m_list){
				if( t == transform ){}
				else{
					t.gameObject.active = true;
				}
			}
		}
	
		// The integer overload excludes the upper bound, so the index always lies within m_anim.
		int anim_index = Random.Range(0,m_anim.Length);
		
		m_count = Random.Range(0.1f,m_bem.m_time);
		
		Transform anim_parent;
		
		anim_parent = m_anim[anim_index].transform.parent;
		anim_parent.parent = G.V.GAME_CAMERA.transform;
		// The offset is relative to the camera. X and Y fall between plus and minus the manager's
		// ranges, and Z falls between m_minZ and m_maxZ.
		anim_parent.localPosition =
			new Vector3(
				Random.Range( m_minX, m_maxX ),
				Random.Range( m_minY, m_maxY ),
				Random.Range( m_bem.m_minZ, m_bem.m_maxZ )
			);
		anim_parent.LookAt( G.V.GAME_CAMERA.transform.position + m_bem.m_focus );
		m_anim[anim_index].Play();
		
		yield return new WaitForSeconds(m_count);
		
		anim_parent.parent = transform;
		anim_parent.localPosition = Vector3.zero;
		
		m_anim[anim_index].Stop();
		
		m_count = -1.0f;
		
		// If m_enabled was cleared during the wait, everything is hidden again once the animation
		// has been returned.
		if( ! m_enabled ){
			DeactivateAll();
		}
	
	}
	
}
