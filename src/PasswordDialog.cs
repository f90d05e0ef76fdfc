/*
 * Dialog for changing the password. It checks the three fields locally, sends a password_change
 * extension request through SFSConnect, and reacts to the server's answer, closing itself when the
 * change succeeded. Tab moves focus down through its fields and Enter submits.
 */
using UnityEngine;
using UnityEngine.UI;
using Galnevio;
using Sfs2X.Entities.Data;
using UnityEngine.EventSystems;

public class PasswordDialog : MonoBehaviour
{
	public InputField newPassword;
	public InputField curPassword;
	public InputField confirmPassword;
    public GameObject ChangeButton;


    EventSystem system;

	// Use this for initialization
	void Start()
	{
        system = EventSystem.current;
        system.SetSelectedGameObject(ChangeButton, new BaseEventData(system));
        // The handler receives every extension response, so it filters by cmd.
        SFSConnect.Instance.onExtensionResponse += OnChangeAnswer;
    }

    // The server's answer to "password_change": whether the password was changed.
    void OnChangeAnswer(string cmd, ISFSObject data)
    {
        if (cmd == "password_change")
        {
            // The changed flag picks the alert text; only a successful change closes the dialog.
            UIManager.Instance.ShowAlertDialog(data.GetBool("changed") ? Constants.PASSWORD_CHANGED_MSG : Constants.PASSWORD_CHANGED_INVALID);
            if (data.GetBool("changed"))
            {
                OnCancel();
            }
        }
    }
	// Update is called once per frame
	void Update()
	{
        // Tab follows each control's downward navigation and wraps to curPassword at the end. A
        // simulated click activates an input field so it takes typing.
        if (Input.GetKeyDown(KeyCode.Tab) && system.currentSelectedGameObject)
        {
            Selectable next = system.currentSelectedGameObject.GetComponent<Selectable>().FindSelectableOnDown();
            if(next == null)
            {
                next = curPassword.GetComponent<Selectable>();
            }
            if (next != null)
            {
                InputField inputfield = next.GetComponent<InputField>();
                if(inputfield != null)
                {
                    inputfield.OnPointerClick(new PointerEventData(system));
                }
                system.SetSelectedGameObject(next.gameObject, new BaseEventData(system));
            }
        }
        // Enter, keypad Enter or the key named enter submits, the same as the change button.
        if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown("enter"))
        {
            OnChange();
        }
	}

	public void OnCancel()
	{
		gameObject.SetActive(false);
	}

	public void OnChange()
	{
		string newpass = newPassword.text;
		string curpass = curPassword.text;
		string confpass = confirmPassword.text;
		// All three fields must hold something other than whitespace, and the new password must
		// equal the confirmation exactly. Only the server checks the current password.
		if (newpass == string.Empty || newpass.Trim().Length == 0 ||
			curpass == string.Empty || curpass.Trim().Length == 0 ||
			confpass == string.Empty || confpass.Trim().Length == 0)
		{
			UIManager.Instance.ShowAlertDialog(Constants.PASSWORD_CHANGED_EMPTY);
			return;
		}
        if (!newpass.Equals(confpass))
		{
            UIManager.Instance.ShowAlertDialog(Constants.PASSWORD_CHANGED_CONF_INVALID);
			return;
		}
		SFSObject reqData = new SFSObject();
		reqData.PutText("new_password", newpass);
        reqData.PutText("cur_password", curpass);
        // The command name goes both in the request and inside its data.
        reqData.PutUtfString("cmd", "password_change");
		SFSConnect.Instance.SendExtensionRequest("password_change", reqData);
	}

	void OnEnable()
	{
		// Each time the dialog is shown the fields are emptied and focus starts at the current
		// password.
		newPassword.text = string.Empty;
        curPassword.text = string.Empty;
		confirmPassword.text = string.Empty;
		curPassword.Select();
        curPassword.ActivateInputField();
    }
}
