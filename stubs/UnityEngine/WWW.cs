// Stand-in for the Unity engine's WWW, written for this project: real HTTP through HttpClient, to this machine only.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// <summary>
	/// The constructor starts the request on a background task through one shared HttpClient with a
	/// 30-second timeout. A malformed URL, or one that points at another host, finishes at once
	/// with an error. Send stores the body and the upper-cased headers, plus a STATUS line. Finish
	/// writes the error before setting the volatile done flag. Until the request ends, the getters
	/// give empty values and a null error.
	/// </summary>
	public class WWW : IDisposable
	{
		static readonly HttpClient s_Client = new HttpClient(new HttpClientHandler { UseProxy = false, AllowAutoRedirect = true }) { Timeout = TimeSpan.FromSeconds(30) };

		Task m_Task;
		volatile bool m_Done;
		string m_Error;
		byte[] m_Bytes = new byte[0];
		Dictionary<string, string> m_Headers = new Dictionary<string, string>();
		Texture2D m_Texture;

		public WWW(string url) : this(url, null, null)
		{
		}

		public WWW(string url, byte[] postData) : this(url, postData, null)
		{
		}

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			Uri uri;
			if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || (uri.Scheme != "http" && uri.Scheme != "https"))
			{
				Finish("Malformed URL: " + url);
				return;
			}
			if (!IsLoopback(uri))
			{
				Finish("Cannot connect to destination host (only this machine is reachable): " + uri.Host);
				return;
			}
			HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, uri);
			string contentType = null;
			if (headers != null)
			{
				foreach (KeyValuePair<string, string> h in headers)
				{
					if (string.Equals(h.Key, "Content-Type", StringComparison.OrdinalIgnoreCase))
						contentType = h.Value;
					else
						request.Headers.TryAddWithoutValidation(h.Key, h.Value);
				}
			}
			if (postData != null)
			{
				request.Content = new ByteArrayContent(postData);
				request.Content.Headers.TryAddWithoutValidation("Content-Type", contentType ?? "application/x-www-form-urlencoded");
			}
			m_Task = Task.Run(() => Send(request));
		}

		static bool IsLoopback(Uri uri)
		{
			string host = uri.Host.Trim('[', ']');
			if (string.Equals(host, "localhost", StringComparison.OrdinalIgnoreCase))
				return true;
			IPAddress address;
			return IPAddress.TryParse(host, out address) && IPAddress.IsLoopback(address);
		}

		async Task Send(HttpRequestMessage request)
		{
			try
			{
				using (HttpResponseMessage response = await s_Client.SendAsync(request).ConfigureAwait(false))
				{
					byte[] body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					Dictionary<string, string> headers = new Dictionary<string, string>();
					headers["STATUS"] = "HTTP/" + response.Version + " " + (int)response.StatusCode + " " + response.ReasonPhrase;
					foreach (KeyValuePair<string, IEnumerable<string>> h in response.Headers)
						headers[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
					foreach (KeyValuePair<string, IEnumerable<string>> h in response.Content.Headers)
						headers[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
					m_Bytes = body;
					m_Headers = headers;
					Finish(response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase);
				}
			}
			catch (Exception e)
			{
				Finish(e is TaskCanceledException ? "Request timeout" : e.Message);
			}
		}

		void Finish(string error)
		{
			m_Error = error;
			m_Done = true;
		}

		public string url { get; private set; }

		public bool isDone
		{
			get { return m_Done; }
		}

		public string error
		{
			get { return m_Done ? m_Error : null; }
		}

		public byte[] bytes
		{
			get { return m_Done ? m_Bytes : new byte[0]; }
		}

		public string text
		{
			get
			{
				byte[] b = bytes;
				int start = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(b, start, b.Length - start);
			}
		}

		public Dictionary<string, string> responseHeaders
		{
			get { return m_Done ? m_Headers : new Dictionary<string, string>(); }
		}

		public Texture2D texture
		{
			get
			{
				if (m_Texture == null && m_Done)
				{
					m_Texture = new Texture2D(2, 2);
					m_Texture.LoadImage(m_Bytes);
					m_Texture.name = url;
				}
				return m_Texture ?? new Texture2D(2, 2);
			}
		}

		// Stand-in only: blocks until the request is answered (for tests).
		public bool WaitUntilDone(int milliseconds)
		{
			if (m_Task != null)
				m_Task.Wait(milliseconds);
			return m_Done;
		}

		public void Dispose()
		{
		}

		public static string EscapeURL(string s)
		{
			if (s == null)
				return null;
			StringBuilder b = new StringBuilder();
			foreach (byte c in Encoding.UTF8.GetBytes(s))
			{
				if (c >= 'a' && c <= 'z' || c >= 'A' && c <= 'Z' || c >= '0' && c <= '9' || c == '-' || c == '_' || c == '.' || c == '*')
					b.Append((char)c);
				else if (c == ' ')
					b.Append('+');
				else
					b.Append('%').Append(c.ToString("x2"));
			}
			return b.ToString();
		}
	}
}
