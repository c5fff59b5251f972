// The host's input: runs one typed command on the main thread, as a finger or the keyboard would, and returns
// what it prints. PATH is an object path from the scene root ('/'-separated names, a root object's name first).
// `wait` and `quit` pace and end the run, so Program handles them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Commands
{
	public const string Usage = "commands: click PATH | press PATH | release PATH | drag PATH | type PATH TEXT | submit PATH | " +
		"slide PATH VALUE | scroll PATH PIXELS | key KEYCODE | wait SECONDS | show [PATH] | quit";

	public static string Run(string line)
	{
		string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return "";
		string rest = words.Length > 1 ? words[1].Trim() : "";
		try
		{
			switch (words[0])
			{
				case "click": return Touch(rest, true, true, true);
				case "press": return Touch(rest, true, false, false);
				case "release": return Touch(rest, false, true, false);
				case "drag":
				{
					string err;
					GameObject g = Target(rest, true, out err);
					if (g == null) return err;
					PressHandlers h = g.GetComponent<PressHandlers>();
					if (h == null) return "error: nothing to drag at '" + rest + "'";
					h.Drag();
					return "";
				}
				case "type": return Type(rest);
				case "submit":
				{
					string err;
					UIInput input = Need<UIInput>(rest, out err);
					if (input == null) return err;
					input.Submit();
					return "";
				}
				case "slide":
				case "scroll":
				{
					int cut = rest.LastIndexOf(' ');
					float value;
					if (cut < 0 || !float.TryParse(rest.Substring(cut + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
						return "error: usage: " + words[0] + " PATH " + (words[0] == "slide" ? "VALUE" : "PIXELS");
					string err, path = rest.Substring(0, cut).Trim();
					if (words[0] == "slide")
					{
						UIProgressBar bar = Need<UIProgressBar>(path, out err);
						if (bar == null) return err;
						bar.value = value;
					}
					else
					{
						UIScrollView view = Need<UIScrollView>(path, out err);
						if (view == null) return err;
						view.MoveRelative(new Vector3(0f, value, 0f));
					}
					return "";
				}
				case "key":
				{
					KeyCode key;
					if (!Enum.TryParse<KeyCode>(rest, true, out key)) return "error: unknown key '" + rest + "'";
					Driver.KeyDown(key);
					return "";
				}
				case "show": return Show(rest);
				case "wait":
				case "quit": return "error: " + words[0] + " is handled by the program's loop";
				default: return "error: unknown command '" + words[0] + "'; " + Usage;
			}
		}
		catch (Exception e)
		{
			// A script's handler threw: report it as the engine would and go on.
			Driver.Errors.Add(e);
			Debug.LogException(e);
			return "error: " + e.GetType().Name + ": " + e.Message;
		}
	}

	// A tap is a press, a release and a click.
	static string Touch(string path, bool press, bool release, bool click)
	{
		string err;
		GameObject g = Target(path, true, out err);
		if (g == null) return err;
		PressHandlers h = g.GetComponent<PressHandlers>();
		UIButton b = click ? g.GetComponent<UIButton>() : null;
		if (h == null && b == null) return "error: nothing to " + (click ? "click" : press ? "press" : "release") + " at '" + path + "'";
		if (h != null && press) h.Press();
		if (h != null && release) h.Release();
		if (b != null) b.OnClick();
		return "";
	}

	// The longest leading part of the text that names an input is the path; the rest is typed into it.
	static string Type(string rest)
	{
		for (int cut = rest.Length; cut > 0; cut = rest.LastIndexOf(' ', cut - 1))
		{
			GameObject g = Find(rest.Substring(0, cut));
			if (g == null || g.GetComponent<UIInput>() == null) continue;
			string err;
			UIInput input = Need<UIInput>(rest.Substring(0, cut), out err);
			if (input == null) return err;
			input.value = cut < rest.Length ? rest.Substring(cut + 1) : "";
			return "";
		}
		return "error: no input at the start of '" + rest + "'";
	}

	static T Need<T>(string path, out string err) where T : Component
	{
		GameObject g = Target(path, false, out err);
		if (g == null) return null;
		T c = g.GetComponent<T>();
		if (c == null) err = "error: no " + typeof(T).Name + " at '" + path + "'";
		return c;
	}

	static GameObject Target(string path, bool touch, out string err)
	{
		err = null;
		GameObject g = Find(path);
		if (g == null) err = "error: no object at '" + path + "'";
		else if (!g.activeInHierarchy) err = "error: '" + path + "' is not active";
		else if (touch && g.GetComponent<Collider>() != null && !g.GetComponent<Collider>().enabled) err = "error: '" + path + "' takes no touches now";
		return err == null ? g : null;
	}

	static List<Transform> Roots()
	{
		List<Transform> roots = new List<Transform>();
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>()) if (t.parent == null) roots.Add(t);
		return roots;
	}

	static List<Transform> Kids(Transform t)
	{
		List<Transform> kids = new List<Transform>();
		foreach (Transform k in t) kids.Add(k);
		return kids;
	}

	/// The object at PATH among the scene's objects (active ones first when names repeat; exact case first), or null.
	public static GameObject Find(string path)
	{
		path = path.Trim().Trim('/');
		List<Transform> roots = Roots();
		Transform t = Resolve(roots, path, StringComparison.Ordinal) ?? Resolve(roots, path, StringComparison.OrdinalIgnoreCase);
		return t != null ? t.gameObject : null;
	}

	static Transform Resolve(List<Transform> level, string path, StringComparison cmp)
	{
		for (int pass = 0; pass < 2; pass++)
			foreach (Transform t in level)
			{
				if (t.gameObject.activeSelf != (pass == 0)) continue;
				string n = Name(t);
				if (string.Equals(path, n, cmp)) return t;
				if (path.Length > n.Length && path[n.Length] == '/' && string.Compare(path, 0, n, 0, n.Length, cmp) == 0)
				{
					Transform f = Resolve(Kids(t), path.Substring(n.Length + 1), cmp);
					if (f != null) return f;
				}
			}
		return null;
	}

	// A name as typed in a path: a line break in it (some rows are named after two-line titles) is a space.
	static string Name(Transform t)
	{
		return t.name.Replace('\n', ' ');
	}

	public static string PathOf(Transform t)
	{
		return t.parent == null ? Name(t) : PathOf(t.parent) + "/" + Name(t);
	}

	static readonly Regex ColourCodes = new Regex(@"\[([0-9a-fA-F]{6}|-)\]");

	// The screen as text: each visible label ("path: text") and sprite ("path: [sprite]") under PATH, or everywhere.
	static string Show(string path)
	{
		StringBuilder sb = new StringBuilder();
		if (path.Length == 0)
			foreach (Transform r in Roots()) Show(r, Name(r), sb);
		else
		{
			string err;
			GameObject g = Target(path, false, out err);
			if (g == null) return err;
			Show(g.transform, PathOf(g.transform), sb);
		}
		return sb.ToString().TrimEnd('\n');
	}

	static void Show(Transform t, string path, StringBuilder sb)
	{
		if (!t.gameObject.activeSelf) return;
		foreach (UIWidget w in t.GetComponents<UIWidget>())
		{
			if (!w.enabled || w.alpha <= 0.001f) continue;
			UILabel label = w as UILabel;
			UISprite sprite = w as UISprite;
			if (label != null && !string.IsNullOrEmpty(label.text))
				sb.Append(path).Append(": ").Append(ColourCodes.Replace(label.text, "").Replace("\n", " | ")).Append('\n');
			else if (sprite != null)
				sb.Append(path).Append(": [").Append(sprite.spriteName).Append("]\n");
		}
		foreach (Transform k in Kids(t)) Show(k, path + "/" + Name(k), sb);
	}
}
