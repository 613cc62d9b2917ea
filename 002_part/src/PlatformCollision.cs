/*
 * At Start it records its z offset from PlayerCmn's player position. Each frame it then sets z to
 * the ExitMan transform's z plus that offset, leaving x and y alone.
 */
using UnityEngine;

public class PlatformCollision : MonoBehaviour {
    Transform	m_exitManTransform;
	private float m_delta_z;
	private Vector3 m_past_ExitMan_position					= new Vector3( -99999, -99999, -99999 );
	void Start ()
	{
		m_exitManTransform	= G.V.ExitMan.transform;
		m_delta_z			= transform.position.z - G.V.PlayerCmn.m_3D_playerPosition.z;
	}

	// Update is called once per frame
	void Update ()
	{
		Vector3 pos	= transform.position;
		transform.position	= new Vector3( pos.x, pos.y, m_exitManTransform.position.z + m_delta_z );
	}
}
