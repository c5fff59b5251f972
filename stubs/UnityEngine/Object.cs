// Stand-in for the engine (UnityEngine): plain, headless; just what the game's scripts call. Object: null semantics, clone, destroy, find.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objName = "";
		static int nextId;
		readonly int id = ++nextId;
		public virtual string name { get => objName; set => objName = value; }
		public override bool Equals(object o) => ReferenceEquals(this, o) || (o == null && destroyed);
		public override int GetHashCode() => id;
		static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
		public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);

		public static Object Instantiate(Object original) => Clone(original, null, null);
		public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, null);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Clone(original, position, rotation);

		public static void Destroy(Object obj) => Destroy(obj, 0f);
		public static void Destroy(Object obj, float t) { if (!Dead(obj)) World.destroyQueue.Add((obj, Time.time + t)); }
		public static void DestroyImmediate(Object obj) => World.DestroyNow(obj);
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject g = obj as GameObject ?? (obj as Component)?.gameObject;
			if (g != null) g.transform.root.gameObject.keep = true;
		}

		public static Object FindObjectOfType(Type type) { foreach (Object o in World.Find(type)) return o; return null; }
		public static T[] FindObjectsOfType<T>() where T : Object { List<T> l = new List<T>(); foreach (Object o in World.Find(typeof(T))) l.Add((T)o); return l.ToArray(); }
		public static Object[] FindObjectsOfType(Type type) => new List<Object>(World.Find(type)).ToArray();

		// Instantiate: deep copy of the hierarchy; references into it point at the copy.
		static Object Clone(Object original, Vector3? pos, Quaternion? rot)
		{
			if (Dead(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null)
			{
				// This stub makes a shallow memberwise copy, so reference fields stay shared with
				// the original, while Unity's Instantiate copies the object's data.
				Object c = (Object)original.MemberwiseClone();
				c.destroyed = false; c.name = original.name + "(Clone)";
				return c;
			}
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<(Component from, Component to)> pairs = new List<(Component, Component)>();
			GameObject root = CopyObject(src, null, map, pairs);
			root.name = src.name + "(Clone)";
			root.transform.localPosition = pos ?? src.transform.position;
			root.transform.localRotation = rot ?? src.transform.rotation;
			foreach ((Component from, Component to) in pairs)
				if (!(from is Transform)) CopyFields(from, to, from.GetType(), map);
			World.Activated(root, false);
			return original is GameObject ? root : (Object)map[original];
		}

		static GameObject CopyObject(GameObject src, Transform parent, Dictionary<object, object> map, List<(Component, Component)> pairs)
		{
			GameObject g = new GameObject(src.name);
			map[src] = g;
			g.tag = src.tag; g.layer = src.layer; g.active = src.active;
			Transform t = g.transform, st = src.transform;
			map[st] = t; pairs.Add((st, t));
			if (parent != null) { t.parentT = parent; parent.kids.Add(t); }
			t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
			foreach (Component c in src.comps)
			{
				if (c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				map[c] = n; pairs.Add((c, n));
				if (c is Behaviour b) ((Behaviour)n).isOn = b.isOn;
				g.Attach(n);
			}
			foreach (Transform k in st.kids) CopyObject(k.gameObject, t, map, pairs);
			return g;
		}

		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
		internal static FieldInfo[] Fields(Type t)
		{
			if (fieldCache.TryGetValue(t, out FieldInfo[] f)) return f;
			List<FieldInfo> l = new List<FieldInfo>();
			// Takes every instance field except NonSerialized and readonly ones, including private
			// fields without SerializeField, so cloning here copies more than Unity, whose
			// serializer copies only public and SerializeField fields.
			for (Type x = t; x != null && x != typeof(Object) && x != typeof(Component) && x != typeof(Behaviour) && x != typeof(MonoBehaviour); x = x.BaseType)
				foreach (FieldInfo fi in x.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!NotSer(fi) && !fi.IsInitOnly) l.Add(fi);
			return fieldCache[t] = l.ToArray();
		}

#pragma warning disable SYSLIB0050
		static bool NotSer(FieldInfo f) => (f.Attributes & FieldAttributes.NotSerialized) != 0;
#pragma warning restore SYSLIB0050

		static readonly object Keep = new object();
		static void CopyFields(object from, object to, Type t, Dictionary<object, object> map)
		{
			foreach (FieldInfo f in Fields(t)) { object v = CopyValue(f.GetValue(from), map); if (v != Keep) f.SetValue(to, v); }
		}

		// As the engine's serializer: Object references remapped into the clone, lists/arrays copied,
		// [Serializable] classes deep-copied; other collections keep the clone's own fresh value.
		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
			if (map.TryGetValue(v, out object m)) return m;
			if (v is Object) return v;
			Type t = v.GetType();
			if (v is Array a)
			{
				Array n = Array.CreateInstance(t.GetElementType(), a.Length); map[v] = n;
				for (int i = 0; i < a.Length; i++) { object e = CopyValue(a.GetValue(i), map); n.SetValue(e == Keep ? null : e, i); }
				return n;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList n = (IList)Activator.CreateInstance(t); map[v] = n;
				foreach (object e in (IList)v) { object c = CopyValue(e, map); n.Add(c == Keep ? null : c); }
				return n;
			}
			if (v is Delegate || (t.Namespace ?? "").StartsWith("System.Collections")) return Keep;
			if (t.IsValueType || !t.IsDefined(typeof(SerializableAttribute), false) || (t.Namespace ?? "").StartsWith("System")) return v;
			object c2 = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t); map[v] = c2;
			for (Type x = t; x != null && x != typeof(object); x = x.BaseType)
				foreach (FieldInfo f in x.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object fv = NotSer(f) ? null : CopyValue(f.GetValue(v), map);
					f.SetValue(c2, fv == Keep ? null : fv);
				}
			return c2;
		}
	}
}
