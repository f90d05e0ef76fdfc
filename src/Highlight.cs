/*
 * Controls a highlight overlay whose behaviour depends on UIManager's current game type. The
 * overlay has three rings with text, a frame with an Animator, an optional sparkle and a
 * background. Start caches the frame's Animator and puts it into its idle state, so the play and
 * stop methods rely on Start having run. Reset clears and hides the overlay, including this object
 * itself, except for the two spin-to-win types, which only hide HighLightBG.
 */
using Galnevio;
using UnityEngine;
using UnityEngine.UI;
using static UIManager;

public class Highlight : MonoBehaviour
{
    public GameObject outerHighlight, midHighlight, innerHighlight, frame;
    Animator animator;
    public GameObject sparkle;
    public GameObject HighLightBG;
    public Sprite frameImage;

    void Start()
    {
        // The animator is taken from frame, not this object; DOUBLE_CHANCE_P instead drives the
        // Animator on this object.
        animator = frame.GetComponent<Animator>();
        StopHighlightAnim();

        // sparkle is optional; Unity's bool conversion treats an unassigned or destroyed object as
        // false.
        if (sparkle)
        {
            sparkle.SetActive(false);
        }
    }

    public void Reset()
    {
        switch (UIManager.Instance.gameType)
        {
            // Each ring's text must be a Text on its first child. The texts are blanked so old
            // values don't show when a ring is enabled again.
            default:
                outerHighlight.SetActive(false);
                outerHighlight.transform.GetChild(0).GetComponent<Text>().text = string.Empty;

                midHighlight.SetActive(false);
                midHighlight.transform.GetChild(0).GetComponent<Text>().text = string.Empty;

                innerHighlight.SetActive(false);
                innerHighlight.transform.GetChild(0).GetComponent<Text>().text = string.Empty;

                frame.SetActive(false);
                // After this the object stays inactive until some caller activates it again.
                gameObject.SetActive(false);

                if (animator != null)
                    animator.gameObject.SetActive(false);
                break;
            case GameType.GameS2W_P:
            case GameType.GameS2W2_P:
                HighLightBG.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Only JEETO and DOUBLE_CHANCE_P start an animation; GameS2W_P and unlisted types do nothing.
    /// </summary>
    public void PlayHighlightAnim()
    {
        switch (UIManager.Instance.gameType)
        {
            case GameType.JEETO:
                animator.speed = 1;
                // CrossFade with duration 0 jumps straight into the state, and speed 1 cancels any
                // earlier speed change.
                animator.CrossFade("wheelframeanim", 0);
                break;
            case GameType.DOUBLE_CHANCE_P:
                GetComponent<Animator>().CrossFade("SparkleAnim", 0);
                break;
            case GameType.GameS2W_P:
                break;
        }
    }
    public void StopHighlightAnim()
    {
        switch (UIManager.Instance.gameType)
        {
            default:
                // Skips when frame has no Animator.
                if (animator != null)
                {
                    animator.speed = 1;
                    animator.CrossFade("wheelframeanimidle", 0);
                }
                break;
            case GameType.DOUBLE_CHANCE_P:
                break;
            // GameS2W_P switches the frame animator off entirely and puts frameImage back on the
            // frame, instead of fading to the idle state.
            case GameType.GameS2W_P:

                if (animator != null)
                {

                    animator.speed = 1;
                    animator.enabled = false;
                    frame.GetComponent<Image>().sprite = frameImage;
                }
                break;
        }
    }
}
