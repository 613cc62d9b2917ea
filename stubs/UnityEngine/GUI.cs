// Stand-in for UnityEngine's immediate-mode GUI (Unity is not rebuilt; nothing is drawn): GUI, GUILayout, GUISkin,
// GUILayoutOption and Event. The host calls OnGUI once a frame (Unity calls it once per GUI event); buttons, labels and
// text areas drawn in that pass are kept in Host.Drawn, a button whose text the host pressed returns true once, and a
// character the host typed is in Event.current for that pass. Areas and layout groups place nothing.
namespace UnityEngine
{
	public class GUISkin : Object {}

	public sealed class GUILayoutOption {}

	public class Event
	{
		public static Event current = new Event();
		public char character;
	}

	public static class GUI
	{
		public static GUISkin skin;
		internal static string s_press;

		public static bool Button(Rect position, string text) { return GUILayout.Button(text); }

		internal static void Draw(string kind, string text) { Host.Drawn.Add((kind, text)); }
	}

	public static class GUILayout
	{
		public static void BeginArea(Rect screenRect) {}
		public static void EndArea() {}
		public static void BeginHorizontal(params GUILayoutOption[] options) {}
		public static void EndHorizontal() {}

		public static bool Button(string text, params GUILayoutOption[] options)
		{
			GUI.Draw("Button", text);
			if (GUI.s_press != text) return false;
			GUI.s_press = null;
			return true;
		}

		public static void Label(string text, params GUILayoutOption[] options) { GUI.Draw("Label", text); }
		public static string TextArea(string text, params GUILayoutOption[] options) { GUI.Draw("TextArea", text); return text; }
	}
}
