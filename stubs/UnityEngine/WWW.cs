// Stand-in for UnityEngine's WWW and WWWForm (Unity is not rebuilt): real HTTP through HttpClient, started at
// construction and finished in the background (isDone). The proxy is env var http_proxy, read at each request.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Web;

namespace UnityEngine
{
	public class WWWForm
	{
		readonly List<KeyValuePair<string, string>> m_fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) { m_fields.Add(new KeyValuePair<string, string>(fieldName, value)); }

		public byte[] data { get { return new FormUrlEncodedContent(m_fields).ReadAsByteArrayAsync().Result; } }
	}

	public class WWW : IDisposable
	{
		readonly string m_url;
		byte[] m_bytes;
		string m_error;
		volatile bool m_isDone;
		Task m_fetch;
		AssetBundle m_assetBundle;
		bool m_bundleRead;

		public WWW(string url) : this(url, (WWWForm)null) { }

		public WWW(string url, WWWForm form)
		{
			m_url = url;
			m_fetch = Task.Run(() => Fetch(form == null ? null : form.data, null));
		}

		WWW(string url, byte[] cached, string cacheKey)
		{
			m_url = url;
			if (cached != null) {
				m_bytes = cached;
				m_isDone = true;
			} else {
				m_fetch = Task.Run(() => Fetch(null, cacheKey));
			}
		}

		/// <summary>
		/// The cache here is an in-memory dictionary that is lost when the process ends. Unity
		/// keeps downloaded bundles on disk.
		/// </summary>
		public static WWW LoadFromCacheOrDownload(string url, int version)
		{
			string key = url + "#" + version;
			byte[] cached;
			lock (Caching.s_bundles) Caching.s_bundles.TryGetValue(key, out cached);
			return new WWW(url, cached, key);
		}

		async Task Fetch(byte[] post, string cacheKey)
		{
			try {
				string proxy = Environment.GetEnvironmentVariable("http_proxy");
				HttpClientHandler handler = new HttpClientHandler();
				if (string.IsNullOrEmpty(proxy)) {
					handler.UseProxy = false;
				} else {
					handler.Proxy = new WebProxy(proxy);
					handler.UseProxy = true;
				}
				using (HttpClient client = new HttpClient(handler)) {
					HttpResponseMessage res;
					if (post == null) {
						res = await client.GetAsync(m_url);
					} else {
						ByteArrayContent content = new ByteArrayContent(post);
						content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/x-www-form-urlencoded");
						res = await client.PostAsync(m_url, content);
					}
					m_bytes = await res.Content.ReadAsByteArrayAsync();
					if (res.IsSuccessStatusCode) {
						if (cacheKey != null) {
							lock (Caching.s_bundles) Caching.s_bundles[cacheKey] = m_bytes;
						}
					} else {
						m_error = (int)res.StatusCode + " " + res.ReasonPhrase;
					}
				}
			} catch (Exception e) {
				m_error = e.Message;
			}
			m_isDone = true;
		}

		// Simulated time stands still while a request is in flight, so a run is the same on every machine.
		public bool isDone { get { if (m_fetch != null) m_fetch.Wait(30000); return m_isDone; } }
		public string error { get { return m_error; } }
		public string text { get { return m_bytes == null ? "" : Encoding.UTF8.GetString(m_bytes); } }

		public AssetBundle assetBundle
		{
			get
			{
				if (!m_bundleRead && m_isDone && m_error == null && m_bytes != null) {
					m_bundleRead = true;
					m_assetBundle = AssetBundle.FromBytes(m_bytes);
				}
				return m_assetBundle;
			}
		}

		/// <summary>
		/// Only drops the bytes and bundle here, and a request still in flight keeps running.
		/// Unity's Dispose stops a download that is still going.
		/// </summary>
		public void Dispose()
		{
			m_bytes = null;
			m_assetBundle = null;
		}

		public static string EscapeURL(string s) { return HttpUtility.UrlEncode(s, Encoding.UTF8); }
	}
}
