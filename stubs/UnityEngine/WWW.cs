// Stand-in for the Unity engine (UnityEngine.dll): WWW fetches a file:// URL from disk at once and an http(s):// URL
// in the background with HttpClient (POST when a form or data is given); WWWForm builds a url-encoded form.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient s_Http = new HttpClient();
		readonly string m_Url;
		volatile bool m_Done;
		byte[] m_Bytes;
		string m_Error;
		Dictionary<string, string> m_Headers = new Dictionary<string, string>();
		AssetBundle m_Bundle;

		public WWW(string url) : this(url, null, null) { }

		public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }

		public WWW(string url, byte[] postData) : this(url, postData, null) { }

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			m_Url = url;
			if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
			{
				string path = FilePath(url);
				if (File.Exists(path)) m_Bytes = File.ReadAllBytes(path); else m_Error = "Couldn't open file " + path;
				m_Done = true;
				return;
			}
			Task.Run(() => Fetch(postData, headers));
		}

		// Unity's cache is not kept: the URL is read each time
		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

		static string FilePath(string url)
		{
			string path = Uri.UnescapeDataString(url.Substring("file://".Length));
			if (path.Length > 2 && path[0] == '/' && path[2] == ':') path = path.Substring(1);
			return path;
		}

		async Task Fetch(byte[] postData, Dictionary<string, string> headers)
		{
			try
			{
				HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, m_Url);
				if (postData != null) request.Content = new ByteArrayContent(postData);
				if (headers != null)
					foreach (KeyValuePair<string, string> h in headers)
						if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value) && request.Content != null)
						{
							request.Content.Headers.Remove(h.Key);
							request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
						}
				using (HttpResponseMessage response = await s_Http.SendAsync(request))
				{
					m_Bytes = await response.Content.ReadAsByteArrayAsync();
					Dictionary<string, string> received = new Dictionary<string, string>();
					foreach (KeyValuePair<string, IEnumerable<string>> h in response.Headers) received[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
					foreach (KeyValuePair<string, IEnumerable<string>> h in response.Content.Headers) received[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
					received["STATUS"] = "HTTP/" + response.Version + " " + (int)response.StatusCode + " " + response.ReasonPhrase;
					m_Headers = received;
					if (!response.IsSuccessStatusCode) m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				m_Error = e.InnerException != null ? e.InnerException.Message : e.Message;
			}
			m_Done = true;
		}

		public override bool keepWaiting { get { return !m_Done; } }

		public bool isDone { get { return m_Done; } }

		/// <summary>
		/// Progress is only ever 0 or 1 here. Unity reports a fraction while the download runs.
		/// </summary>
		public float progress { get { return m_Done ? 1f : 0f; } }

		public string url { get { return m_Url; } }

		public string error { get { return m_Done ? m_Error : null; } }

		public byte[] bytes { get { return m_Done && m_Bytes != null ? m_Bytes : new byte[0]; } }

		public string text { get { return TextAsset.Decode(bytes); } }

		// a new texture of the downloaded image each time
		public Texture2D texture
		{
			get
			{
				Texture2D t = new Texture2D(2, 2);
				t.LoadImage(bytes);
				return t;
			}
		}

		public Dictionary<string, string> responseHeaders { get { return m_Done ? m_Headers : new Dictionary<string, string>(); } }

		// the downloaded data read as a bundle (see AssetBundle)
		public AssetBundle assetBundle
		{
			get
			{
				if (m_Bundle != null || !m_Done || m_Error != null) return m_Bundle;
				string file = m_Url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? FilePath(m_Url) : Path.Combine(Application.temporaryCachePath, Guid.NewGuid().ToString("N") + ".ab");
				if (!File.Exists(file)) File.WriteAllBytes(file, m_Bytes);
				m_Bundle = AssetBundle.LoadFromFile(file);
				return m_Bundle;
			}
		}

		/// <summary>
		/// This does nothing in the stub. Unity's Dispose stops a running download and frees its
		/// data.
		/// </summary>
		public void Dispose() { }
	}

	public class WWWForm
	{
		readonly StringBuilder m_Data = new StringBuilder();

		public void AddField(string fieldName, string value)
		{
			if (m_Data.Length > 0) m_Data.Append('&');
			m_Data.Append(Uri.EscapeDataString(fieldName)).Append('=').Append(Uri.EscapeDataString(value ?? ""));
		}

		public Dictionary<string, string> headers
		{
			get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; }
		}

		public byte[] data { get { return Encoding.UTF8.GetBytes(m_Data.ToString()); } }
	}
}
