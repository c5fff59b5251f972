// Stand-in for the engine (UnityEngine): plain, headless; just what the game's scripts call. GameObject.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component>();
		internal bool active = true, keep, outside;
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public Transform transform { get; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			World.objects.Add(this);
		}
		public GameObject(string name, params Type[] components) : this(name) { foreach (Type t in components) AddComponent(t); }

		internal void Attach(Component c) { c.go = this; comps.Add(c); if (c is MonoBehaviour m) World.behaviours.Add(m); }

		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && !destroyed && (transform.parentT == null || transform.parentT.gameObject.activeInHierarchy);
		internal bool InScene => !transform.root.gameObject.outside && !destroyed;
		internal bool Live => activeInHierarchy && InScene;
		public bool isStatic { get; set; }

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool was = Live;
			active = value;
			World.Activated(this, was);
		}
		public bool CompareTag(string t) => tag == t;

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			if (c is MonoBehaviour m && Live) World.Wake(m);
			return c;
		}

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(Type type) { foreach (Component c in comps) if (type.IsInstanceOfType(c) && !c.destroyed) return c; return null; }
		public Component GetComponent(string type) { foreach (Component c in comps) if (c.GetType().Name == type && !c.destroyed) return c; return null; }
		public T[] GetComponents<T>() { List<T> l = new List<T>(); Collect(typeof(T), l, false, true, false); return l.ToArray(); }
		public Component[] GetComponents(Type type) { List<Component> l = new List<Component>(); Collect(type, l, false, true, false); return l.ToArray(); }
		public T GetComponentInChildren<T>() { List<T> l = new List<T>(); Collect(typeof(T), l, true, false, true); return l.Count > 0 ? l[0] : default(T); }
		public Component GetComponentInChildren(Type type) { List<Component> l = new List<Component>(); Collect(type, l, true, false, true); return l.Count > 0 ? l[0] : null; }
		public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive) { List<T> l = new List<T>(); Collect(typeof(T), l, true, includeInactive, false); return l.ToArray(); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { List<Component> l = new List<Component>(); Collect(type, l, true, includeInactive, false); return l.ToArray(); }
		public T GetComponentInParent<T>() { for (Transform t = transform; t != null; t = t.parentT) { if (!t.gameObject.activeInHierarchy) continue; object c = t.gameObject.GetComponent(typeof(T)); if (c != null) return (T)c; } return default(T); }
		public T[] GetComponentsInParent<T>(bool includeInactive = false) { List<T> l = new List<T>(); for (Transform t = transform; t != null; t = t.parentT) if (includeInactive || t.gameObject.activeInHierarchy) t.gameObject.Collect(typeof(T), l, false, true, false); return l.ToArray(); }

		internal void Collect<T>(Type type, List<T> into, bool deep, bool includeInactive, bool first)
		{
			if (!includeInactive && !activeInHierarchy) return;
			foreach (Component c in comps)
				if (type.IsInstanceOfType(c) && !c.destroyed) { into.Add((T)(object)c); if (first) return; }
			if (deep) foreach (Transform k in transform.kids.ToArray()) { k.gameObject.Collect(type, into, true, includeInactive, first); if (first && into.Count > 0) return; }
		}

		public void SendMessage(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			foreach (Component c in comps.ToArray()) if (c is MonoBehaviour m) World.Call(m, method, value, true);
		}
		public void BroadcastMessage(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!activeInHierarchy) return;
			SendMessage(method, value, options);
			foreach (Transform k in transform.kids.ToArray()) k.gameObject.BroadcastMessage(method, value, options);
		}

		public static GameObject Find(string name)
		{
			string[] p = name.TrimStart('/').Split(new[] { '/' }, 2);
			foreach (GameObject g in World.objects.ToArray())
				if (g.Live && g.name == p[0])
				{
					if (p.Length == 1) return g;
					Transform t = g.transform.Find(p[1]);
					if (t != null && t.gameObject.Live) return t.gameObject;
				}
			return null;
		}
		public static GameObject FindWithTag(string tag) { foreach (GameObject g in World.objects) if (g.Live && g.tag == tag) return g; return null; }
		public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
		public static GameObject[] FindGameObjectsWithTag(string tag) => World.objects.FindAll(g => g.Live && g.tag == tag).ToArray();

		// The old shortcuts.
		public Renderer renderer => GetComponent<Renderer>();
		public Collider collider => GetComponent<Collider>();
		public Animation animation => GetComponent<Animation>();
		public Camera camera => GetComponent<Camera>();
		public AudioSource audio => GetComponent<AudioSource>();
		public ParticleSystem particleSystem => GetComponent<ParticleSystem>();
		public Light light => GetComponent<Light>();
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
