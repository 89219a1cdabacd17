// Stand-in for Unity's WWW and WWWForm: file:// reads the disk, http(s)://host/path goes to $GAME_SERVER_URL/host/path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWWForm
	{
		readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }

		public Dictionary<string, string> headers
		{
			get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; }
		}

		public byte[] data
		{
			get { return Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => WWW.EscapeURL(f.Key) + "=" + WWW.EscapeURL(f.Value)))); }
		}
	}

	public sealed class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient();
		readonly CancellationTokenSource cancel = new CancellationTokenSource();
		volatile bool done;
		byte[] m_Bytes = new byte[0];
		string m_Error;

		public string url { get; private set; }
		public Dictionary<string, string> responseHeaders { get; private set; } = new Dictionary<string, string>();

		public WWW(string url) : this(url, null, null) { }
		public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			Task.Run(() => Fetch(postData, headers));
		}

		async Task Fetch(byte[] postData, Dictionary<string, string> headers)
		{
			try
			{
				if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
				{
					m_Bytes = await File.ReadAllBytesAsync(Uri.UnescapeDataString(url.Substring(7)), cancel.Token);
					return;
				}
				// Unlike Unity's WWW, which sends the request to the URL itself, this stub sends
				// each http(s) request to the server named by the GAME_SERVER_URL environment
				// variable, with the part of the URL after :// appended as the path. Without that
				// variable the request ends at once with the error "no network".
				string server = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
				int scheme = url.IndexOf("://", StringComparison.Ordinal);
				if (string.IsNullOrEmpty(server)) { m_Error = "no network"; return; }
				if (scheme < 0) { m_Error = "<url> malformed"; return; }
				HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, server.TrimEnd('/') + "/" + url.Substring(scheme + 3));
				if (postData != null)
				{
					request.Content = new ByteArrayContent(postData);
					foreach (KeyValuePair<string, string> h in headers ?? new Dictionary<string, string>())
						if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value)) request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
				}
				using (HttpResponseMessage response = await client.SendAsync(request, cancel.Token))
				{
					m_Bytes = await response.Content.ReadAsByteArrayAsync(cancel.Token);
					responseHeaders = response.Headers.Concat(response.Content.Headers).ToDictionary(h => h.Key.ToUpperInvariant(), h => string.Join(", ", h.Value));
					responseHeaders["STATUS"] = "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
					if (!response.IsSuccessStatusCode) m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				m_Error = e is OperationCanceledException ? "aborted" : e.Message;
			}
			finally
			{
				done = true;
			}
		}

		public bool isDone { get { return done; } }
		public string error { get { return done ? m_Error : null; } }

		public byte[] bytes
		{
			get
			{
				if (!done) throw new UnityException("WWW is not ready downloading yet");
				return m_Bytes;
			}
		}

		public string text { get { return TextAsset.Utf8(bytes); } }

		public Texture2D texture
		{
			get
			{
				Texture2D tex = new Texture2D(2, 2);
				LoadImageIntoTexture(tex);
				return tex;
			}
		}

		public void LoadImageIntoTexture(Texture2D tex) { tex.LoadImage(bytes); }

		public void Dispose() { cancel.Cancel(); }

		public static string EscapeURL(string s) { return Uri.EscapeDataString(s ?? "").Replace("%20", "+"); }
	}
}
