// Stand-in for the engine (UnityEngine): plain, headless; just what the game's scripts call. WWW: reads file:// URLs.
using System;
using System.IO;

namespace UnityEngine
{
	public class WWW
	{
		public byte[] bytes { get; }
		public string error { get; }
		public bool isDone => true;
		public WWW(string url)
		{
			try
			{
				Uri u = new Uri(url);
				if (!u.IsFile) error = "unsupported URL: " + url;
				else bytes = File.ReadAllBytes(u.LocalPath);
			}
			catch (Exception e) { error = e.Message; }
		}
	}
}
