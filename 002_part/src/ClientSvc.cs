using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System;

public class ClientSvc : MonoBehaviour {

    const string digest_key = "DIGEST_KEY_PLACEHOLDER";

    /// <summary>
    /// Only the first five modes have a case in GetURL; the _h modes fall to the default, which
    /// logs and returns null.
    /// </summary>
    private enum urlmode
    {
		url, urlset, url2, url3, urlgp, url_h, urlset_h, url2_h, url3_h, urlgp_h
    }

	string GetURL(urlmode p)
	{
        switch (p)
        {
            case urlmode.url:
                return ND.GetRankingURL()+"/getuserinfo.php";
            case urlmode.urlset:
                return ND.GetRankingURL()+"/setuserinfo.php";
            case urlmode.url2:
                // These two URLs end in "id=" so the caller appends the numeric id.
                return ND.GetRankingURL()+"/getuserinfo.php?id=";
            case urlmode.url3:
               return ND.GetRankingURL()+"/getranking.php?cmd=all&numoftops=10";
            case urlmode.urlgp:
                return ND.GetRankingURL() + "/getposition.php?cmd=all&id=";
            default:
                Debug.LogError("Unexpected");
                return null;
        }
    }

    private Hashtable m_userInfo = null;

    public bool IsExistUserInfo()
    {
        return m_userInfo != null;
    }

    private Hashtable m_toplists = null;
    public bool IsExistRanking()
    {
        return m_toplists != null;
    }

    private Hashtable m_positionList = null;
    public bool IsExistPositionList()
    {
        return m_positionList != null;
    }

    private string m_latestErrorMessage = null;
    public string GetError()
    {
        return m_latestErrorMessage;
    }

    private string UserKeyToString(UserKey key)
    {
        return key.ToString().ToLower();
    }

    /// <summary>
    /// Builds key=value pairs joined by "&amp;" with escaped values; keys {"a","b"} and vals
    /// {"1","3"} give "a=1&amp;b=3". The check only logs, and the loop still indexes both arrays by
    /// keys.Length.
    /// </summary>
    private string CreateGetParameter(string[] keys, string[] vals )
    {
        if (keys == null || vals == null || keys.Length != vals.Length)
        {
            Debug.LogError("CP 2f4ea042-db1a-4a82-926f-6e253a26c44f");
        }
        string ret = string.Empty;
        for (int i = 0; i < keys.Length; i++)
        {
            if (i > 0)
            {
                ret+="&";
            }
            ret += keys[i]+"="+WWW.EscapeURL(vals[i]);
        }
        return ret;
    }
    private void AddPostParameters(string[] keys, string[] vals, ref WWWForm form)
    {
        if (keys == null || vals == null || keys.Length != vals.Length)
        {
            Debug.LogError("CP 92e1521a-6740-447f-b9d9-79247e1409bd");
        }
        for (int i = 0; i < keys.Length; i++)
        {
            form.AddField(keys[i], vals[i]);
        }
    }

	/// <summary>
	/// A download error returns without touching m_userInfo or the error message. A reply whose
	/// RESULT is OK can still carry an ERROR text alongside OUTPUT.
	/// </summary>
	public IEnumerator StartGetUserInfo(int id)
	{
		WWW download = new WWW(GetURL(urlmode.url2) + id);
		yield return download;
		if (download.error!=null)
		{
			yield break;
		}
		Hashtable response = PerseText(download.text);
		// A missing RESULT casts to a null string, which fails the comparison and clears the
		// cache.
		if (response != null && (string) response["RESULT"] == "OK")
		{
			m_userInfo = (Hashtable) response["OUTPUT"];
            if (response.Contains("ERROR"))
            {
                m_latestErrorMessage = (string)response["ERROR"];
            }
		}
		else
		{
			m_userInfo = null;
		}
	}


	[ContextMenu("TEST")]
	void Test()
	{
		StartCoroutine(StartGetUserInfo(53));
	}

    public IEnumerator StartGetRankingAll()
    {
        WWW download = new WWW(GetURL(urlmode.url3));
        yield return download;
        if (download.error != null)
        {
            m_toplists = null;
            m_latestErrorMessage = "[CS100] Download Error=" + download.error;
            yield break;
        }

        Hashtable response = PerseText(download.text);
        // PerseText returns null when the tags are missing or the Base64 is bad.
        if (response == null || response.Contains("ERROR"))
        {
            m_latestErrorMessage = response == null ? "[CS101] Parse Error" : (string)response["ERROR"];
            m_toplists = null;
        }
        else
        {
            m_toplists = (Hashtable)response["OUTPUT"];
        }
    }

