using UnityEngine;


/// <summary>
/// Base Popup class.
/// </summary>
public class Popup : MonoBehaviour 
{
    /// <summary>
    /// Hides rather than destroys, so the popup can be shown again.
    /// </summary>
    public void OnClose()
    {
        gameObject.SetActive(false);
    }
}
