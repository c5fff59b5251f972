/*
 * Shows a notification label that starts fully transparent. After notificationLabelDisplayTime
 * plus the tween's duration, it plays the alpha tween in reverse and destroys itself one duration
 * later. For example, with 2 s and 0.5 s, the reverse starts at 2.5 s and the label is destroyed
 * at 3 s.
 */
using UnityEngine;

public class NotificationLabelController : MonoBehaviour
{
	public TweenAlpha AlphaTween;
	public UILabel Label;
	
	public float notificationLabelDisplayTime = 0f;
	
	void Start()
	{
		Label.color = new Color(1,1,1,0);
		
		Invoke("RemoveLabel", notificationLabelDisplayTime + AlphaTween.duration);

	}

	void Update()
	{
		
	}

	public void RemoveLabel()
	{
		AlphaTween.PlayReverse();

		// The wait matches the reverse tween's length, so the label is destroyed once the reverse
		// tween has run.
		Invoke ("DestroyLabel", AlphaTween.duration);
	}

	private void DestroyLabel()
	{
		Destroy(this.gameObject);
	}
	
}
