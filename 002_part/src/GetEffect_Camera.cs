/*
 * Moves this object onto the game camera and back. Start saves the original parent and stops the
 * first child's animation. Show parents the object to G.V.GAME_CAMERA and Hide returns it to the
 * saved parent, each zeroing local position and rotation.
 */
using UnityEngine;

public class GetEffect_Camera : MonoBehaviour {

	Transform	m_saveParent ;
	[System.NonSerialized]
	public Transform m_target ;

	void Start () {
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
		transform.parent			= G.V.GAME_CAMERA.transform ;
		transform.localRotation		= Quaternion.Euler( Vector3.zero ) ;
		transform.localPosition		= Vector3.zero ;
	}
    [ContextMenu("Hide")]
    public	void	Hide() {
		transform.parent			= m_saveParent ;
		transform.localRotation		= Quaternion.Euler( Vector3.zero ) ;
		transform.localPosition		= Vector3.zero ;
	}
	
	void	AbortEffect() {
	}
}
