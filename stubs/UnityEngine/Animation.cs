// Stand-in for UnityEngine's Animation, AnimationClip, AnimationState and WrapMode (Unity is not rebuilt; nothing is
// animated): clips by name; Play/CrossFade play a clip for its length (scaled by the state's speed), then it stops
// unless it loops. Host advances the time each frame.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationClip : Object
	{
		/// <summary>
		/// A fixed one-second default that callers may overwrite; Unity's length is read-only and
		/// comes from the clip's keyframes.
		/// </summary>
		public float length = 1f;
		public WrapMode wrapMode;
	}

	[Serializable]
	public class AnimationState
	{
		public AnimationClip clip;
		public string name;
		public float speed = 1f;
		public float time;
		public bool enabled;
		public WrapMode wrapMode;

		public float length { get { return clip != null ? clip.length : 0f; } }
	}

	public class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> m_states = new List<AnimationState>();
		AnimationClip m_clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode;

		public AnimationClip clip { get { return m_clip; } set { m_clip = value; } }
		public bool isPlaying { get { return m_states.Exists(s => s.enabled); } }
		public IEnumerator GetEnumerator() { return m_states.ToArray().GetEnumerator(); }

		public AnimationState this[string name] { get { return m_states.Find(s => s.name == name); } }

		public void AddClip(AnimationClip clip, string newName)
		{
			m_states.RemoveAll(s => s.name == newName);
			m_states.Add(new AnimationState { clip = clip, name = newName, wrapMode = clip.wrapMode });
		}

		public bool IsPlaying(string name)
		{
			AnimationState s = this[name];
			return s != null && s.enabled;
		}

		public bool Play() { return m_clip != null && Play(m_clip.name); }

		// Stops the others; a state already playing goes on without rewinding, as Unity.
		public bool Play(string animation)
		{
			AnimationState state = this[animation];
			if (state == null && m_clip != null && m_clip.name == animation) {
				AddClip(m_clip, animation);
				state = this[animation];
			}
			if (state == null) {
				Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			foreach (AnimationState s in m_states) if (s != state) s.enabled = false;
			if (!state.enabled) state.time = 0f;
			state.enabled = true;
			return true;
		}

		/// <summary>
		/// fadeLength is ignored and the clip switches at once, as Play does; Unity blends the
		/// weights over fadeLength seconds.
		/// </summary>
		public void CrossFade(string animation, float fadeLength) { Play(animation); }

		public void Stop()
		{
			foreach (AnimationState s in m_states) { s.enabled = false; s.time = 0f; }
		}

		internal override void OnEngineEnable()
		{
			if (playAutomatically && m_clip != null) Play();
		}

		internal void Advance(float deltaTime)
		{
			foreach (AnimationState s in m_states) {
				if (!s.enabled) continue;
				s.time += deltaTime * s.speed;
				WrapMode mode = s.wrapMode != WrapMode.Default ? s.wrapMode : (s.clip != null && s.clip.wrapMode != WrapMode.Default ? s.clip.wrapMode : wrapMode);
				if (mode == WrapMode.Loop || mode == WrapMode.PingPong || mode == WrapMode.ClampForever) continue;
				if (s.time >= s.length || s.time < 0f) {
					s.enabled = false;
					s.time = 0f;
				}
			}
		}
	}
}
