// Part of the headless stand-in of the engine: a real HTTP GET; the standard http_proxy variable decides where it goes.
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		static readonly HttpClient client = new HttpClient();
		volatile bool done;
		string err;
		byte[] data = new byte[0];

		/// <summary>Starts the GET at once on a background task; isDone turns true when it has ended.</summary>
		public WWW(string url)
		{
			Task.Run(async () =>
			{
				try
				{
					using (HttpResponseMessage r = await client.GetAsync(url))
					{
						data = await r.Content.ReadAsByteArrayAsync();
						if (!r.IsSuccessStatusCode) err = (int)r.StatusCode + " " + r.ReasonPhrase;
					}
				}
				catch (Exception e) { err = e.Message; }
				done = true;
			});
		}

		public bool isDone { get { return done; } }
		/// <summary>Null until done and on success; the failure's message otherwise (also for a non-2xx status).</summary>
		public string error { get { return done ? err : null; } }
		public string text { get { return done ? Encoding.UTF8.GetString(data) : ""; } }

		/// <summary>Form-style escaping: spaces become '+'.</summary>
		public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
	}
}
