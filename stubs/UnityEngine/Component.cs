// Stand-in for the engine (UnityEngine): plain, headless; just what the game's scripts call. Component, Behaviour, MonoBehaviour, coroutines.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject => go;
		public virtual Transform transform => go?.transform;
		public override string name { get => go != null ? go.name : base.name; set { if (go != null) go.name = value; else base.name = value; } }
		public T GetComponent<T>() => go.GetComponent<T>();
		public T[] GetComponents<T>() => go.GetComponents<T>();
		public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>(false);
		// The old shortcuts.
		public Renderer renderer => go.renderer;
		public Collider collider => go.collider;
		public Animation animation => go.animation;
	}

	public class Behaviour : Component
	{
		internal bool isOn = true;
		public bool enabled
		{
			get => isOn;
			set
			{
				if (isOn == value) return;
				isOn = value;
				if (this is MonoBehaviour m && m.awake && go != null && go.Live) World.Call(m, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awake, started;
		internal readonly List<Coroutine> routines = new List<Coroutine>();
		internal readonly List<Invocation> invokes = new List<Invocation>();

		public Coroutine StartCoroutine(IEnumerator routine) => Begin(routine, null);
		public Coroutine StartCoroutine(string methodName, object value)
		{
			object r = World.Call(this, methodName, value, false, true);
			return r is IEnumerator e ? Begin(e, methodName) : null;
		}
		internal Coroutine Begin(IEnumerator routine, string byName)
		{
			Coroutine c = new Coroutine { owner = this, byName = byName };
			if (routine == null) { c.done = true; return c; }
			// Unity logs the same error but returns null; here a finished Coroutine comes back, so
			// a routine yielding it goes on at once.
			if (go == null || !go.activeInHierarchy) { Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!"); c.done = true; return c; }
			c.stack.Push(routine);
			routines.Add(c);
			c.Step();
			return c;
		}
		public void StopCoroutine(string methodName) { foreach (Coroutine c in routines.ToArray()) if (c.byName == methodName) c.Stop(); }

		public void Invoke(string methodName, float time) => invokes.Add(new Invocation { method = methodName, due = Time.time + time, rate = -1 });
		public void InvokeRepeating(string methodName, float time, float repeatRate) => invokes.Add(new Invocation { method = methodName, due = Time.time + time, rate = repeatRate });
	}

	internal class Invocation { public string method; public float due, rate; }

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string byName;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		object wait;
		Coroutine waiter;
		float until;
		int frame;

		internal void Stop() { done = true; stack.Clear(); owner.routines.Remove(this); }

		internal bool Ready()
		{
			if (done) return false;
			if (Time.frameCount <= frame) return false;
			if (wait is WaitForSeconds) return Time.time >= until;
			if (wait is Coroutine c) return c.done;
			// A WWW here is always done, as its constructor reads the file at once, so yielding it
			// resumes on the next frame rather than after a download.
			if (wait is WWW w) return w.isDone;
			return true;
		}

		// Runs the routine up to its next yield.
		internal void Step()
		{
			while (!done && stack.Count > 0)
			{
				IEnumerator e = stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception ex) { World.Report(ex); Stop(); return; }
				if (done) return;
				if (!more) { stack.Pop(); continue; }
				object y = e.Current;
				frame = Time.frameCount;
				if (y is IEnumerator inner) y = owner.Begin(inner, null);
				if (y is Coroutine c) { if (c.done) continue; c.waiter = this; }
				wait = y;
				if (y is WaitForSeconds s) until = Time.time + s.seconds;
				return;
			}
			if (done) return;
			Stop();
			// A routine waiting on this one goes on at once.
			if (waiter != null && !waiter.done && waiter.wait == this) waiter.Step();
		}
	}
}
