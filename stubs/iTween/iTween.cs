// Small replacement for iTween: Hash, MoveTo along a "path" over "time" (after "delay") with "easetype", and
// PutOnPath; both follow a Catmull-Rom curve through the points. A MoveTo is an iTween component on its target.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeInOutSine, easeOutExpo }

	Vector3[] controls;
	float time = 1f, delay, elapsed;
	EaseType ease = EaseType.easeOutExpo;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	// The path is in world space; like iTween, the object first runs from where it is to the path's start.
	public static void MoveTo(GameObject target, Hashtable args)
	{
		Vector3[] path = args["path"] as Vector3[] ?? Array.ConvertAll((Transform[])args["path"], t => t.position);
		if (path[0] != target.transform.position)
		{
			Vector3[] p = new Vector3[path.Length + 1];
			p[0] = target.transform.position;
			path.CopyTo(p, 1);
			path = p;
		}
		iTween tween = target.AddComponent<iTween>();
		tween.controls = Controls(path);
		if (args.Contains("time")) tween.time = Convert.ToSingle(args["time"]);
		if (args.Contains("delay")) tween.delay = Convert.ToSingle(args["delay"]);
		if (args.Contains("easetype")) tween.ease = (EaseType)args["easetype"];
	}

	public static void PutOnPath(GameObject target, Transform[] path, float percent)
	{
		PutOnPath(target, Array.ConvertAll(path, t => t.position), percent);
	}

	public static void PutOnPath(GameObject target, Vector3[] path, float percent)
	{
		target.transform.position = Interp(Controls(path), percent);
	}

	void Update()
	{
		if (delay > 0f) { delay -= Time.deltaTime; return; }
		elapsed += Time.deltaTime;
		float t = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
		float e = ease == EaseType.easeInOutSine ? 0.5f - 0.5f * Mathf.Cos(Mathf.PI * t) : (t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t));
		transform.position = Interp(controls, e);
		if (t >= 1f) Destroy(this);
	}

	// The points with one extra control point at each end: mirrored, or wrapped round for a closed path.
	static Vector3[] Controls(Vector3[] p)
	{
		int n = p.Length;
		Vector3[] c = new Vector3[n + 2];
		p.CopyTo(c, 1);
		bool closed = n > 2 && p[0] == p[n - 1];
		c[0] = closed ? p[n - 2] : p[0] + (p[0] - p[1]);
		c[n + 1] = closed ? p[1] : p[n - 1] + (p[n - 1] - p[n - 2]);
		return c;
	}

	// Each segment between two points takes an equal share of t.
	static Vector3 Interp(Vector3[] c, float t)
	{
		int sections = c.Length - 3;
		int i = Math.Min((int)Math.Floor(t * sections), sections - 1);
		float u = t * sections - i;
		Vector3 a = c[i], b = c[i + 1], d = c[i + 2], e = c[i + 3];
		return 0.5f * ((-a + 3f * b - 3f * d + e) * (u * u * u) + (2f * a - 5f * b + 4f * d - e) * (u * u) + (d - a) * u + 2f * b);
	}
}
