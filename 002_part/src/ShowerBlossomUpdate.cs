/*
 * Runs on each blossom. It finds the parent ShowerBlossom on first use and spins about a random
 * axis every frame. Once below that shower's bottom edge it sleeps its rigidbody and hands
 * ca.TimerAction a delegate that deactivates the object. Kick applies two timed vertical force
 * phases.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShowerBlossomUpdate : MonoBehaviour {
	private	ShowerBlossom	m_sb ;
	private	float m_bottom ;
	public	float m_r		=  1f ;
	public	float m_force	= -10000f ;
	
	void Update () {
		if( m_sb==null ) {
			if( transform.parent!=null ) {
				m_sb	= transform.parent.GetComponent< ShowerBlossom >() ;
				// The bottom edge is half the height below the shower's centre, e.g. y 10 and
				// height 8 give 6.
				m_bottom = m_sb.transform.position.y - m_sb.m_hight/2 ;
			}
		}

		// Until a parent is found m_bottom stays 0.
		if( transform.position.y < m_bottom ) {
			rigidbody.Sleep() ;
			ca.TimerAction( 0.1f, delegate {
			    gameObject.active			= false ;
			}, this ) ;
		}

		Vector3	v = new Vector3(
			UnityEngine.Random.Range( -0.5f, 0.5f ),
			UnityEngine.Random.Range( -0.5f, 0.5f ),
			UnityEngine.Random.Range( -0.5f, 0.5f )
			) ;
		transform.RotateAround( v, m_r * Time.deltaTime ) ;
	}
	
	private	void	Kick() {
		StartCoroutine( KickCoroutine() ) ;
	}
	
	private	IEnumerator	KickCoroutine() {
		yield return new WaitForSeconds( 0.1f ) ;
		{
			float	t = 0.0f ;
			while( t < 0.5f ) {
				yield return new WaitForFixedUpdate() ;
				// m_force is negative by default, so this half second pushes downward, and the
				// later phase pushes back up at 40 percent of that strength.
				rigidbody.AddForce( Vector3.up * m_force * Time.fixedDeltaTime ) ;
				t += Time.fixedDeltaTime ;
			}
		}
		yield return new WaitForSeconds( 0.2f ) ;
		{
			float	t = 0.0f ;
			while( t < 0.5f ) {
				yield return new WaitForFixedUpdate() ;
				rigidbody.AddForce( Vector3.up * -0.4f * m_force * Time.fixedDeltaTime ) ;
				t += Time.fixedDeltaTime ;
			}
		}
	}
	
	private	void	Color( int i ) {
		i			%= 4 ;
		Vector2	v	=  Vector2.zero ;
		switch( i ) {
		case 0:
			v	= new Vector2( 0.1f, 0.1f );
			break ;
		case 1:
			v	= new Vector2( 0.6f, 0.1f );
			break ;
		case 2:
			v	= new Vector2( 0.1f, 0.6f );
			break ;
		case 3:
			v	= new Vector2( 0.6f, 0.6f );
			break ;
		default:
			break ;
		}
		renderer.material.SetTextureOffset( "_MainTex", v ) ;
	}
}
