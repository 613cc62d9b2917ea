/*
 * Draws a trail behind G.V.ExitMan. Each frame, ExitMan's position plus m_addPos is stored in a
 * ring buffer indexed by Time.frameCount. The last m_maxNum entries, oldest first, become the
 * LineRenderer's vertices, and slots not yet written hold NaN.
 */
using UnityEngine;

public class FollowEffect : MonoBehaviour {

	private LineRenderer m_lr;
	private Vector3[] m_lines;
	public int m_maxNum = 15;
	public Vector3 m_addPos = new Vector3( 0, 1.2f, 0 );

	void Start()
	{
		m_lr = GetComponent< LineRenderer >();
		m_lr.SetVertexCount( m_maxNum );
		
		m_lines = new Vector3[ m_maxNum * 3 ];

		for( int i = 0; i < m_lines.Length; i ++ )
		{
			m_lines[ i ] = new Vector3( float.NaN, float.NaN, float.NaN );
		}
	}
	
	void Update()
	{
		int count = Time.frameCount;
		SetPosition( count, ( G.V.ExitMan.transform.position + m_addPos) );

		for( int i = 0; i < m_maxNum; i ++ )
		{
			Vector3 pos = GetPosition( count - m_maxNum + i + 1 );
			// Oldest entries come first, so until m_maxNum frames have been stored this returns at
			// i = 0 and no vertex is set.
			if( float.IsNaN( pos.x ) ) return;
			m_lr.SetPosition( i, pos );
		}
	}

	Vector3 GetPosition( int cnt )
	{
		if( cnt < 0 ) return new Vector3( float.NaN, float.NaN, float.NaN );
		
		int index = cnt % m_lines.Length;

		return m_lines[ index ];
	}

	void SetPosition( int cnt, Vector3 pos )
	{
		int index = cnt % m_lines.Length;
		m_lines[ index ] = pos;
	}

	private void AbortEffect()
	{
		
	}
}
