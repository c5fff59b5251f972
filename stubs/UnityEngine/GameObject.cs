// Stand-in for the engine (UnityEngine): plain, headless; just what the game's scripts call. GameObject.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component>();
		internal bool active = true, keep, outside;
		/// <summary>
		/// Any string is accepted here; Unity throws when the tag isn't defined in the project.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		/// <summary>
		/// No range check here; Unity only accepts layers 0 to 31.
		/// </summary>
		public int layer { get; set; }
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			World.objects.Add(this);
		}

		internal void Attach(Component c) { c.go = this; comps.Add(c); if (c is MonoBehaviour m) World.behaviours.Add(m); }

		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && !destroyed && (transform.parentT == null || transform.parentT.gameObject.activeInHierarchy);
		internal bool InScene => !transform.root.gameObject.outside && !destroyed;
		internal bool Live => activeInHierarchy && InScene;

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool was = Live;
			active = value;
			World.Activated(this, was);
		}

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
		public T[] GetComponents<T>() { List<T> l = new List<T>(); Collect(typeof(T), l, false, true, false); return l.ToArray(); }
		public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive) { List<T> l = new List<T>(); Collect(typeof(T), l, true, includeInactive, false); return l.ToArray(); }

		internal void Collect<T>(Type type, List<T> into, bool deep, bool includeInactive, bool first)
		{
			if (!includeInactive && !activeInHierarchy) return;
			foreach (Component c in comps)
				if (type.IsInstanceOfType(c) && !c.destroyed) { into.Add((T)(object)c); if (first) return; }
			if (deep) foreach (Transform k in transform.kids.ToArray()) { k.gameObject.Collect(type, into, true, includeInactive, first); if (first && into.Count > 0) return; }
		}

		/// <summary>
		/// A tag that isn't defined simply gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindWithTag(string tag) { foreach (GameObject g in World.objects) if (g.Live && g.tag == tag) return g; return null; }

		// The old shortcuts.
		public Renderer renderer => GetComponent<Renderer>();
		public Collider collider => GetComponent<Collider>();
		public Animation animation => GetComponent<Animation>();
	}
}
