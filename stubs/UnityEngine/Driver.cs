// Stand-in for the engine (UnityEngine): plain, headless. The world the scripts live in, and the driver the host and tests use (not engine API).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Driver
	{
		/// Exceptions thrown by script callbacks and coroutines during frames (also logged, as the engine does).
		public static readonly List<Exception> Errors = new List<Exception>();

		public static void Reset()
		{
			foreach (GameObject g in World.objects) { g.destroyed = true; foreach (Component c in g.comps) c.destroyed = true; }
			foreach (Object o in World.placeholders.Values) o.destroyed = true;
			World.objects.Clear(); World.behaviours.Clear(); World.destroyQueue.Clear();
			World.scenes.Clear(); World.resources.Clear(); World.placeholders.Clear();
			World.pendingLevel = null; World.building = 0;
			Time.time = Time.deltaTime = 0; Time.timeScale = 1; Time.frameCount = 0;
			Input.down.Clear(); Input.acceleration = Vector3.zero;
			QualitySettings.Reset();
			RenderSettings.skybox = null;
			Errors.Clear();
			PlayerPrefs.Load();
		}

		public static void RegisterScene(int index, Action build) => World.scenes[index] = build;
		public static void RegisterResource(string path, Object obj) => World.resources[path] = obj;
		public static GameObject NewPrefab(string name) => new GameObject(name) { outside = true };
		public static void LoadScene(int index) => World.Load(index);
		public static void KeyDown(KeyCode key) => Input.down.Add(key);
		public static void Tilt(Vector3 acceleration) => Input.acceleration = acceleration;

		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime * Time.timeScale; Time.time += Time.deltaTime;
			World.WakeAll();
			MonoBehaviour[] all = World.behaviours.ToArray();
			foreach (MonoBehaviour m in all)
				if (World.Runs(m) && !m.started) { m.started = true; object r = World.Call(m, "Start"); if (r is System.Collections.IEnumerator e && World.Runs(m)) m.Begin(e, null); }
			foreach (MonoBehaviour m in all) if (World.Runs(m) && m.started) World.Call(m, "Update");
			foreach (MonoBehaviour m in World.behaviours.ToArray())
			{
				if (m.destroyed || m.go == null || !m.go.Live) continue;
				foreach (Coroutine c in m.routines.ToArray()) if (c.Ready()) c.Step();
				foreach (Invocation i in m.invokes.ToArray())
				{
					if (i.due > Time.time || !m.invokes.Contains(i) || m.destroyed || !m.go.Live) continue;
					if (i.rate >= 0) i.due += Mathf.Max(i.rate, 0.0001f); else m.invokes.Remove(i);
					// A method name the behaviour lacks is skipped silently here; Unity logs an
					// error that the invoked method couldn't be called.
					World.Call(m, i.method);
				}
			}
			foreach (MonoBehaviour m in all) if (World.Runs(m) && m.started) World.Call(m, "LateUpdate");
			foreach ((Object o, float t) d in World.destroyQueue.ToArray())
				if (d.t <= Time.time) { World.destroyQueue.Remove(d); World.DestroyNow(d.o); }
			if (World.pendingLevel is int level) { World.pendingLevel = null; World.Load(level); }
			Input.down.Clear();
			Time.frameCount++;
		}
	}

	internal static class World
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<(Object, float)> destroyQueue = new List<(Object, float)>();
		internal static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		internal static readonly Dictionary<(string, Type), Object> placeholders = new Dictionary<(string, Type), Object>();
		internal static int? pendingLevel;
		internal static int building;

		internal static bool Runs(MonoBehaviour m) => !m.destroyed && m.awake && m.isOn && m.go != null && m.go.Live;

		internal static void Report(Exception e)
		{
			if (e is TargetInvocationException t && t.InnerException != null) e = t.InnerException;
			if (Driver.Errors.Count < 1000) Driver.Errors.Add(e);
			Debug.LogException(e);
		}

		// Finds a method by name on the type or its bases, private ones too (cached per type).
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static MethodInfo Method(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo mi)) return mi;
			for (Type t = type; t != null && mi == null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && (mi == null || m.GetParameters().Length == 0)) mi = m;
			return methods[(type, name)] = mi;
		}

		internal static object Call(MonoBehaviour m, string name) => Call(m, name, null, false);
		internal static object Call(MonoBehaviour m, string name, object arg, bool withArg, bool throwMissing = false)
		{
			MethodInfo mi = Method(m.GetType(), name);
			if (mi == null) { if (throwMissing) Debug.LogError("Coroutine '" + name + "' couldn't be started!"); return null; }
			ParameterInfo[] ps = mi.GetParameters();
			try { return mi.Invoke(m, ps.Length == 0 ? null : new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) }); }
			catch (Exception e) { Report(e); return null; }
		}

		internal static void Wake(MonoBehaviour m)
		{
			if (m.awake || m.destroyed || building > 0) return;
			m.awake = true;
			Call(m, "Awake");
			if (m.isOn && !m.destroyed && m.go.Live) Call(m, "OnEnable");
		}

		internal static void WakeAll() { foreach (MonoBehaviour m in behaviours.ToArray()) if (!m.awake && !m.destroyed && m.go != null && m.go.Live) Wake(m); }

		// Called after g's active flag or place changed; wasLive = active in the scene before.
		internal static void Activated(GameObject g, bool wasLive)
		{
			bool now = g.Live;
			if (now == wasLive) return;
			Walk(g, now);
		}
		static void Walk(GameObject g, bool on)
		{
			foreach (Component c in g.comps.ToArray())
			{
				if (!(c is MonoBehaviour m) || m.destroyed) continue;
				if (on) { if (!m.awake) Wake(m); else if (m.isOn) Call(m, "OnEnable"); }
				else
				{
					foreach (Coroutine r in m.routines.ToArray()) r.Stop();
					if (m.awake && m.isOn) Call(m, "OnDisable");
				}
			}
			foreach (Transform k in g.transform.kids.ToArray()) if (k.gameObject.active) Walk(k.gameObject, on);
		}

		internal static IEnumerable<Object> Find(Type type)
		{
			foreach (GameObject g in objects.ToArray())
			{
				if (!g.Live) continue;
				if (type.IsInstanceOfType(g)) yield return g;
				foreach (Component c in g.comps.ToArray()) if (type.IsInstanceOfType(c) && !c.destroyed) yield return c;
			}
		}

		internal static void DestroyNow(Object o)
		{
			if (o == null) return;
			if (o is GameObject g) { g.transform.parentT?.kids.Remove(g.transform); Kill(g); }
			else if (o is Transform) Debug.LogError("Can't destroy Transform component.");
			else if (o is Component c)
			{
				if (c is MonoBehaviour m) Finish(m);
				c.destroyed = true;
				c.gameObject?.comps.Remove(c);
			}
			else o.destroyed = true;
		}
		static void Kill(GameObject g)
		{
			if (g.destroyed) return;
			foreach (Component c in g.comps.ToArray()) if (c is MonoBehaviour m) Finish(m);
			foreach (Transform k in g.transform.kids.ToArray()) Kill(k.gameObject);
			g.destroyed = true;
			foreach (Component c in g.comps) c.destroyed = true;
			objects.Remove(g);
			behaviours.RemoveAll(b => b.go == g);
		}
		static void Finish(MonoBehaviour m)
		{
			if (m.destroyed) return;
			foreach (Coroutine r in m.routines.ToArray()) r.Stop();
			m.invokes.Clear();
			if (m.awake && m.isOn && m.go != null && m.go.Live) Call(m, "OnDisable");
			if (m.awake) Call(m, "OnDestroy");
			m.destroyed = true;
			behaviours.Remove(m);
		}

		internal static void Load(int index)
		{
			foreach (GameObject g in objects.ToArray())
				if (!g.destroyed && g.transform.parentT == null && !g.outside && !g.keep) DestroyNow(g);
			destroyQueue.RemoveAll(d => d.Item1 == null);
			if (!scenes.TryGetValue(index, out Action build)) throw new ArgumentException("No scene registered for index " + index);
			building++;
			try { build(); }
			finally { building--; }
			WakeAll();
		}
	}
}
