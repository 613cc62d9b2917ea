using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Movements run as coroutines.
/// </summary>
public class Move {
	/// <summary>
	/// A straight move at constant speed; one instance may drive several coroutines at once.
	/// </summary>
	public class linear {
		Vector3 m_from;
		Vector3 m_to;
		float m_speed;

		/// <summary>
		/// speed is in units per second.
		/// </summary>
		public void Init(Vector3 from, Vector3 to, float speed){
			m_from = from;
			m_to = to;
			m_speed = speed;
		}

		/// <summary>
		/// Each frame calls act with the position and the distance covered so far; the last call is
		/// at the end point.
		/// </summary>
		public IEnumerator Coroutine(Action<Vector3, float> act){
			Vector3 dir = m_to - m_from;
			float length = dir.magnitude;
			for(float mag = 0f; mag < length; mag += m_speed * Time.deltaTime){
				act(m_from + dir * (mag / length), mag);
				yield return null;
			}
			act(m_to, length);
		}
	}
}
