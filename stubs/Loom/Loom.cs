// Small replacement for the Loom dispatcher: Initialize keeps one Loom object across scene loads; actions
// queued from any thread run on the main thread in its Update.
using System;
using System.Collections.Generic;
using UnityEngine;

public class Loom : MonoBehaviour
{
	static Loom current;
	readonly List<Action> queue = new List<Action>();

	public static void Initialize()
	{
		if (current != null) return;
		GameObject go = new GameObject("Loom");
		DontDestroyOnLoad(go);
		current = go.AddComponent<Loom>();
	}

	public static void QueueOnMainThread(Action action)
	{
		Loom loom = current;
		lock (loom.queue) loom.queue.Add(action);
	}

	void Update()
	{
		Action[] run;
		lock (queue)
		{
			run = queue.ToArray();
			queue.Clear();
		}
		foreach (Action a in run) a();
	}
}