    [ContextMenu("RANKING")]
    void RANKINGTEST()
    {
        StartCoroutine(StartGetRankingAll());
    }
    /// <summary>
    /// Entries are keyed by the enum name in lower case. A missing key, or a value that is not an
    /// ArrayList, gives null.
    /// </summary>
    public ArrayList GetRankingList(UserKey hs_course_key)
    {
        if (m_toplists == null)
        {
            m_latestErrorMessage = "[CS001] GetRankingList, toplist == null";
            return null;
        }
        ArrayList list = null;
        try
        {
            if (m_toplists.Contains(UserKeyToString(hs_course_key)))
            {
                list = (ArrayList)m_toplists[UserKeyToString(hs_course_key)];
            }
            else
            {
            }
        }
        catch
        {
        }
        return list;
    }

    /// <summary>
    /// ranking is a zero-based index into a list from GetRankingList. Each entry is a table whose
    /// fields are read by the lower-cased key.
    /// </summary>
    public string GetRankingValue(int ranking, UserKey key, ArrayList list)
    {
        if (ranking >= list.Count)
        {
            return null;
        }
        string val = null;
        Hashtable ht = (Hashtable)list[ranking];
        if (ht == null)
        {
            m_latestErrorMessage = "[CS003] GetRanking Value, error";
            return null;
        }
        val = (string)ht[UserKeyToString(key)];
        return val;
    }

    /// <summary>
    /// The payload is Base64 text between the two tags, decoded as ASCII and then parsed by
    /// MiniJSON. If the begin tag sits at index 0, beginIndex is 12; an end tag at 20 then gives an
    /// 8-character slice.
    /// </summary>
    private Hashtable PerseText(string text)
    {
		
        const string beginTag = "<TOILETDASH>";
        const string endTag = "</TOILETDASH>";

        string json;
        int beginIndex = text.IndexOf(beginTag) + beginTag.Length;
        int endIndex = text.IndexOf(endTag);
        // A missing end tag makes the length negative, and bad Base64 throws a FormatException.
        // Both are SystemExceptions, so either one gives null.
        try
        {
            string encoded = text.Substring(beginIndex, endIndex - beginIndex);
			 
            byte[] bin_buf = Convert.FromBase64String(encoded);
            json = Encoding.ASCII.GetString(bin_buf);
        }
        catch (SystemException)
        {
            return null;
        }

        // Decode
        return (Hashtable)MiniJSON.jsonDecode(json);
    }

	private void PrintJsonHash(Hashtable o)
	{
		if (o == null)
		{
			return;
		}
        foreach (object key in o.Keys)
        {
            Check(o[key]);
        }
	}
	
	private void PrintJsonArray(ArrayList a)
	{
		
		for (int i=0; i<a.Count; i++)
		{
 			Check (a[i]);
		}
	}
	
	/// <summary>
	/// Check dispatches on runtime type, so tables and lists nested to any depth are walked; any
	/// other value ends the recursion.
	/// </summary>
	private void Check(object o)
	{
		if (o is Hashtable)
		{
			PrintJsonHash((Hashtable)o);
		}
		else if (o is ArrayList)
		{
			PrintJsonArray((ArrayList)o);
		}
	}

	/// <summary>
	/// Returns 0 for a missing or empty value; "12.5" gives 12.5f.
	/// </summary>
	public float GetUserInfoAsFloat(UserKey key)
	{
		string value = GetUserInfo(key);
		if (string.IsNullOrEmpty(value))
		{
			return 0f;
		}
	
		// The server writes a point as the decimal mark, whatever the device's culture.
		return float.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
	}

    public string GetUserInfo(UserKey key)
    {
        return GetUserInfo(UserKeyToString(key));
    }

    /// <summary>
    /// A value that is not a string makes the cast throw, and the catch turns that into null.
    /// </summary>
    public string GetUserInfo(string key)
	{
        if (m_userInfo == null)
        {
            return null;
        }
        try
        {
            return (string)m_userInfo[key];
        }
        catch
        {
            return null;
        }
	}
	
	[ContextMenu ("GET USER INFO TEST")]
	private void test_get_userinfo()
	{
		StartCoroutine(test_get_user_info_flow());
	}

	/// <summary>
	/// Retries up to 10 times and stops at the first reply that fills m_userInfo.
	/// </summary>
	IEnumerator test_get_user_info_flow()
	{
		m_userInfo = null;
		for (int i=0; i<10; i++)
		{
			yield return StartCoroutine(StartGetUserInfo(53));
			if (m_userInfo != null)
			{
				break;
			}
		}
		if (m_userInfo == null)
		{
			Debug.LogError("CANNOT GET USER INFO FROM SERVER");
			yield break;
		}

	}
    /// <summary>
    /// The "na" defaults mean no key/value pair is sent.
    /// </summary>
    public  IEnumerator StartSetUserInfo(int id, string key= "na", string val="na")
    {
        yield return StartCoroutine(StartSetUserInfo(id, new string[] { key }, new string[] { val }));
    }

