// Stand-in for the Unity engine (UnityEngine.dll): UnityWebRequest over the stand-in's WWW (file:// from disk, http(s):// by HttpClient).
using System;

namespace UnityEngine.Networking
{
	public class DownloadHandler
	{
		readonly WWW m_Www;
		internal DownloadHandler(WWW www) { m_Www = www; }
		public byte[] data { get { return m_Www == null ? null : m_Www.bytes; } }
	}

	public class UnityWebRequest : IDisposable
	{
		readonly string m_Url;
		WWW m_Www;

		UnityWebRequest(string url) { m_Url = url; }

		public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri); }

		public AsyncOperation Send()
		{
			m_Www = new WWW(m_Url);
			WWW www = m_Www;
			return new AsyncOperation(() => www.isDone);
		}

		public string error { get { return m_Www == null ? null : m_Www.error; } }

		public DownloadHandler downloadHandler { get { return new DownloadHandler(m_Www); } }

		public void Dispose() { }
	}
}
