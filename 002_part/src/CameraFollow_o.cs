/*
 * Moves this camera along Z with G.V.ExitMan's per-frame movement, then applies one of three
 * adjustments chosen by m_cameraPattern. LOOKAT aims the camera, SMOOTH_1 eases its height toward
 * a captured offset, and SMOOTH_2 eases its X within a limit. The SMOOTH modes capture their
 * offsets on the first usable frame using 10000 as an unset marker.
 */
using UnityEngine;

/* In patternEnum.cs.
public enum patternEnum {
	LOOKAT,
	SMOOTH_1,
	SMOOTH_2,
}
*/


public class CameraFollow_o : MonoBehaviour {
	
	Transform m_exitManTransform;
	Transform m_thisTransform;
	
	public patternEnum m_cameraPattern;
	
	//	定数
	[System.Serializable]
 	public class lookatClass{
		/// <summary>
		/// This is the distance along -X from the camera to the point it looks at.
		/// </summary>
		public float length = 18.0f;
	}
	
	[System.Serializable]
 	public class smooth_1Class{
		/// <summary>
		/// This is the largest upward step in height per frame.
		/// </summary>
		public float diffMax = 0.04f;
		/// <summary>
		/// Any value above 10 means the offset is not yet captured. CP_SMOOTH_1 replaces it with
		/// the measured Y offset.
		/// </summary>
		[System.NonSerialized]
		public float default_diffY = 10000;
	}
	
	[System.Serializable]
 	public class smooth_2Class{
		/// <summary>
		/// This is the largest X step per frame: 0.05.
		/// </summary>
		public float diffMaxX = (50.0f/1000);
		/// <summary>
		/// This is how far X may rise above the X captured at start.
		/// </summary>
		public float limitX = 3.0f;
		/// <summary>
		/// These three are unset while above 10 and are filled on the first call of CP_SMOOTH_2.
		/// </summary>
		[System.NonSerialized]
		public float default_diffY = 10000;
		[System.NonSerialized]
		public float default_diffX = 10000;
		[System.NonSerialized]
		public float default_X = 10000;
	}
	
	public lookatClass	m_LOOKAT	= new lookatClass();
	public smooth_1Class	m_SMOOTH_1	= new smooth_1Class();
	public smooth_2Class	m_SMOOTH_2	= new smooth_2Class();
	
	/// <summary>
	/// NaN means no earlier position exists, so the first Update moves the camera by zero.
	/// </summary>
	Vector3 m_past_ExitMan_position = new Vector3(
		float.NaN,
		float.NaN,
		float.NaN
	);
	
	void Start () {
		m_exitManTransform = G.V.ExitMan.transform;
		m_thisTransform	= transform;
	}
	
	void Update () {
		
		// Nothing is done while ExitMan's Z is NaN.
		if(float.IsNaN(m_exitManTransform.position.z)){
			return;
		}
		
		
		float exitManDif = 0.0f;
		if( ! float.IsNaN(m_past_ExitMan_position.z) ){
			exitManDif = m_exitManTransform.position.z - m_past_ExitMan_position.z;
		}
		// Only moves under 10 units are copied. A larger jump leaves the camera's Z unchanged for
		// that frame.
		if( Mathf.Abs( exitManDif ) < 10.0f ){
			m_thisTransform.position = 
				new Vector3(
					m_thisTransform.position.x,
					m_thisTransform.position.y,
					m_thisTransform.position.z + exitManDif
				);
		}
		
		// This is stored before the pattern runs, so inside the CP_ methods the "past" position
		// equals ExitMan's current one.
		m_past_ExitMan_position	 = m_exitManTransform.position;
		
		
		
		if(m_cameraPattern == patternEnum.LOOKAT){
			CP_LookAt();
		}
		else if(m_cameraPattern == patternEnum.SMOOTH_1){
			CP_SMOOTH_1();
		}
		else if(m_cameraPattern == patternEnum.SMOOTH_2){
			CP_SMOOTH_2();
		}
	}
	
	void CP_LookAt(){
		transform.LookAt(
			new Vector3(
				m_thisTransform.position.x - m_LOOKAT.length,
				m_past_ExitMan_position.y,
				m_thisTransform.position.z
			)
		);
	}
	
	
	void CP_SMOOTH_1(){
		// An offset above 10 is not kept, and capture is retried next frame.
		if( m_SMOOTH_1.default_diffY > 10.0 ){
			m_SMOOTH_1.default_diffY = m_past_ExitMan_position.y - m_thisTransform.position.y;
			if( m_SMOOTH_1.default_diffY > 10.0 ){
				return;
			}
		}
		
		
		
		// With ExitMan at y=5, an offset of 2 and the camera at y=2.5, diff is 0.5, clamped to
		// 0.04. Downward steps are not clamped.
		float diff = m_exitManTransform.position.y - m_SMOOTH_1.default_diffY - m_thisTransform.position.y;
		if(diff > m_SMOOTH_1.diffMax ){
			diff = m_SMOOTH_1.diffMax;
		}
		
		
		
		m_thisTransform.position = 
			new Vector3(
				m_thisTransform.position.x,
				m_thisTransform.position.y + diff,
				m_thisTransform.position.z
			);
		
		
		
	}
	
	public float dbg_diffY, dbg_diffX;
	
	
	void CP_SMOOTH_2(){
		if( m_SMOOTH_2.default_diffY > 10.0 ){
			m_SMOOTH_2.default_diffY = m_past_ExitMan_position.y - m_thisTransform.position.y;
		
			if( m_SMOOTH_2.default_diffY > 10.0 ){
				return;
			}
		}
		
		if( m_SMOOTH_2.default_diffX > 10.0 ){
			m_SMOOTH_2.default_diffX = m_past_ExitMan_position.x - m_thisTransform.position.x;
			
			m_SMOOTH_2.default_X = m_thisTransform.position.x;
		
			if( m_SMOOTH_2.default_diffX > 10.0 ){
				return;
			}
		}
		
		
		
		float diffY = m_exitManTransform.position.y - m_SMOOTH_2.default_diffY - m_thisTransform.position.y;
		float diffX = m_exitManTransform.position.x - m_SMOOTH_2.default_diffX - m_thisTransform.position.x;
		
		
		// While the height gap exceeds 0.1, X moves at +diffMaxX every frame.
		if( Mathf.Abs(diffY) > 0.1 ){
			diffX = m_SMOOTH_2.diffMaxX;
		}
		else{
			float tx = Mathf.Abs(diffX);
			if(tx > m_SMOOTH_2.diffMaxX ){
				// This keeps the sign and caps the size: diffX=-0.2 gives 0.05*0.2/-0.2 = -0.05.
				diffX = m_SMOOTH_2.diffMaxX * tx / diffX;
			}
		}
		
		
		
		
		m_thisTransform.position = 
			new Vector3(
				m_thisTransform.position.x + diffX,
				m_thisTransform.position.y,
				m_thisTransform.position.z
			);
		
		
		// Only the upper bound is enforced, at the captured X plus limitX, e.g. 3 units.
		if(
			m_thisTransform.position.x
			>
			m_SMOOTH_2.default_X + m_SMOOTH_2.limitX
		){
			m_thisTransform.position = 
				new Vector3(
					m_SMOOTH_2.default_X + m_SMOOTH_2.limitX,
					m_thisTransform.position.y,
					m_thisTransform.position.z
				);
		}
			
		
	}
	
	
}
