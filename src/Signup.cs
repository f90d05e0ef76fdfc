using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sign-up form; UIManager resets it at start-up.
/// </summary>
public class Signup : MonoBehaviour
{
    public InputField[] inputFields = new InputField[0];

    public void Init()
    {
        foreach (InputField field in inputFields)
        {
            field.text = string.Empty;
        }
        gameObject.SetActive(false);
    }
}
