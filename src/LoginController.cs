/*
 * Keeps the login button hidden until both the user name and the password are non-empty, and
 * upper-cases the user name on every change. A valid press closes the window, sets the cloud state
 * to logging in, and passes the credentials to ParseController.
 */
using UnityEngine;

public class LoginController : MonoBehaviour {
	
	public GameObject LoginButton;

	public UIInput UsernameEntry;
	public UIInput PasswordEntry;

	void Start ()
	{	
		// The button starts hidden because both fields begin empty.
		LoginButton.SetActive(false);
	}

	public void DismissLoginWindow()
	{
		Destroy(this.gameObject);
	}

	public void UsernameSubmitted()
	{
		// InputChanged already shows or hides the button, so the check that follows repeats that
		// same result.
		InputChanged();
	
		if(ValidateInput())
		{
			LoginButton.SetActive(true);
		}
		else
		{
			LoginButton.SetActive(false);
		}
	}
	
	public void PasswordSubmitted()
	{
		InputChanged();
		
		if(ValidateInput())
		{
			LoginButton.SetActive(true);
		}
		else
		{
			LoginButton.SetActive(false);
		}
	}
	
	public void InputChanged()
	{
		// The user name is forced to upper case, as at registration; the password is kept as typed.
		UsernameEntry.value = UsernameEntry.value.ToUpper();
		
		if(ValidateInput())
		{
			LoginButton.SetActive(true);
		}
		else
		{
			LoginButton.SetActive(false);
		}
	}
	
	private bool ValidateInput()
	{
		if(PasswordEntry.value.Length == 0)
		{
			return false;
		}
		else if(UsernameEntry.value.Length  == 0)
		{
			return false;
		}

		return true;
	}

	public void LoginButtonPressed()
	{
		if(ValidateInput())
		{
			// Unity's Destroy takes effect at the end of the frame, so the fields read on the next
			// lines still hold their values.
			DismissLoginWindow();
			MenuController.Instance.SetCloudState(CloudState.LOGGING_IN);
			ParseController.Instance.Login(UsernameEntry.value, PasswordEntry.value);
		}
		else
		{
			LoginButton.SetActive(false);
			Debug.Log ("validation failed");
		}
	}
}
