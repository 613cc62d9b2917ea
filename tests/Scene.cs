using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on an empty engine with its own PlayerPrefs file.
public abstract class Scene : IDisposable
{
	protected readonly string m_prefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json");

	protected Scene()
	{
		Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", m_prefsFile);
		PlayerPrefs.Reload();
		Host.Reset();
	}

	// What the console printed while the steps ran (the plugin stand-ins log their calls there); the steps may read it.
	protected static StringWriter Logged(Action<StringWriter> steps)
	{
		StringWriter log = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(log);
		try {
			steps(log);
		} finally {
			Console.SetOut(console);
		}
		return log;
	}

	// A touch for one frame where the camera shows the object.
	protected static void Touch(GameObject go, Camera cam, TouchPhase phase)
	{
		Vector3 p = cam.WorldToScreenPoint(go.GetComponent<Renderer>().bounds.center);
		Host.Touch(new Vector2(p.x, p.y), phase);
		Host.Frame();
	}

	public virtual void Dispose()
	{
		Host.Reset();
		File.Delete(m_prefsFile);
	}
}
