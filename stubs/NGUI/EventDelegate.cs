// Small replacement for NGUI's EventDelegate: a callback kept as target + method name (so a cloned prefab
// calls its own component), run in list order.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
	public delegate void Callback();

	MonoBehaviour mTarget;
	string mMethodName;
	[NonSerialized] Callback mCallback;

	public EventDelegate(Callback call)
	{
		if (call.Target is MonoBehaviour) { mTarget = (MonoBehaviour)call.Target; mMethodName = call.Method.Name; }
		else mCallback = call;
	}

	bool Same(Callback call)
	{
		return mCallback != null ? mCallback == call : (object)mTarget == call.Target && mMethodName == call.Method.Name;
	}

	public void Execute()
	{
		if (mCallback != null) mCallback();
		else if (mTarget != null)
			mTarget.GetType().GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null).Invoke(mTarget, null);
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; i++) if (list[i] != null) list[i].Execute();
	}

	// Like NGUI, a callback already in the list is not added twice.
	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		foreach (EventDelegate d in list) if (d != null && d.Same(callback)) return d;
		EventDelegate ed = new EventDelegate(callback);
		list.Add(ed);
		return ed;
	}
}
