using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Modal message box with one close button; raises onClose when closed.
/// </summary>
public class AlertDialog : Popup
{
    public Text messageTxt;
    public Button closeButton;

    public event Action onClose;

    public void SetText(string message)
    {
        messageTxt.text = message;
    }

    public void ButtonEnable(bool enable)
    {
        closeButton.interactable = enable;
    }

    // Wired to closeButton in the Inspector, like Popup.OnClose.
    public new void OnClose()
    {
        base.OnClose();
        if (onClose != null)
        {
            onClose();
        }
    }
}
