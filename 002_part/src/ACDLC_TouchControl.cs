/*
 * Each frame, when the first touch ends, casts a ray from m_camera through the release point and,
 * on a hit, optionally sends Touched to the hit object and stores its collider name.
 */
using UnityEngine;

public class ACDLC_TouchControl : MonoBehaviour {
	public Camera m_camera;
	public bool m_sendTouchedMessage = true;
	
	Vector2 m_pos;
	Vector2 m_vpos;
	public string m_hitname;
	
	void Start()
	{
		m_hitname = string.Empty;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Only the first touch counts, and only in the frame it ends; NaN marks a frame with no
		// tap.
		if( Input.touchCount != 0 && Input.GetTouch(0).phase == TouchPhase.Ended )
			m_pos = Input.touches[0].position;
		else
			m_pos = new Vector2(float.NaN, float.NaN);
		if( float.IsNaN(m_pos.x) )
			return;
		// Scales pixels to the viewport range; for example, x 540 on a 1080-wide screen gives 0.5.
		m_vpos = new Vector2 ( m_pos.x / Screen.width, m_pos.y / Screen.height );
		Ray ray = m_camera.ViewportPointToRay ( new Vector3(m_vpos.x, m_vpos.y, 0) ); //カメラからのRayを作成
		RaycastHit hit;
		if ( Physics.Raycast ( ray, out hit ) ) { 
			if( m_sendTouchedMessage )
				hit.collider.gameObject.SendMessage( "Touched", SendMessageOptions.DontRequireReceiver );
			// A miss leaves the previous name in place.
			m_hitname = hit.collider.name;
		}
	}
}
