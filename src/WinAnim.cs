/*
 * Hides its own game object whenever OnAnimationEnd is invoked.
 */
using UnityEngine;

public class WinAnim : MonoBehaviour {

    public void OnAnimationEnd()
    {
        this.gameObject.SetActive(false);
    }

}
