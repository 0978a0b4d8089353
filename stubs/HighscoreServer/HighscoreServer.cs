// Stand-in of the game's highscore server: stores the scores that the add-score URL sends and lists them on the display-score URL.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

/// <summary>HTTP/1.1 server on 127.0.0.1 (port 0 picks a free one). It takes proxy-style and origin-form GETs;
/// the secret defaults to $HIGHSCORE_SECRET, else the key in HSController.</summary>
public sealed class HighscoreServer : IDisposable
{
	static readonly string[] Columns = { "username", "score", "country", "levelnumber", "gamemode", "deviceidentifier", "entryDate", "geklautesspiel" };
	readonly TcpListener listener;
	readonly Thread thread;
	readonly string secret;
	readonly List<string[]> rows = new List<string[]>();
	public readonly int Port;

	public HighscoreServer(int port = 0, string secret = null)
	{
		this.secret = secret ?? Environment.GetEnvironmentVariable("HIGHSCORE_SECRET") ?? "YOUR_SECRET_KEY";
		listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		Port = ((IPEndPoint)listener.LocalEndpoint).Port;
		thread = new Thread(Serve) { IsBackground = true };
		thread.Start();
	}

	/// <summary>Forgets all stored rows.</summary>
	public void Clear() { lock (rows) rows.Clear(); }

	public void Dispose()
	{
		listener.Stop();
		thread.Join();
	}

	void Serve()
	{
		while (true)
		{
			TcpClient client;
			try { client = listener.AcceptTcpClient(); }
			catch (Exception) { return; }
			try { using (client) Handle(client.GetStream()); }
			catch (Exception) { }
		}
	}

	void Handle(NetworkStream stream)
	{
		stream.ReadTimeout = 5000;
		var reader = new StreamReader(stream, Encoding.ASCII);
		string line = reader.ReadLine() ?? "";
		for (string h = line; !string.IsNullOrEmpty(h); h = reader.ReadLine()) { }
		// request line: METHOD TARGET HTTP/1.1; TARGET is http://host/path?query or /path?query
		int a = line.IndexOf(' '), b = line.LastIndexOf(' ');
		string target = a >= 0 && b > a ? line.Substring(a + 1, b - a - 1) : "";
		if (target.StartsWith("http://", StringComparison.OrdinalIgnoreCase))
		{
			int slash = target.IndexOf('/', 7);
			target = slash < 0 ? "/" : target.Substring(slash);
		}
		int q = target.IndexOf('?');
		string path = q < 0 ? target : target.Substring(0, q);
		string file = path.Substring(path.LastIndexOf('/') + 1);
		var query = new Dictionary<string, string>();
		if (q >= 0)
			foreach (string pair in target.Substring(q + 1).Split('&'))
			{
				int e = pair.IndexOf('=');
				if (e > 0) query[pair.Substring(0, e)] = pair.Substring(e + 1);
			}
		string status = "200 OK", body;
		if (file.StartsWith("add") && file.EndsWith("score.php"))
		{
			// the game hashes the username and the score string exactly as it puts them in the URL (the score unescaped)
			string[] row = Columns.Select(c => Value(query, c, c != "score")).ToArray();
			string hash = Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(row[0] + row[1] + secret)));
			if (hash == Value(query, "hash", false))
			{
				lock (rows) rows.Add(row);
				body = "ok\n";
			}
			else { status = "403 Forbidden"; body = "bad hash\n"; }
		}
		else if (file.StartsWith("display") && file.EndsWith("score.php"))
		{
			string mode = Value(query, "gamemode", true);
			var sb = new StringBuilder();
			lock (rows)
				foreach (string[] row in rows.Where(r => r[4] == mode).OrderByDescending(r => Number(r[1])))
					sb.Append(string.Join("|", row.Select(v => v.Replace("|", "").Replace("\r", "").Replace("\n", "")))).Append('\n');
			body = sb.ToString();
		}
		else { status = "404 Not Found"; body = "not found\n"; }
		byte[] content = Encoding.UTF8.GetBytes(body);
		byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: " + content.Length + "\r\nConnection: close\r\n\r\n");
		stream.Write(head);
		stream.Write(content);
	}

	static string Value(Dictionary<string, string> query, string name, bool plusIsSpace)
	{
		if (!query.TryGetValue(name, out string v)) return "";
		return Uri.UnescapeDataString(plusIsSpace ? v.Replace('+', ' ') : v);
	}

	static double Number(string s)
	{
		return double.TryParse(s.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? d : double.MinValue;
	}

	public static void Main(string[] args)
	{
		var server = new HighscoreServer(args.Length > 0 ? int.Parse(args[0]) : 0);
		Console.WriteLine("highscore server on 127.0.0.1:" + server.Port + "; point the game at it with http_proxy=http://127.0.0.1:" + server.Port);
		Thread.Sleep(Timeout.Infinite);
	}
}
