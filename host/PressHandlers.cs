// The host's small input component: a finger's press, release and drag on an object run these lists
// (kept as EventDelegates, so a cloned prefab calls its own scripts).
using System.Collections.Generic;
using UnityEngine;

public class PressHandlers : MonoBehaviour
{
	public List<EventDelegate> onPress = new List<EventDelegate>();
	public List<EventDelegate> onRelease = new List<EventDelegate>();
	public List<EventDelegate> onDrag = new List<EventDelegate>();

	public void Press() { EventDelegate.Execute(onPress); }
	public void Release() { EventDelegate.Execute(onRelease); }
	public void Drag() { EventDelegate.Execute(onDrag); }
}
