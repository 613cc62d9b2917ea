/*
 * Plays the child objects as a flipbook. While shown, every m_waittime seconds the current child
 * moves away and the next one is placed at the first child's original local position. Hide moves
 * all of them to world z = -500.
 */
using UnityEngine;
using System.Collections.Generic;


public class FocusLineControler : MonoBehaviour
{
    float m_count = 0.0f;
	int m_change = 0;
	bool m_show = false;
	List<GameObject> m_lines = new List<GameObject>();
	Vector3 m_save_position = Vector3.zero;

	public float m_waittime = 0.1f;

	void HideLine(GameObject o)
	{
		o.transform.position = Vector3.forward * -500f;
	}

	void ShowLine(GameObject o)
	{
		o.transform.localPosition = m_save_position;
	}

	void Start()
	{
		for( int i = 0; i < transform.childCount; i++)
		{
			m_lines.Add( transform.GetChild( i ).gameObject );
		}
		// Needs at least one child; every shown child reuses this position.
		m_save_position = m_lines[0].transform.localPosition;

        // The larger ratio to 800x480 wins: at 1280x720 that is max(1.5, 1.6) = 1.6.
        float ratioW = BugFix.V.ScreenWidth / 800.0f;
        float ratioH = BugFix.V.ScreenHight / 480.0f;
        float ratio = Mathf.Max(ratioH, ratioW);

        transform.localScale *= ratio;
        Hide();
	}

    [ContextMenu("Show")]
	public void Show(){
		m_show = true;
	}

	public void Hide(){
		m_lines.ForEach( (o) => { HideLine( o ); } );
		m_show = false;
	}


	void Update()
	{
		if( m_show == false ) return;
		
		m_count -= Time.deltaTime;
		if( m_count > 0.0f ) return;
		
		m_count = m_waittime;

		HideLine( m_lines[ m_change ] );
		m_change ++;
		m_change %= m_lines.Count;
		ShowLine( m_lines[ m_change ] );

	}
}
