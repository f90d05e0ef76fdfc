/*
 * Drives a frame's Animator: Reset hides the frame, and PlayHighlightAnim enables the animator and
 * switches to FrameAnim at once.
 */
using UnityEngine;

public class HighLightJJ : MonoBehaviour {

	public GameObject frame;

	private Animator animator;

	public GameObject HighLightBG;

	void Start() {
		animator = frame.GetComponent<Animator>();
	}

	public void Reset() {
		frame.SetActive(false);
	}

	public void PlayHighlightAnim() {
        animator.enabled = true;
        animator.speed = 1;
        animator.CrossFade("FrameAnim", 0);

    }

}
