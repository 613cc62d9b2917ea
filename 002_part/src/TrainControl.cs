using UnityEngine;

/// <summary>
/// Train control.
/// </summary>
public class TrainControl : MonoBehaviour {
	/// <summary>
	/// 待機時間.
	/// </summary>
	public float m_waitTime;
	/// <summary>
	/// 線路上にいるか.
	/// </summary>
	public bool m_isOnTheRails = false;
	/// <summary>
	/// 自身のTransform.
	/// </summary>
	public Transform m_transform = null;
	/// <summary>
	/// ExitManのTransform.
	/// </summary>
	public Transform m_ExitManTransform = null;
	/// <summary>
	/// プレイヤーからどのくらい前に出現するか.
	/// </summary>
	public float m_AppearFromPlayer = 20.0f;
	/// <summary>
	/// プレイヤーからどのくらい後ろで消滅するか.
	/// </summary>
	public float m_DisappearFromPlayer = 20.0f;
	/// <summary>
	/// 1秒あたりの移動距離.
	/// </summary>
	public float m_speedPerSec = 15.0f;
	/// <summary>
	/// プレイヤーより前に行くか.
	/// </summary>
	public bool m_isDirectionAhead = true;
	/// <summary>
	/// 最大待機時間.
	/// </summary>
	public float m_max_wait = 5.0f;
	/// <summary>
	/// 最小待機時間.
	/// </summary>
	public float m_min_wait = 1.0f;
	/// <summary>
	/// 元のY座標(非表示にした時のY座標).
	/// </summary>
	private float m_save_position_y = float.NaN;
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {
		m_transform = transform;
		// Spawn and despawn distances are measured along Z from this transform.
		m_ExitManTransform = G.V.ExitMan.transform;
	}
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () {
		if (m_isOnTheRails) {
			bool isOutOfRange = false;
			// Going ahead moves +Z from z-20 to z+20 at the defaults; at 15 per second that takes
			// about 2.7 seconds.
			if ( m_isDirectionAhead ){
				m_transform.position = new Vector3(m_transform.position.x, m_transform.position.y, m_transform.position.z + m_speedPerSec * Time.deltaTime);
				if (m_transform.position.z > m_ExitManTransform.position.z + m_DisappearFromPlayer){
					isOutOfRange = true;
				}
			} else {
				m_transform.position = new Vector3(m_transform.position.x, m_transform.position.y, m_transform.position.z - ( m_speedPerSec * Time.deltaTime ));
				if (m_transform.position.z < m_ExitManTransform.position.z - m_DisappearFromPlayer){
					isOutOfRange = true;
				}
			}
			if ( isOutOfRange ) { 
				m_isOnTheRails = false;
				m_waitTime = Random.Range( m_max_wait, m_min_wait );
				Hide();
			}
		} else {
			// The countdown runs only while off the rails; the first wait uses the inspector
			// value.
			m_waitTime -= Time.deltaTime;
			if (m_waitTime <= 0.0d) {
				m_isOnTheRails = true;
				if ( m_isDirectionAhead ){
					// The train appears on the side opposite its travel direction, so it passes
					// the player.
					m_transform.position = new Vector3(m_transform.position.x, m_transform.position.y, m_ExitManTransform.position.z - m_AppearFromPlayer);
				} else {
					m_transform.position = new Vector3(m_transform.position.x, m_transform.position.y, m_ExitManTransform.position.z + m_AppearFromPlayer);
				}
				Show();
			}
		}
	}
	/// <summary>
	/// Hide this instance.
	/// </summary>
	private void Hide (){
		// Y is saved only on the first hide, so later hides cannot store -50.
		if ( float.IsNaN( m_save_position_y ) ){
				m_save_position_y = m_transform.position.y;
		}
		// The train is parked out of sight instead of disabled, so Update keeps running the timer.
		transform.position = new Vector3(transform.position.x, -50.0f, transform.position.z);
	}
	/// <summary>
	/// Show this instance.
	/// </summary>
	private void Show() {
		// Before any Hide there is no saved Y, so Show leaves Y unchanged.
		if (!float.IsNaN(m_save_position_y)) {
			m_transform.position = new Vector3(m_transform.position.x, m_save_position_y, m_transform.position.z);
		}
	}
}
