/*
 * Collects a user name, password and e-mail, and keeps the register button enabled only while all
 * three pass ValidateInput. On submit it closes itself and hands the values to
 * ParseController.RegisterUser.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;

public class RegistrationController: MonoBehaviour {

    public GameObject RegisterButton;
    public UIInput UsernameEntry;
    public UIInput PasswordEntry;
    public UIInput EmailEntry;

    void Start() {
        RegisterButton.SetActive(false);
    }

    public void DismissRegistrationWindow() {
        Destroy(gameObject);
    }

    /// <summary>
    /// The three submit handlers share one path, in which InputChanged normalizes the fields and
    /// validates them again.
    /// </summary>
    public void UsernameSubmitted() {
        InputChanged();
        RegisterButton.SetActive(ValidateInput());
    }

    public void PasswordSubmitted() {
        InputChanged();
        RegisterButton.SetActive(ValidateInput());
    }

    public void EmailSubmitted() {
        InputChanged();
        RegisterButton.SetActive(ValidateInput());
    }

    public void InputChanged() {
        // The user name and e-mail are upper-cased before validation and before they are sent to
        // RegisterUser; the password is kept as typed.
        UsernameEntry.value = UsernameEntry.value.ToUpper();
        EmailEntry.value = EmailEntry.value.ToUpper();

        RegisterButton.SetActive(ValidateInput());
    }

    /// <summary>
    /// All three fields are required: an empty password, user name or e-mail fails, and a non-empty
    /// e-mail must also match the pattern.
    /// </summary>
    private bool ValidateInput() {
        //Password still requires a non-empty
        if (PasswordEntry.value.Length == 0) {
            return false;
        }
        //username is mandatory
        if (UsernameEntry.value.Length == 0) {
            return false;
        }
        //validate email with regex
        if (EmailEntry.value.Length > 0) {
            string emailRegex = @"^(?!\.)(""([^""\r\\]|\\[""\r\\])*""|"
                + @"([-a-z0-9!#$%&'*+/=?^_`{|}~]|(?<!\.)\.)*)(?<!\.)"
                + @"@[a-z0-9][\w\.-]*[a-z0-9]\.[a-z][a-z\.]*[a-z]$";
            // IgnoreCase lets the upper-cased e-mail match the pattern's lowercase letter classes.
            Regex re = new Regex(emailRegex, RegexOptions.IgnoreCase);

            if (!re.IsMatch(EmailEntry.value)) {
                return false;
            }
        } else {
            return false;
        }

        return true;
    }

    public void RegisterButtonPressed() {
        if (ValidateInput()) {
            // Destroy is deferred to the end of the frame, so reading the inputs after it in this
            // same call still works.
            DismissRegistrationWindow();
            MenuController.Instance.SetCloudState(CloudState.REGISTERING);
            ParseController.Instance.RegisterUser(UsernameEntry.value, EmailEntry.value, PasswordEntry.value);
        } else {
            // Hides the button again if the fields became invalid after it was shown.
            RegisterButton.SetActive(false);
            Debug.Log("validation failed");
        }
    }

}
