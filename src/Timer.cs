/*
 * Lazily found scene singleton; updateImageTimer sets fill to (90 - timer) / 90, so 45 gives 0.5.
 */
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour {
	private static Timer timer;
	public static Timer Instance {
		get {
			if (timer == null) {
				timer = FindObjectOfType<Timer>();
			}
			return timer;
		}
	}

	public void updateImageTimer(int timer) {
        float filltime = 90 - timer;
        gameObject.GetComponent<Image>().fillAmount = filltime / 90;

    }

}
