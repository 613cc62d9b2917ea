/*
 * Renames itself G_ plus a class-wide count and runs a one-shot state machine that each OnEnable
 * resets. The trashcan shows itself and plays Stable_01, then becomes ready once that clip stops.
 * On the first trigger while ready, unless the player behavior is WEAKEN, it activates ItemBox and
 * plays its animation if it has one, then stops reacting.
 */
using UnityEngine;

public class Trashcan : MonoBehaviour
{
	private Animation m_anim;
	private enum tcState {
		NONE,
		IDLE,
		READY,
		DONE,
	}
	private tcState m_state;

	static int s_index = 0;
	void Start ()
	{
		m_anim	= GetComponent<Animation>();
		this.name = "G_"+s_index.ToString();
		s_index++;
		m_state	= tcState.NONE;
	}

	void OnEnable ()
	{
		m_state	= tcState.NONE;
	}
	void OnTriggerEnter( Collider other )
	{
		if( m_state == tcState.READY )
		{
			// Under WEAKEN the state stays READY, so a later trigger can still fire.
			if( (G.V.CurrentBehviorType != playerBehavior.WEAKEN) )
			{
				if( m_anim )
				{
					G.V.ItemBox.gameObject.active=true;
					m_anim.Play();
				}
				m_state	= tcState.DONE;
			}
		}
	}

	void Update ()
	{
		switch( m_state )
		{
			case tcState.NONE:
				renderer.enabled	= true;
				collider.enabled	= true;
				m_anim.Play( "Stable_01" );
				m_state	= tcState.IDLE;
				break;
			case tcState.IDLE:
				if( !m_anim.IsPlaying( "Stable_01" ) )
				{
					m_state	= tcState.READY;
				}
				break;
			case tcState.READY:
				break;
			case tcState.DONE:
				break;
		}
	}
}
