/*
 * Sets up a two-button dialog with a title and text. An empty or null button label hides that
 * button. Pressing either button runs its callback, if any, and destroys the dialog.
 */
using UnityEngine;

public class GenericDialogController : MonoBehaviour 
{
	public UILabel TitleLabel;
	public UILabel DialogText;
	public UILabel AcceptButtonLabel;
	public UILabel DeclineButtonLabel;

	public System.Action AcceptCallback;
	public System.Action DeclineCallback;

	public void InitWithDetails(string title, string text, string acceptButtonLabelText, string declineButtonLabelText, System.Action acceptCallback, System.Action declineCallback)
	{
		TitleLabel.text = title;
		DialogText.text = text;
		if(string.IsNullOrEmpty(acceptButtonLabelText))
		{
			// The label's parent is hidden, which removes the whole button rather than just its
			// text.
			AcceptButtonLabel.transform.parent.gameObject.SetActive(false);
		}
		else
		{
			AcceptButtonLabel.text = acceptButtonLabelText;
		}

		if(string.IsNullOrEmpty(declineButtonLabelText))
		{
			DeclineButtonLabel.transform.parent.gameObject.SetActive(false);
		}
		else
		{
			DeclineButtonLabel.text = declineButtonLabelText;
		}

		AcceptCallback = acceptCallback;
		DeclineCallback = declineCallback;
	}

	public void AcceptButtonPressed()
	{
		// The callback runs before Destroy, so it can still read the dialog's state; a null
		// callback just closes it.
		if(AcceptCallback != null)
		{
			AcceptCallback.Invoke();
		}
		Destroy(gameObject);
	}

	public void DeclineButtonPressed()
	{
		if(DeclineCallback != null)
		{
			DeclineCallback.Invoke();
		}
		Destroy(gameObject);
	}
}
