// Stand-in for UnityEngine's Application, Time, Screen, SystemInfo, Resources, LayerMask and AndroidJavaClass (Unity
// is not rebuilt): level loading through the scenes Host registered, platform and screen from Host's settings,
// simulated time stepped by Host, a plain device (its OS string a Host setting), and a fixed layer table.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, OSXWebPlayer = 3, WindowsWebPlayer = 5, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

	public enum SystemLanguage { English = 10, Japanese = 22 }

	public static class Application
	{
		internal static int s_loadedLevel;
		internal static string s_loadedLevelName = "";

		public static int targetFrameRate = -1;
		public static RuntimePlatform platform { get { return Host.Platform; } }
		/// <summary>
		/// Always false; Unity returns true when running in the editor.
		/// </summary>
		public static bool isEditor { get { return false; } }
		public static SystemLanguage systemLanguage { get { return Host.Language; } }
		public static int loadedLevel { get { return s_loadedLevel; } }
		public static string loadedLevelName { get { return s_loadedLevelName; } }

		public static void LoadLevel(int index) { Host.LoadLevel(index, null, null); }
		public static void LoadLevel(string name) { Host.LoadLevel(-1, name, null); }

		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			AsyncOperation op = new AsyncOperation();
			Host.LoadLevel(-1, levelName, op);
			return op;
		}

		/// <summary>
		/// Logs the URL and records it in Host.OpenedURLs; nothing is opened, unlike Unity.
		/// </summary>
		public static void OpenURL(string url)
		{
			Debug.Log("Application.OpenURL: " + url);
			Host.OpenedURLs.Add(url);
		}

		public static void Quit()
		{
			Debug.Log("Application.Quit");
			Host.QuitRequested = true;
		}
	}

	public static class Time
	{
		internal static double s_time;
		internal static float s_deltaTime = 1f / 60f;
		internal static float s_realtime;
		internal static int s_frameCount;

		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		public static float time { get { return (float)s_time; } }
		public static float deltaTime { get { return s_deltaTime; } }
		public static float realtimeSinceStartup { get { return s_realtime; } }
		public static int frameCount { get { return s_frameCount; } }
	}

	public static class Screen
	{
		public static int width { get { return Host.ScreenWidth; } }
		public static int height { get { return Host.ScreenHeight; } }
		public static float dpi { get { return Host.ScreenDpi; } }
	}

	public static class SystemInfo
	{
		public static string deviceModel { get { return "Stand-in device"; } }
		public static string deviceName { get { return "Stand-in device"; } }
		public static string operatingSystem { get { return Host.OperatingSystem; } }
	}

	public static class Resources
	{
		// Scene objects and prefab assets, inactive ones too.
		public static Object[] FindObjectsOfTypeAll(Type type) { return Host.FindAll(type, true); }

		/// <summary>
		/// Unloads nothing and returns an operation that is already done.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { m_isDone = true, m_progress = 1f }; }
	}

	public struct LayerMask
	{
		/// <summary>
		/// A fixed table; Unity reads the layer names set in the project.
		/// </summary>
		static readonly string[] s_names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "", "", "", "GUI", "GUIExtra", "NoDisplay" };

		public static int NameToLayer(string layerName) { return layerName == "" ? -1 : Array.IndexOf(s_names, layerName); }
	}

	public class AndroidJavaClass : IDisposable
	{
		string m_className;

		public AndroidJavaClass(string className) { m_className = className; }

		/// <summary>
		/// Only logs the call; no Java method is invoked.
		/// </summary>
		public void CallStatic(string methodName, params object[] args)
		{
			Debug.Log("AndroidJavaClass " + m_className + "." + methodName + "(" + string.Join(", ", args) + ")");
		}

		public void Dispose() {}
	}
}
