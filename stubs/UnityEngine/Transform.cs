// Stand-in for the engine (UnityEngine): plain, headless; just what the game's scripts call. Transform hierarchy.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World, Self }

	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal readonly List<Transform> kids = new List<Transform>();
		Vector3 lp, ls = Vector3.one;
		Quaternion lr = Quaternion.identity;

		public override Transform transform => this;
		public Vector3 localPosition { get => lp; set => lp = value; }
		public Quaternion localRotation { get => lr; set => lr = value; }
		public Vector3 localScale { get => ls; set => ls = value; }
		/// <summary>
		/// Read-only in this stub, as is eulerAngles, while Unity gives both localEulerAngles and
		/// eulerAngles a setter.
		/// </summary>
		public Vector3 localEulerAngles => lr.eulerAngles;
		public Vector3 position { get => parentT == null ? lp : parentT.TransformPoint(lp); set => lp = parentT == null ? value : parentT.InverseTransformPoint(value); }
		public Quaternion rotation { get => parentT == null ? lr : parentT.rotation * lr; set => lr = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		public Vector3 eulerAngles => rotation.eulerAngles;
		public Vector3 lossyScale => parentT == null ? ls : Vector3.Scale(parentT.lossyScale, ls);
		public Matrix4x4 localToWorldMatrix => parentT == null ? Matrix4x4.TRS(lp, lr, ls) : parentT.localToWorldMatrix * Matrix4x4.TRS(lp, lr, ls);
		public Matrix4x4 worldToLocalMatrix => localToWorldMatrix.inverse;

		public Vector3 TransformPoint(Vector3 p) { Vector3 v = lr * Vector3.Scale(ls, p) + lp; return parentT == null ? v : parentT.TransformPoint(v); }
		public Vector3 InverseTransformPoint(Vector3 p) => Unscale(Quaternion.Inverse(lr) * ((parentT == null ? p : parentT.InverseTransformPoint(p)) - lp), ls);
		static Vector3 Unscale(Vector3 v, Vector3 s) => new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);

		public void Rotate(Vector3 euler, Space space = Space.Self) => Turn(Quaternion.Euler(euler), space);
		public void Rotate(Vector3 axis, float angle, Space space = Space.Self) => Turn(Quaternion.AngleAxis(angle, axis), space);
		void Turn(Quaternion q, Space space) { if (space == Space.Self) lr = lr * q; else rotation = q * rotation; }

		public Transform parent { get => parentT; set => SetParent(value, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == parentT) return;
			Vector3 wp = position, ws = lossyScale; Quaternion wr = rotation;
			bool was = gameObject.Live;
			parentT?.kids.Remove(this);
			parentT = p;
			p?.kids.Add(this);
			if (worldPositionStays)
			{
				position = wp; rotation = wr;
				ls = p == null ? ws : Unscale(ws, p.lossyScale);
			}
			World.Activated(gameObject, was);
		}
		public Transform root => parentT == null ? this : parentT.root;
		public int childCount => kids.Count;
		public Transform GetChild(int index) => kids[index];
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform f = null;
				foreach (Transform k in t.kids) if (k.name == part) { f = k; break; }
				if (f == null) return null;
				t = f;
			}
			return t;
		}
		public Transform FindChild(string name) => Find(name);
		public IEnumerator GetEnumerator() => kids.ToArray().GetEnumerator();
	}
}
