using UnityEngine;
//AnimationEnd is called at the end of every winning animations and used to disable it
public class AnimationEndE : MonoBehaviour {


    /// <summary>
    /// Hides the whole GameObject, so something must re-enable it before the animation can play
    /// again.
    /// </summary>
    public void DisableObject() {
        gameObject.SetActive(false);
    }
}
