/*
 * Switches the game and GUI cameras on and off by CameraMode, and swaps between two
 * CameraController children named FollowZ and FollowXYZ. A swap also replaces G.V.GAME_CAMERA, so
 * other code that reads it afterwards gets the newly active camera. Start needs G.V.ExitMan,
 * GAME_CAMERA and GUI_CAMERA to be set already.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour {
	
	Camera m_GameCamera;
	Camera m_GUICamera;
	
	public CameraController m_followzCamera;
	public CameraController m_followxyzCamera;
	CameraController[] m_gameCameraList;
	
	public Transform m_target;
	
	/// <summary>
	/// This only records the last requested mode. Modes that match no branch change nothing else.
	/// </summary>
	CameraMode dbg_saveCameraMode;
	
	void Start(){
		
		m_target = G.V.ExitMan.transform;
		
		m_followzCamera = ca.Find(gameObject,"FollowZ", typeof(CameraController)) as CameraController;
		m_followxyzCamera = ca.Find(gameObject,"FollowXYZ", typeof(CameraController)) as CameraController;
		// Both controllers are deactivated on every swap, so exactly one stays active afterwards.
		m_gameCameraList = new CameraController[]{ m_followzCamera , m_followxyzCamera};
		
		
		m_GameCamera = G.V.GAME_CAMERA;
		m_GUICamera=G.V.GUI_CAMERA;
		
		SetCamera(CameraMode.GAME_AND_GUI_CAMERA);
	}
	
	public void SetCamera(CameraMode mode){
	
		dbg_saveCameraMode = mode;
	
		
		if(mode == CameraMode.GAME_AND_GUI_CAMERA){
			m_GameCamera.gameObject.active = true;
			m_GUICamera.gameObject.active=true;
		}
		else if( mode == CameraMode.ALL_OFF ){
			m_GameCamera.gameObject.active = false;
			m_GUICamera.gameObject.active=false;
		}
		else if( mode == CameraMode.ON_GAME_CAMERA ){
			m_GameCamera.gameObject.active = true;
		}
		else if( mode == CameraMode.OFF_GAME_CAMERA ){
			m_GameCamera.gameObject.active = false;
		}
		else if( mode == CameraMode.ON_GUI_CAMERA ){
			m_GUICamera.gameObject.active = true;
		}
		else if( mode == CameraMode.OFF_GUI_CAMERA ){
			m_GUICamera.gameObject.active = false;
		}
		else if( mode == CameraMode.CHANGE_FOLLOW_XYZ_CAMERA ){
			foreach(CameraController f in m_gameCameraList){
				f.Deactivate();
			}
			
			m_followxyzCamera.Activate();
			G.V.GAME_CAMERA = m_followxyzCamera.m_camera;
			// The cached field follows the swap, so later ON/OFF_GAME_CAMERA calls act on the new
			// camera.
			m_GameCamera = G.V.GAME_CAMERA;
		}
		else if( mode == CameraMode.CHANGE_FOLLOW_Z_CAMERA ){
			foreach(CameraController f in m_gameCameraList){
				f.Deactivate();
			}
			
			m_followzCamera.Activate();
			G.V.GAME_CAMERA = m_followzCamera.m_camera;
			m_GameCamera = G.V.GAME_CAMERA;
		}
		
	}
	
	/// <summary>
	/// The target is only stored here. Restart sets it back to ExitMan.
	/// </summary>
	public void ChangeTargetPlayer(Transform t){
		m_target = t;
	}
	
	public void Restart(){
		m_target = G.V.ExitMan.transform;
	}
	
}
