/*
 * Registers itself in G.AppDriverApp, survives scene loads, and opens a signed offer page in the
 * browser. OpenWeb hashes the id, media id and key with SHA-256 and passes the hex digest in the
 * query string.
 */
using System.IO;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using UnityEngine;

public class AppDriverApp : MonoBehaviour
{
    private const int siteId = 0;

    private const int mediaId = 0;

    private const string key = "YOUR_APPDRIVER_KEY";

    /// <summary>
    /// Static, so the first Init call marks initialisation as done for every instance for the rest
    /// of the run.
    /// </summary>
    private static bool bInitDone = false;

	// Use this for initialization
	void Start ()
    {
        G.AppDriverApp = this;

        DontDestroyOnLoad(this.gameObject);
    }

    public void Init(int id)
    {
        // A negative id is only logged; execution continues and can still set the flag.
        if (id < 0)
        {
     	    Debug.LogError("Unexpected");
        }
        if (bInitDone) return;

        bInitDone = true;
    }

    public void OpenWeb(int id)
    {
        // The three values are joined with semicolons in this exact order before hashing, so
        // changing the order or the separator changes the digest.
        string buf = string.Format("{0};{1};{2}", id, mediaId, key);

        string digest = this.GetSha256Hash(buf);

        string url = string.Format("http://appdriver.jp/3.0.{0}i?media_id={1}&identifier={2}&digest={3}", siteId, mediaId, id, digest);
        S.Log(url);
        Application.OpenURL(url);
    }

    private string GetSha256Hash(string input)
    {
        // Hash値を求める SHA256CryptoServiceProvicerクラスを呼び出す
        SHA256 sha256 = SHA256.Create();

        // バイト配列を渡し、Hash値を求める
        byte[] sha256hash = sha256.ComputeHash(new System.Text.UTF8Encoding().GetBytes(input));

        // 求めたHash値を表示する
        StringBuilder stb = new StringBuilder();
        // Each byte becomes two lowercase hex digits, so the 32-byte hash gives a 64-character
        // string.
        for (int i = 0; i < sha256hash.Length; i++) stb.Append(sha256hash[i].ToString("x2"));
        return stb.ToString();
    }
}
