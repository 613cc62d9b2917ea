using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Keeps a set of strings in PlayerPrefs as one string, the entries joined by commas.
/// </summary>
public class Utility {
	public static HashSet<string> loadToMemory(string key){
		return new HashSet<string>(PlayerPrefs.GetString(key).Split(new char[]{','}, StringSplitOptions.RemoveEmptyEntries));
	}

	/// <summary>
	/// A null set is saved as an empty one, so the key exists afterwards.
	/// </summary>
	public static void saveToMemory(string key, HashSet<string> list){
		PlayerPrefs.SetString(key, (list == null) ? "" : string.Join(",", list));
	}
}
