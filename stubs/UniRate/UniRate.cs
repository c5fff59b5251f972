// Small replacement for the UniRate rating plug-in: only applicationVersion, the game's own version, read
// from the assembly that holds the game's scripts.
using System;
using System.Reflection;

public class UniRate
{
	static UniRate instance;
	public static UniRate Instance { get { if (instance == null) instance = new UniRate(); return instance; } }

	public string applicationVersion
	{
		get
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (a.GetType("LoadingController", false) == null) continue;
				AssemblyInformationalVersionAttribute info = a.GetCustomAttribute<AssemblyInformationalVersionAttribute>();
				string v = info != null ? info.InformationalVersion : a.GetName().Version.ToString(3);
				int plus = v.IndexOf('+');
				return plus < 0 ? v : v.Substring(0, plus);
			}
			return string.Empty;
		}
	}
}
