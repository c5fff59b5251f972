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
		public string tag { get => go.tag; set => go.tag = value; }
		public bool CompareTag(string t) => go.tag == t;
		public T GetComponent<T>() => go.GetComponent<T>();
		public Component GetComponent(Type type) => go.GetComponent(type);
		public Component GetComponent(string type) => go.GetComponent(type);
		public T[] GetComponents<T>() => go.GetComponents<T>();
		public Component[] GetComponents(Type type) => go.GetComponents(type);
		public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
		public Component GetComponentInChildren(Type type) => go.GetComponentInChildren(type);
		public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive) => go.GetComponentsInChildren<T>(includeInactive);
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) => go.GetComponentsInChildren(type, includeInactive);
		public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
		public T[] GetComponentsInParent<T>(bool includeInactive = false) => go.GetComponentsInParent<T>(includeInactive);
		public void SendMessage(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => go.SendMessage(method, value, options);
		public void BroadcastMessage(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => go.BroadcastMessage(method, value, options);
		// The old shortcuts.
		public Renderer renderer => go.renderer;
		public Collider collider => go.collider;
		public Animation animation => go.animation;
		public Camera camera => go.camera;
		public AudioSource audio => go.audio;
		public ParticleSystem particleSystem => go.particleSystem;
		public Light light => go.light;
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
		public bool isActiveAndEnabled => isOn && go != null && go.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awake, started;
		internal readonly List<Coroutine> routines = new List<Coroutine>();
		internal readonly List<Invocation> invokes = new List<Invocation>();
		public bool useGUILayout { get; set; } = true;

		public static void print(object message) => Debug.Log(message);

		public Coroutine StartCoroutine(IEnumerator routine) => Begin(routine, null);
		public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
		public Coroutine StartCoroutine(string methodName, object value)
		{
			object r = World.Call(this, methodName, value, false, true);
			return r is IEnumerator e ? Begin(e, methodName) : null;
		}
		public Coroutine StartCoroutine_Auto(IEnumerator routine) => Begin(routine, null);
		internal Coroutine Begin(IEnumerator routine, string byName)
		{
			Coroutine c = new Coroutine { owner = this, byName = byName };
			if (routine == null) { c.done = true; return c; }
			if (go == null || !go.activeInHierarchy) { Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!"); c.done = true; return c; }
			c.stack.Push(routine);
			routines.Add(c);
			c.Step();
			return c;
		}
		public void StopCoroutine(string methodName) { foreach (Coroutine c in routines.ToArray()) if (c.byName == methodName) c.Stop(); }
		public void StopCoroutine(IEnumerator routine) { foreach (Coroutine c in routines.ToArray()) if (c.stack.Count > 0 && c.stack.ToArray()[c.stack.Count - 1] == routine) c.Stop(); }
		public void StopCoroutine(Coroutine routine) { routine?.Stop(); }
		public void StopAllCoroutines() { foreach (Coroutine c in routines.ToArray()) c.Stop(); }

		public void Invoke(string methodName, float time) => invokes.Add(new Invocation { method = methodName, due = Time.time + time, rate = -1 });
		public void InvokeRepeating(string methodName, float time, float repeatRate) => invokes.Add(new Invocation { method = methodName, due = Time.time + time, rate = repeatRate });
		public void CancelInvoke() => invokes.Clear();
		public void CancelInvoke(string methodName) => invokes.RemoveAll(i => i.method == methodName);
		public bool IsInvoking() => invokes.Count > 0;
		public bool IsInvoking(string methodName) => invokes.Exists(i => i.method == methodName);
	}

	internal class Invocation { public string method; public float due, rate; }

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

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
