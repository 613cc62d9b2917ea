using UnityEngine;
using System;
using System.Globalization;
using System.Text;

/// <summary>
/// Values kept in PlayerPrefs under the key with a prefix, each stored as Base64 of its UTF-8
/// text. A missing key reads as the given default, or null for a string.
/// </summary>
public class ZDatabase : MonoSingleton<ZDatabase> {
	const string PREFIX = "ZDB_";

	public void WriteEnc(string key, int value){
		WriteEnc(key, value.ToString(CultureInfo.InvariantCulture));
	}
	public void WriteEnc(string key, float value){
		WriteEnc(key, value.ToString(CultureInfo.InvariantCulture));
	}
	public void WriteEnc(string key, string value){
		PlayerPrefs.SetString(PREFIX + key, Convert.ToBase64String(Encoding.UTF8.GetBytes(value)));
	}

	public int ReadEncInt(string key, int defaultValue){
		string text = ReadEncString(key);
		return (text == null) ? defaultValue : int.Parse(text, CultureInfo.InvariantCulture);
	}
	public float ReadEncFloat(string key, float defaultValue){
		string text = ReadEncString(key);
		return (text == null) ? defaultValue : float.Parse(text, CultureInfo.InvariantCulture);
	}
	public string ReadEncString(string key){
		if(!PlayerPrefs.HasKey(PREFIX + key)){
			return null;
		}
		return Encoding.UTF8.GetString(Convert.FromBase64String(PlayerPrefs.GetString(PREFIX + key)));
	}
}