    public IEnumerator StartSetUserInfo(int id, string[] keys, string[] vals)
    {
        // Clearing first keeps IsExistUserInfo false while the request runs, and after a download
        // error too.
        m_userInfo = null;

        string url = GetURL(urlmode.urlset)+"?";
        // A negative id sends the literal id=na.
        if (id < 0)
        {
            url+="id=na";
        }
        else
        {
            if (keys != null && keys.Length > 0 && keys[0] == "na")
            {
                Debug.LogError("Unexpected");
            }
            url+="id="+id;
        }
        // Parameters are appended only when the first key and first value are both not "na". For
        // id 7, keys {"score"} and vals {"100"}, the URL becomes ...?id=7&score=100&digest=...
        if (!(keys != null && keys.Length > 0 && keys[0] != "na" && vals[0] != "na"))
        { 
        }
        else
        {
            url += "&" + CreateGetParameter(keys, vals);
        }
        // The digest always uses vals[0], even when it is "na".
        url += "&digest=" + MakeDigest(vals[0]);
        Debug.Log("CP 245ceb64-3b20-4786-8316-3709138f63d8 ------- " + url);
        WWW download = new WWW(url);
        yield return download;

        if (download.error != null)
        {
            Debug.Log(" DOWNLOAD ERROR - " + download.error);
            m_latestErrorMessage = "[CS300] Download Error=" + download.error;
            yield break;
        }
        Debug.Log(download.text);
        Hashtable response = PerseText(download.text);
        if (response != null && (string) response["RESULT"] == "OK") {
			
            m_userInfo = (Hashtable)response["OUTPUT"];
            if (response.Contains("ERROR"))
            {
                m_latestErrorMessage = (string)response["ERROR"];
            }
            Debug.Log("OK");

        }
        else
        {
            m_userInfo = null;
            // If RESULT is not OK and no ERROR key exists, the stored message becomes null.
            m_latestErrorMessage = response == null ? "[CS301] Parse Error" : (string)response["ERROR"];
            Debug.Log("NG");
        }
	}

	[ContextMenu ("SET USER INFO TEST")]
		private void test_set_userinfo()
	{
		StartCoroutine(test_set_user_info_flow());
	}

	IEnumerator test_set_user_info_flow()
	{
		m_userInfo = null;
		for (int i=0; i<10; i++)
		{
			yield return StartCoroutine(StartSetUserInfo(-1, "na", "na"));
			if (m_userInfo != null)
			{
				break;
			}
		}
		if (m_userInfo == null)
		{
			Debug.LogError("CANNOT SET USER INFO FROM SERVER");
			yield break;
		}
		
	}



	public IEnumerator StartGetPositionAll(int id)
	{

        WWW download = new WWW(GetURL(urlmode.urlgp) + id);
        yield return download;
        if (download.error != null)
        {
            m_positionList = null;
            m_latestErrorMessage = "[CS200] Download Error=" + download.error;
            yield break;
        }

        Hashtable response = PerseText(download.text);
        if (response == null || response.Contains("ERROR"))
        {
            m_latestErrorMessage = response == null ? "[CS202] Parse Error" : (string)response["ERROR"];
            m_positionList = null;
        }
        else
        {
            m_positionList = (Hashtable)response["OUTPUT"];
        }

	}

    /// <summary>
    /// Returns -1 when the cache is missing, the key is absent (the empty string fails to parse) or
    /// the value is not an integer; "3" gives 3.
    /// </summary>
    public int GetPosition(UserKey hs_course_key)
    {
        string pos = string.Empty;
        if (m_positionList == null)
        {
            m_latestErrorMessage = "[CS201] GetPosition , m_positionList == null";
            return -1;
        }
        if (m_positionList.Contains(UserKeyToString(hs_course_key)))
        {
            pos = m_positionList[UserKeyToString(hs_course_key)].ToString();
        }
        else
        {
			
        }
        int ret;
        try
        {
            ret = int.Parse(pos);
        }
        catch
        {
            ret = -1;
        }
        return ret;
    }

    private string MakeDigest(string val)
    {
		// Joins the user id, the value and digest_key with semicolons; id 7 and value 100 give
		// "7;100;" followed by digest_key.
		string input = string.Format("{0};{1};{2}", G.UserInfoManager.GetUserID(), val, digest_key);
        return ca.GetSha256Hash( input);
    }
}
