using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Login panel view: remember-me checkbox, "logging in" loader and the button holder background.
/// </summary>
public class Login : MonoBehaviour
{
    public Toggle rememberMe;
    public GameObject loader;
    public GameObject btnHolderBg;

    public void PlayLoaderAnim()
    {
        loader.SetActive(true);
    }

    public void StopLoaderAnim()
    {
        loader.SetActive(false);
    }

    public void EnableBtnHolderBg(bool enable)
    {
        btnHolderBg.SetActive(enable);
    }
}
