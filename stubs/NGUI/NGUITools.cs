// Small replacement for NGUI's NGUITools (AddChild, AddWidgetCollider) and NGUIMath (widget bounds from the
// active widgets' rectangles: centre pivot, width x height, through the transforms' matrices).
using UnityEngine;

public static class NGUITools
{
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab) as GameObject;
		if (go != null && parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	public static void AddWidgetCollider(GameObject go)
	{
		BoxCollider box = go.GetComponent<BoxCollider>();
		if (box == null) box = go.AddComponent<BoxCollider>();
		Bounds b = NGUIMath.CalculateRelativeWidgetBounds(go.transform);
		// Only the size is set in this stub; NGUI also moves the collider's centre to the widgets'
		// bounds centre, so here an off-centre widget keeps its collider at the object's origin.
		box.size = new Vector3(b.size.x, b.size.y, 0f);
	}
}

public static class NGUIMath
{
	// In trans's own space.
	public static Bounds CalculateRelativeWidgetBounds(Transform trans) { return WidgetBounds(trans, trans.worldToLocalMatrix, Vector3.zero); }

	// In world space.
	public static Bounds CalculateAbsoluteWidgetBounds(Transform trans) { return WidgetBounds(trans, Matrix4x4.identity, trans.position); }

	static Bounds WidgetBounds(Transform trans, Matrix4x4 toSpace, Vector3 none)
	{
		Bounds b = new Bounds(none, Vector3.zero);
		bool any = false;
		foreach (UIWidget w in trans.GetComponentsInChildren<UIWidget>())
		{
			if (!w.enabled) continue;
			Matrix4x4 m = toSpace * w.transform.localToWorldMatrix;
			for (int i = 0; i < 4; i++)
			{
				Vector3 p = m.MultiplyPoint3x4(new Vector3(((i & 1) - 0.5f) * w.width, ((i >> 1) - 0.5f) * w.height, 0f));
				if (any) b.Encapsulate(p); else { b = new Bounds(p, Vector3.zero); any = true; }
			}
		}
		return b;
	}
}
