/*
 * Reads and writes named values through the ReadEnc/WriteEnc methods of the ZDatabase singleton.
 * Writes go only there. Reads try it first and fall back to PlayerPrefs with the caller's default
 * when the read throws or returns the sentinel.
 */
using UnityEngine;

public class ZDBUtil {
	public static void SetInt(string name, int value) {
		MonoSingleton<ZDatabase>.instance.WriteEnc(name, value);
	}

	public static int GetInt(string name, int defaultval = 0) {
		int val = int.MaxValue;
		try {
			// int.MaxValue serves as the "not found" sentinel. A stored int.MaxValue would also
			// trigger the fallback.
			val = MonoSingleton<ZDatabase>.instance.ReadEncInt(name, int.MaxValue);
		} catch {
			// Do nothing
		}

		if (val == int.MaxValue) {
            val = PlayerPrefs.GetInt(name, defaultval);
		}

		return val;
	}

	public static void SetFloat(string name, float value) {
		MonoSingleton<ZDatabase>.instance.WriteEnc(name, value);
	}

	public static float GetFloat(string name, float defaultval = 0) {
		float val = float.MaxValue;
		try {
			val = MonoSingleton<ZDatabase>.instance.ReadEncFloat(name, float.MaxValue);
		} catch {
			// Do nothing
		}

		// float.MaxValue plays the same sentinel role for floats.
		if (val == float.MaxValue) {
            val = PlayerPrefs.GetFloat(name, defaultval);
		}

		return val;
	}

	public static void SetString(string name, string value) {
		MonoSingleton<ZDatabase>.instance.WriteEnc(name, value);
	}

	public static string GetString(string name, string defaultval = null) {
		string val = null;
		try {
			val = MonoSingleton<ZDatabase>.instance.ReadEncString(name);
		} catch {
			// Do nothing
		}

		// A null or empty result falls back, and only then does defaultval apply.
		if (val == null || val.Length == 0) {
            val = PlayerPrefs.GetString(name, defaultval);
		}

		return val;
	}
}
