// Stand-in for UnityEngine's PlayerPrefs (Unity is not rebuilt): a typed key/value store kept in one JSON file,
// the path from env var UNITY_PLAYERPREFS (default "PlayerPrefs.json" in the current directory), written on every
// change. Host side: Reload() drops the memory copy so the next call reads the file again.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		class Store
		{
			public Dictionary<string, int> ints = new Dictionary<string, int>();
			public Dictionary<string, float> floats = new Dictionary<string, float>();
			public Dictionary<string, string> strings = new Dictionary<string, string>();
		}

		static readonly JsonSerializerOptions s_options = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };
		static Store s_store;
		static string s_path;

		static Store Data
		{
			get
			{
				if (s_store == null) {
					s_path = Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS");
					if (string.IsNullOrEmpty(s_path)) s_path = "PlayerPrefs.json";
					s_store = File.Exists(s_path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(s_path), s_options) : new Store();
				}
				return s_store;
			}
		}

		public static void Reload() { s_store = null; }

		public static void Save() { string json = JsonSerializer.Serialize(Data, s_options); File.WriteAllText(s_path, json); }

		public static bool HasKey(string key) { return Data.ints.ContainsKey(key) || Data.floats.ContainsKey(key) || Data.strings.ContainsKey(key); }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { int v; return Data.ints.TryGetValue(key, out v) ? v : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { float v; return Data.floats.TryGetValue(key, out v) ? v : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { string v; return Data.strings.TryGetValue(key, out v) ? v : defaultValue; }

		/// <summary>
		/// Each Set, DeleteKey and DeleteAll writes the whole file at once here. Unity keeps
		/// changes in memory and writes them on Save or when the application quits.
		/// </summary>
		public static void SetInt(string key, int value) { Remove(key); Data.ints[key] = value; Save(); }
		public static void SetFloat(string key, float value) { Remove(key); Data.floats[key] = value; Save(); }
		public static void SetString(string key, string value) { Remove(key); Data.strings[key] = value; Save(); }

		public static void DeleteKey(string key) { Remove(key); Save(); }
		public static void DeleteAll() { Data.ints.Clear(); Data.floats.Clear(); Data.strings.Clear(); Save(); }

		static void Remove(string key) { Data.ints.Remove(key); Data.floats.Remove(key); Data.strings.Remove(key); }
	}
}
