// Stand-in for the game's servers (a game's server is not rebuilt): the ranking server (getuserinfo, setuserinfo,
// getranking, getposition as ClientSvc sends and parses them), the asset server (Info/Version.txt and the bundle files
// A/{name}.unity3d that AssetBundles downloads) and the help page ACheckHelpHtml reads. Files come from data/ beside
// the program. The game's URLs are not edited: requests arrive as at an HTTP proxy (absolute URL in the request line,
// through http_proxy) and are dispatched on host and path. Listens on 127.0.0.1 only.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

public static class GameServer
{
	const string digest_key = "DIGEST_KEY_PLACEHOLDER";
	const string beginTag = "<TOILETDASH>";
	const string endTag = "</TOILETDASH>";

	static readonly string[] m_hsKeys = {
		"hs_train_len", "hs_train_time", "hs_town_len", "hs_town_time", "hs_airport_len", "hs_airport_time",
		"hs_office_len", "hs_office_time", "hs_comike_len", "hs_comike_time", "hs_zombie_len", "hs_zombie_time" };
	static readonly string[] m_keys = new string[] {
		"id", "device", "name", "md5", "status", "created", "updated", "appdriver_point", "last_purchased_item" }.Concat(m_hsKeys).ToArray();

	static readonly object m_lock = new object();
	static List<Dictionary<string, string>> m_users;
	static string m_usersFile;
	static TcpListener m_listener;

	public static string ProxyUrl { get; private set; }

	public static void Main(string[] args)
	{
		Start(args.Length > 0 ? int.Parse(args[0]) : 0, args.Length > 1 ? args[1] : null);
		Console.WriteLine(ProxyUrl);
		ManualResetEvent done = new ManualResetEvent(false);
		Console.CancelKeyPress += (s, e) => { e.Cancel = true; done.Set(); };
		done.WaitOne();
		Stop();
	}

	public static int Start(int port = 0, string usersFile = null)
	{
		Stop();
		m_usersFile = usersFile;
		m_users = usersFile != null && File.Exists(usersFile)
			? JsonSerializer.Deserialize<List<Dictionary<string, string>>>(File.ReadAllText(usersFile))
			: new List<Dictionary<string, string>>();
		TcpListener listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		m_listener = listener;
		port = ((IPEndPoint)listener.LocalEndpoint).Port;
		ProxyUrl = "http://127.0.0.1:" + port;
		Task.Run(() => Accept(listener));
		return port;
	}

	public static void Stop()
	{
		if (m_listener != null)
		{
			m_listener.Stop();
			m_listener = null;
		}
	}

	static async Task Accept(TcpListener listener)
	{
		while (true)
		{
			TcpClient client;
			try
			{
				client = await listener.AcceptTcpClientAsync();
			}
			catch (Exception)
			{
				return;
			}
			_ = Serve(client);
		}
	}

	// One connection: HTTP/1.1 requests answered in turn until the client closes.
	static async Task Serve(TcpClient client)
	{
		try
		{
			using (client)
			using (NetworkStream ns = client.GetStream())
			using (StreamReader reader = new StreamReader(ns, Encoding.Latin1))
			{
				string line;
				while ((line = await reader.ReadLineAsync()) != null)
				{
					if (line.Length == 0)
					{
						continue;
					}
					string[] parts = line.Split(' ');
					string host = string.Empty;
					int length = 0;
					bool close = parts.Length < 3 || parts[2] != "HTTP/1.1";
					string h;
					while (!string.IsNullOrEmpty(h = await reader.ReadLineAsync()))
					{
						int c = h.IndexOf(':');
						string name = c < 0 ? h : h.Substring(0, c).Trim().ToLowerInvariant();
						string val = c < 0 ? string.Empty : h.Substring(c + 1).Trim();
						if (name == "host") host = val;
						else if (name == "content-length") length = int.Parse(val);
						else if ((name == "connection" || name == "proxy-connection") && val.ToLowerInvariant() == "close") close = true;
					}
					if (length > 0)
					{
						await reader.ReadBlockAsync(new char[length], 0, length);
					}
					string type;
					byte[] body;
					int status = Answer(parts.Length > 1 ? parts[1] : "/", host, out type, out body);
					string head = "HTTP/1.1 " + status + (status == 200 ? " OK" : status == 404 ? " Not Found" : " Bad Request")
						+ "\r\nContent-Type: " + type + "\r\nContent-Length: " + body.Length + (close ? "\r\nConnection: close" : "") + "\r\n\r\n";
					await ns.WriteAsync(Encoding.ASCII.GetBytes(head));
					await ns.WriteAsync(body);
					if (close)
					{
						return;
					}
				}
			}
		}
		catch (IOException)
		{
		}
	}

