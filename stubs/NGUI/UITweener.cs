// Small replacement for NGUI's UITweener, TweenAlpha, TweenPosition, TweenRotation and TweenScale: an enabled
// tweener goes from `from` to `to` over `duration` seconds after `delay` (duration 0 or less: at once) with the
// easing `method`, then disables itself and runs onFinished. PlayReverse goes back from `to` to `from`.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut }

	public Method method = Method.Linear;
	public float delay;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	bool mStarted;
	float mStartTime, mLast, mFactor, mDirection = 1f;

	public void PlayForward() { Play(true); }
	public void PlayReverse() { Play(false); }

	public void Play(bool forward)
	{
		mDirection = forward ? 1f : -1f;
		enabled = true;
		Update();
	}

	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = mDirection < 0f ? 1f : 0f;
		Sample();
	}

	// Re-enabling waits for the delay again.
	protected void OnDisable() { mStarted = false; }

	protected void Update()
	{
		float now = Time.time;
		if (!mStarted) { mStarted = true; mStartTime = mLast = now + delay; }
		if (now < mStartTime) return;
		mFactor = duration > 0f ? mFactor + mDirection * (now - mLast) / duration : (mDirection > 0f ? 1f : 0f);
		mLast = now;
		bool done = mDirection > 0f ? mFactor >= 1f : mFactor <= 0f;
		mFactor = Mathf.Clamp01(mFactor);
		Sample();
		if (done)
		{
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
	}

	void Sample()
	{
		float v = mFactor;
		if (method == Method.EaseIn) v = 1f - Mathf.Cos(v * Mathf.PI * 0.5f);
		else if (method == Method.EaseOut) v = Mathf.Sin(v * Mathf.PI * 0.5f);
		else if (method == Method.EaseInOut) v = 0.5f - 0.5f * Mathf.Cos(v * Mathf.PI);
		Apply(v);
	}

	protected abstract void Apply(float v);
}

// Alpha of the UIWidget or UIPanel on the same object.
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void Apply(float v)
	{
		UIRect rect = GetComponent<UIRect>();
		if (rect != null) rect.alpha = Mathf.LerpUnclamped(from, to, v);
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;
	protected override void Apply(float v) { transform.localPosition = Vector3.LerpUnclamped(from, to, v); }
}

// Euler angles are interpolated, so a turn may be longer than 180 degrees.
public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;
	protected override void Apply(float v) { transform.localRotation = Quaternion.Euler(Vector3.LerpUnclamped(from, to, v)); }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;
	protected override void Apply(float v) { transform.localScale = Vector3.LerpUnclamped(from, to, v); }
}
