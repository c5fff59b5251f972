// Stand-in for the engine (UnityEngine): plain, headless; just what the game's scripts call. WWW: reads file:// URLs.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		public string url { get; }
		public byte[] bytes { get; }
		public string error { get; }
		public bool isDone => true;
		public float progress => 1f;
		public string text => bytes == null ? "" : Encoding.UTF8.GetString(bytes);
		public WWW(string url)
		{
			this.url = url;
			try
			{
				Uri u = new Uri(url);
				if (!u.IsFile) error = "unsupported URL: " + url;
				else bytes = File.ReadAllBytes(u.LocalPath);
			}
			catch (Exception e) { error = e.Message; }
		}
		public static string EscapeURL(string s) => Uri.EscapeDataString(s);
		public static string UnEscapeURL(string s) => Uri.UnescapeDataString(s);
		public void Dispose() { }
	}
}