	static int Answer(string target, string host, out string type, out byte[] body)
	{
		type = "text/plain";
		body = null;
		try
		{
			Uri uri = new Uri(target, UriKind.RelativeOrAbsolute);
			if (!uri.IsAbsoluteUri)
			{
				uri = new Uri("http://" + host + target);
			}
			string path = uri.AbsolutePath;
			int qi = target.IndexOf('?');
			List<string[]> query = new List<string[]>();
			foreach (string pair in (qi < 0 ? string.Empty : target.Substring(qi + 1)).Split('&', StringSplitOptions.RemoveEmptyEntries))
			{
				int e = pair.IndexOf('=');
				query.Add(e < 0 ? new string[] { WebUtility.UrlDecode(pair), string.Empty }
					: new string[] { WebUtility.UrlDecode(pair.Substring(0, e)), WebUtility.UrlDecode(pair.Substring(e + 1)) });
			}
			switch (uri.Host)
			{
			case "ranking.prod.example":
			case "ranking.dev.example":
				Dictionary<string, object> reply = Ranking(path, query);
				if (reply != null)
				{
					type = "text/html";
					body = Encoding.ASCII.GetBytes(beginTag + Convert.ToBase64String(JsonSerializer.SerializeToUtf8Bytes(reply)) + endTag);
				}
				break;
			case "assets.example":
				int i = path.LastIndexOf("/3/");
				string rel = i < 0 ? string.Empty : path.Substring(i + 3);
				if (rel == "Info/Version.txt" || Regex.IsMatch(rel, @"^A/\w+\.unity3d$"))
				{
					body = ReadData(rel);
				}
				break;
			case "help.example":
				if (path == "/app/3/help/Web/index.html")
				{
					type = "text/html";
					body = ReadData("help/index.html");
				}
				break;
			}
		}
		catch (UriFormatException e)
		{
			body = Encoding.ASCII.GetBytes(e.Message);
			return 400;
		}
		if (body == null)
		{
			body = Encoding.ASCII.GetBytes("Not Found: " + target);
			return 404;
		}
		return 200;
	}

	static byte[] ReadData(string rel)
	{
		string file = Path.Combine(AppContext.BaseDirectory, "data", rel);
		return File.Exists(file) ? File.ReadAllBytes(file) : null;
	}

	static string Get(List<string[]> query, string key)
	{
		string[] pair = query.FirstOrDefault(p => p[0] == key);
		return pair == null ? null : pair[1];
	}

	static Dictionary<string, object> Ranking(string path, List<string[]> query)
	{
		lock (m_lock)
		{
			try
			{
				string id = Get(query, "id");
				Dictionary<string, string> user = m_users.FirstOrDefault(u => u["id"] == id);
				Dictionary<string, object> output = new Dictionary<string, object>();
				switch (path)
				{
				case "/getuserinfo.php":
					return user == null ? Error("no such user") : Ok(user);
				case "/setuserinfo.php":
					List<string[]> pairs = query.Where(p => p[0] != "id" && p[0] != "digest").ToList();
					string input = string.Format("{0};{1};{2}", id == "na" ? "N/A" : id, pairs.Count > 0 ? pairs[0][1] : "na", digest_key);
					if (Convert.ToHexStringLower(SHA256.HashData(Encoding.UTF8.GetBytes(input))) != Get(query, "digest"))
					{
						return Error("digest mismatch");
					}
					string now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
					if (id == "na")
					{
						user = m_keys.ToDictionary(k => k, k => string.Empty);
						user["id"] = (m_users.Select(u => int.Parse(u["id"])).DefaultIfEmpty(0).Max() + 1).ToString();
						user["appdriver_point"] = "0";
						user["created"] = now;
						m_users.Add(user);
					}
					if (user == null)
					{
						return Error("no such user");
					}
					foreach (string[] p in pairs)
					{
						if (p[0] == "add_appdriver_point")
						{
							user["appdriver_point"] = (int.Parse(user["appdriver_point"]) + int.Parse(p[1])).ToString();
						}
						else if (user.ContainsKey(p[0]) && (!m_hsKeys.Contains(p[0]) || Better(p[0], p[1], user[p[0]])))
						{
							user[p[0]] = p[1];
						}
					}
					user["updated"] = now;
					if (m_usersFile != null)
					{
						File.WriteAllText(m_usersFile, JsonSerializer.Serialize(m_users, new JsonSerializerOptions { WriteIndented = true }));
					}
					return Ok(user);
				case "/getranking.php":
					if (Get(query, "cmd") != "all")
					{
						return Error("unknown cmd");
					}
					int tops = int.Parse(Get(query, "numoftops"));
					foreach (string k in m_hsKeys)
					{
						output[k] = Ranked(k).Take(tops).Select(u => new Dictionary<string, string> { { "id", u["id"] }, { "name", u["name"] }, { k, u[k] } }).ToList();
					}
					break;
				case "/getposition.php":
					if (Get(query, "cmd") != "all" || user == null)
					{
						return Error(user == null ? "no such user" : "unknown cmd");
					}
					foreach (string k in m_hsKeys)
					{
						int position = Ranked(k).IndexOf(user) + 1;
						if (position > 0)
						{
							output[k] = position.ToString();
						}
					}
					break;
				default:
					return null;
				}
				return new Dictionary<string, object> { { "RESULT", "OK" }, { "OUTPUT", output } };
			}
			catch (Exception e) when (e is FormatException || e is ArgumentNullException || e is OverflowException)
			{
				return Error(e.Message);
			}
		}
	}

	static Dictionary<string, object> Ok(Dictionary<string, string> user)
	{
		return new Dictionary<string, object> { { "RESULT", "OK" }, { "OUTPUT", user } };
	}

	static Dictionary<string, object> Error(string message)
	{
		return new Dictionary<string, object> { { "RESULT", "NG" }, { "ERROR", message } };
	}

	// A record is a positive number; 0, empty or unreadable is no record.
	static double Score(string val)
	{
		double d;
		return double.TryParse(val, NumberStyles.Float, CultureInfo.InvariantCulture, out d) && d > 0 ? d : double.NaN;
	}

	// A longer distance (_len) or a shorter time (_time) is better, as UserInfoManager keeps them.
	static bool Better(string key, string val, string old)
	{
		double v = Score(val), o = Score(old);
		return !double.IsNaN(v) && (double.IsNaN(o) || (key.EndsWith("_len") ? v > o : v < o));
	}

	static List<Dictionary<string, string>> Ranked(string key)
	{
		return m_users.Where(u => !double.IsNaN(Score(u[key])))
			.OrderBy(u => key.EndsWith("_len") ? -Score(u[key]) : Score(u[key])).ThenBy(u => int.Parse(u["id"])).ToList();
	}
}
