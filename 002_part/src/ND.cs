/*
 * Builds and caches the asset-bundle, version-file and ranking server URLs. The parameterless
 * getters fill all three caches on first use through checkAndSetURL, which picks a mode from
 * AssetBundles.s_urlMode and, in AUTO mode, from a PlayerPrefs flag. The mode overloads compose
 * the strings directly. RequestUseDebugURLafterReboot sets that flag and quits, so the debug
 * choice takes effect on the next launch.
 */
using UnityEngine;

public class ND
{
	public static string AB_Server = "http://assets.example/toiletdashproduction";
	public static string AB_Server_d = "http://assets.example/toiletdashproduction/d";
	public static string AB_Server_dx = "https://dl.dropbox.com/u/00000000/TDAssetBundles";
	
	public static string AB_FTPServer = "ftp://ftp.assets.example/toiletdashproduction";
	public static string AB_FTPServer_d = "ftp://ftp.assets.example/toiletdashproduction/d";
	public static string AB_FTPServer_dx = "https://dl.dropbox.com/u/00000000/TDAssetBundles";
	
	public static string AB_VersionInfoPath = "Info";
	public static string AB_RelasePath = "3";
	public static string AB_VersionFile = "Version.txt";

	private const string RankingServer = "http://ranking.prod.example";
	private const string RankingServer_d = "http://ranking.dev.example";
	
	private static string _serverURL;
	private static string _versionURL;
	private static string _rankingURL;
	private static bool _useDebugURL;
	
	public static string GetServerURL() {
		if (_serverURL == null) checkAndSetURL();
		return _serverURL;
	}
	
	public static string GetVersionURL() {
		if (_versionURL == null) checkAndSetURL();
		return _versionURL;
	}

	public static string GetRankingURL() {
		if (_rankingURL == null) checkAndSetURL();
		return _rankingURL;
	}

	/// <summary>
	/// Joins a base server with the release path; for RELEASE this yields AB_Server + "/" +
	/// AB_RelasePath. Any mode without a case, such as AUTO, returns null.
	/// </summary>
	public static string GetServerURL(URLMODE mode) {
		switch (mode) {
		case URLMODE.RELEASE: return AB_Server + "/" + AB_RelasePath;
		case URLMODE.DROPBOX: return AB_Server_dx + "/" + AB_RelasePath;
		case URLMODE.DEBUG: return AB_Server_d + "/" + AB_RelasePath;
		default: return null;
		}
	}

	/// <summary>
	/// Appends the Info folder and Version.txt to the same base path that GetServerURL(mode) builds
	/// for that mode.
	/// </summary>
	public static string GetVersionURL(URLMODE mode) {
		switch (mode) {
		case URLMODE.RELEASE: return AB_Server + "/" + AB_RelasePath + "/" + AB_VersionInfoPath + "/" + AB_VersionFile;
		case URLMODE.DROPBOX: return AB_Server_dx + "/" + AB_RelasePath + "/" + AB_VersionInfoPath + "/" + AB_VersionFile;
		case URLMODE.DEBUG: return AB_Server_d + "/" + AB_RelasePath + "/" + AB_VersionInfoPath + "/" + AB_VersionFile;
		default: return null;
		}
	}

	public static string GetRankingURL(URLMODE mode) {
		switch (mode) {
		case URLMODE.RELEASE: return RankingServer;
		// DROPBOX shares the dev ranking server with DEBUG; only RELEASE uses the production one.
		case URLMODE.DROPBOX: return RankingServer_d;		
		case URLMODE.DEBUG: return RankingServer_d;
		default: return null;
		}
	}

	/// <summary>
	/// Sets all three caches together, so once any getter has run the others also return cached
	/// values for the rest of the session; _useDebugURL stays false until this runs.
	/// </summary>
	private static void checkAndSetURL() {
		if (AssetBundles.s_urlMode == URLMODE.AUTO) {
			// The flag is read once and then cleared below, so a debug request lasts for one
			// launch only.
			int usingDebugURL = PlayerPrefs.GetInt("UseDebugURL", 0);
			
			if (usingDebugURL == 0) {
			_useDebugURL = false;
				_serverURL = GetServerURL(URLMODE.RELEASE);
				_versionURL = GetVersionURL(URLMODE.RELEASE);
				_rankingURL = GetRankingURL(URLMODE.RELEASE);
			} else {
			_useDebugURL = true;
				_serverURL = GetServerURL(URLMODE.DEBUG);
				_versionURL = GetVersionURL(URLMODE.DEBUG);
				_rankingURL = GetRankingURL(URLMODE.DEBUG);
			}
			// 同じUnity運用セッション時の切り替えからの場合では、
			// デバッグモードでもデバグURLにならなかったりする問題があるのでそれを防ぐため
			PlayerPrefs.SetInt("UseDebugURL", 0);
		}else if (AssetBundles.s_urlMode == URLMODE.DROPBOX){
			_useDebugURL = true;
			_serverURL = GetServerURL(URLMODE.DROPBOX);
			_versionURL = GetVersionURL(URLMODE.DROPBOX);
			_rankingURL = GetRankingURL(URLMODE.DROPBOX);
		}else if (AssetBundles.s_urlMode == URLMODE.RELEASE){
			_useDebugURL = false;
			_serverURL = GetServerURL(URLMODE.RELEASE);
			_versionURL = GetVersionURL(URLMODE.RELEASE);
			_rankingURL = GetRankingURL(URLMODE.RELEASE);
		} else {
			// DEBUG gets the debug servers here.
			_useDebugURL = true;
			_serverURL = GetServerURL(URLMODE.DEBUG);
			_versionURL = GetVersionURL(URLMODE.DEBUG);
			_rankingURL = GetRankingURL(URLMODE.DEBUG);
		}
	}
	
	public static void RequestUseDebugURLafterReboot() {
		PlayerPrefs.SetInt("UseDebugURL", 1);
		Application.Quit();
	}
	
	/// <summary>
	/// Reflects the last checkAndSetURL run, not the PlayerPrefs flag.
	/// </summary>
	public static bool IsUsingDebugURL() {
		return _useDebugURL;
	}
}
