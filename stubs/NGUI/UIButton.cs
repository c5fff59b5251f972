// Small replacement for NGUI's UIButtonColor and UIButton: state colours tint the target widget; OnClick
// (called by the host as a tap would) runs onClick with UIButton.current set.
using System.Collections.Generic;
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
	public enum State { Normal, Hover, Pressed, Disabled }

	public GameObject tweenTarget;
	public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
	public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);
	public Color disabledColor = new Color(0.5f, 0.5f, 0.5f, 1f);
	bool mInit;
	Color mDefaultColor;
	State mState = State.Normal;

	UIWidget Target { get { return (tweenTarget != null ? tweenTarget : gameObject).GetComponent<UIWidget>(); } }

	// The normal colour is the target widget's own colour until set.
	void Init()
	{
		if (mInit) return;
		mInit = true;
		UIWidget w = Target;
		mDefaultColor = w != null ? w.color : Color.white;
	}

	public Color defaultColor
	{
		set { Init(); mDefaultColor = value; SetState(mState, true); }
	}

	public void SetState(State state, bool instant)
	{
		Init();
		mState = state;
		UIWidget w = Target;
		if (w != null) w.color = state == State.Hover ? hover : state == State.Pressed ? pressed : state == State.Disabled ? disabledColor : mDefaultColor;
	}
}

public class UIButton : UIButtonColor
{
	public static UIButton current;
	public List<EventDelegate> onClick = new List<EventDelegate>();

	// As in NGUI, a button with a disabled collider takes no clicks.
	public bool isEnabled
	{
		get { Collider c = collider; return enabled && (c == null || c.enabled); }
	}

	public void OnClick()
	{
		if (!isEnabled) return;
		UIButton before = current;
		current = this;
		EventDelegate.Execute(onClick);
		current = before;
	}
}
