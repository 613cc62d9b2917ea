/*
 * Shows the first child as a timed effect. Show loads the countdown with m_displayTime and starts
 * ShowSub, which hides the other effects in the linked _controlExclusive and moves this object
 * under G.V.ExitMan at m_locPosition and m_localScale, facing G.V.GAME_CAMERA. ShowSub then plays
 * the child's animation and any audio and counts down once per frame. When the count runs out, or
 * Hide makes it negative, the object goes back to the parent saved in Start and playback stops.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
#pragma warning disable 0219 // warning CS0219: The variable `n' is assigned but its value is never used
#pragma warning disable 0168 // warning CS0168: The variable 'ex' is declared but never used

public class GetEffect : MonoBehaviour {
	
	Transform	m_saveParent ;
	[System.NonSerialized]
	public Transform m_target ;
	public _controlExclusive	m_exclusive ;
	
	public float		m_displayTime	= 4.0f ;
	public Vector3		m_locPosition	= new Vector3( 0f, 3f, 0f ) ;
	public Vector3		m_localScale	= new Vector3( 1f, 1f, 1f ) ;
	
	[System.NonSerialized]
	public float		m_count			= -1.0f ;
	
	
	public bool	IsShow {
		get {
			return m_count > 0 ;
		}
	}
	void Start () {
		if( m_exclusive ) {
			m_exclusive.Register( this ) ;
		}
		m_target = transform.GetChild( 0 ) ;
		if( m_target==null ) {
			Debug.LogError( "dbg_target==null" ) ;
		}
		if( m_target.animation ) {
			m_target.animation.Stop() ;
		}
		m_saveParent = transform.parent ;
	}
    [ContextMenu("Show")]
    public	void	Show() {
		// While ShowSub runs the count is positive, so a repeat call only refreshes it and extends
		// the display.
		if( m_count < 0 ) {
			m_count = m_displayTime ;
			StartCoroutine( "ShowSub" ) ;
		} else {
			m_count	= m_displayTime ;
		}
	}
	IEnumerator	ShowSub() {
		if( m_exclusive ) {
			m_exclusive.StopOthers( this ) ;
		}
		transform.parent		= G.V.ExitMan.transform ;
		transform.localPosition = m_locPosition ;
		transform.localScale	= m_localScale ;
		transform.LookAt( G.V.GAME_CAMERA.transform ) ;
		if( m_target.animation ) {
			m_target.animation.Play() ;
		}
		if( audio ) {
			audio.Play() ;
		}
		while( m_count > 0 ) {
			yield return new WaitForEndOfFrame() ;
			m_count -= Time.deltaTime ;
		}
		
		transform.parent			= m_saveParent ;
		transform.localPosition		= Vector3.zero ;
		if( m_target.animation ) {
			m_target.animation.Stop() ;
		}
		if( audio ) {
			audio.Stop() ;
		}
	}
    [ContextMenu("Hide")]
    public	void	Hide() {
		m_count	= -1.0f ;
	}
	
	void	AbortEffect() {
	}
}
