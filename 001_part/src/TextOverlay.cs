using UnityEngine;

[System.Serializable]
public class TextOverlay : MonoBehaviour {

	/// <summary>
	/// Each call builds a fresh Java class handle; the caller disposes it.
	/// </summary>
	static AndroidJavaClass GetPluginClass() {
		return new AndroidJavaClass("com.unity3d.plugin.TextOverlay");
	}

	public static void Install(int ox, int oy, int width, int height)
	{
		// Arguments must match the Java static method's signature, or the call fails at runtime.
		using (AndroidJavaClass c = GetPluginClass ())
			c.CallStatic ("install", new object[] { ox, oy, width, height });
	}

	public static void SetText(string text, int textSize)
	{
		using (AndroidJavaClass c = GetPluginClass ())
			c.CallStatic ("setText", new object[] { text, textSize });
	}

	public void Main () {}
}
