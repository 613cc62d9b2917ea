/*
 * Each frame, publishes how far the exit man has moved along z since the first Update as
 * RunningRealDistance. After StartScore, RunningDistance is that distance minus the value captured
 * when StartScore ran, so ground covered before scoring starts is not counted.
 */
using UnityEngine;


public class GameScore : MonoBehaviour {
	
	private Transform m_exitManTransform;
	private bool m_valid;
	private float m_start_length = float.NaN;

	void Start () {
		if (G.V.GameCmn == null) {
			Debug.LogError ("s_GameCmn did not exist");
		}

		m_exitManTransform = G.V.ExitMan.transform;
		m_start_length = float.NaN;

	}

	public void StartScore() {
		m_valid = true;
		G.V.RunningRollingDistance = G.V.RunningRealDistance;
		G.V.TimeForStarting  = Time.time;
	}

	void Update () {
		// NaN means the start position has not been taken yet; it is taken lazily on the first
		// Update.
		if (float.IsNaN (m_start_length)) {
			m_start_length = m_exitManTransform.position.z;
		}

		float gap_length = m_exitManTransform.position.z - m_start_length;
		G.V.RunningRealDistance = gap_length;
		if (m_valid) {
			G.V.RunningDistance = G.V.RunningRealDistance - G.V.RunningRollingDistance;
		}
	}
}
