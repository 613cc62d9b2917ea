// Stand-in for UnityEngine's immediate-mode GUI (Unity is not rebuilt; OnGUI is never called, nothing is drawn):
// GUI, GUILayout, GUISkin, GUILayoutOption and Event are here so the scripts compile. Buttons are never pressed.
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
		public static bool Button(Rect position, string text) { return false; }
	}

	public static class GUILayout
	{
		public static void BeginArea(Rect screenRect) {}
		public static void EndArea() {}
		public static void BeginHorizontal(params GUILayoutOption[] options) {}
		public static void EndHorizontal() {}
		public static bool Button(string text, params GUILayoutOption[] options) { return false; }
		public static void Label(string text, params GUILayoutOption[] options) {}
		public static string TextArea(string text, params GUILayoutOption[] options) { return text; }
	}
}
