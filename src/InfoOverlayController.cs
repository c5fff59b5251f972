/*
 * Fills an info overlay's title, subtitle and body. It adds a collider sized to the body label so
 * the label can receive input, anchors the background to the notification UI, and destroys itself
 * when dismissed.
 */
using UnityEngine;

public class InfoOverlayController : MonoBehaviour {

	public UILabel InfoTextLabel;
	public UILabel InfoTitleLabel;
	public UILabel InfoSubTitleLabel;
	public UISprite background;
	
	public void InitWithText(string title, string subTitle, string text)
	{
		InfoTitleLabel.text = title;
		InfoSubTitleLabel.text = subTitle;

		InfoTextLabel.text = text;
		
		
		NGUITools.AddWidgetCollider(InfoTextLabel.gameObject);

		background.SetAnchor (NotificationController.Instance.NotificationUI.gameObject);
	}
	
	public void DismissOverlay()
	{
		Destroy(this.gameObject);
	}
}
