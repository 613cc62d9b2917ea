// Stand-in for UnityEngine's Input, Touch, TouchPhase, KeyCode and TouchScreenKeyboard (Unity is not rebuilt): the
// input of the current frame as Host fed it before the frame; a keyboard whose text/done the host sets.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began = 0, Stationary = 2, Ended = 3 }

	public enum KeyCode { Escape = 27, Space = 32, S = 115, W = 119, UpArrow = 273, DownArrow = 274, Menu = 319 }

	public struct Touch
	{
		internal Vector2 m_position;
		internal Vector2 m_deltaPosition;
		internal TouchPhase m_phase;

		public Vector2 position { get { return m_position; } }
		public Vector2 deltaPosition { get { return m_deltaPosition; } }
		public TouchPhase phase { get { return m_phase; } }
	}

	public static class Input
	{
		internal static readonly List<Touch> s_nextTouches = new List<Touch>();
		internal static readonly List<KeyCode> s_nextKeys = new List<KeyCode>();
		internal static readonly Dictionary<string, float> s_axes = new Dictionary<string, float>();
		internal static Vector3 s_mousePosition;
		internal static bool s_nextMouse;
		static Touch[] s_touches = new Touch[0];
		static readonly Dictionary<int, Vector2> s_lastPositions = new Dictionary<int, Vector2>();
		static KeyCode[] s_keys = new KeyCode[0];
		static bool s_mouse;
		static bool s_mouseDown;

		internal static void NextFrame()
		{
			s_touches = s_nextTouches.ToArray();
			s_nextTouches.Clear();
			for (int i = 0; i < s_touches.Length; i++) {
				Vector2 last;
				if (s_touches[i].m_phase != TouchPhase.Began && s_lastPositions.TryGetValue(i, out last)) s_touches[i].m_deltaPosition = s_touches[i].m_position - last;
				s_lastPositions[i] = s_touches[i].m_position;
			}
			s_keys = s_nextKeys.ToArray();
			s_nextKeys.Clear();
			s_mouseDown = s_nextMouse && !s_mouse;
			s_mouse = s_nextMouse;
		}

		internal static void Clear()
		{
			s_nextTouches.Clear();
			s_nextKeys.Clear();
			s_axes.Clear();
			s_lastPositions.Clear();
			s_touches = new Touch[0];
			s_keys = new KeyCode[0];
			s_mousePosition = Vector3.zero;
			s_nextMouse = s_mouse = s_mouseDown = false;
		}

		public static int touchCount { get { return s_touches.Length; } }
		public static Touch[] touches { get { return (Touch[])s_touches.Clone(); } }
		public static Touch GetTouch(int index) { return s_touches[index]; }
		/// <summary>
		/// Keys fed for a frame last only that frame, so GetKey here is true just on that frame,
		/// like GetKeyDown, unlike Unity, where GetKey stays true while the key is held.
		/// </summary>
		public static bool GetKey(KeyCode key) { return System.Array.IndexOf(s_keys, key) >= 0; }
		public static bool GetKeyDown(KeyCode key) { return System.Array.IndexOf(s_keys, key) >= 0; }
		public static Vector3 mousePosition { get { return s_mousePosition; } }
		/// <summary>
		/// Only button 0 is tracked, so other buttons always give false in this stub, unlike Unity,
		/// which reports them too.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && s_mouse; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && s_mouseDown; }

		public static float GetAxis(string axisName)
		{
			float v;
			return s_axes.TryGetValue(axisName, out v) ? v : 0f;
		}
	}

	public enum TouchScreenKeyboardType { URL = 3 }

	public class TouchScreenKeyboard
	{
		// Host side: the keyboard last opened, whose text and done the host sets as the user would.
		public static TouchScreenKeyboard lastOpened;

		public string text;
		public bool done;

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType)
		{
			lastOpened = new TouchScreenKeyboard { text = text };
			return lastOpened;
		}
	}
}
