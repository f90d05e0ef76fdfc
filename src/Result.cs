/*
 * Scales the object toward a target size with Vector3.Lerp. AlterPlayerScale sets the step
 * fraction and takes one step toward the chosen size. Update keeps lerping toward scale 10 on
 * every axis while startScale is true.
 */
using UnityEngine;
using UnityEngine.UI;

public class Result : MonoBehaviour
{
    private float scaleStep;
    private bool startScale;


    public void ApplyScale()
    {
    }

    void Update()
    {
        if (startScale)
            transform
                    .localScale
                =
                Vector3.Lerp(
                    transform.localScale,
                    new Vector3(
                        10f,
                        10f,
                        10f),
                    scaleStep);
    }

    public void AlterPlayerScale(float scaleValue, float initMagnitude, float scalingDuration)
    {
        Vector3 newScale = new Vector3(initMagnitude + scaleValue, initMagnitude + scaleValue, initMagnitude +
                               scaleValue);
        // The step fraction is frame time over duration. With a 0.02 s frame and a 0.5 s duration
        // it is 0.04, so each step covers 4% of the remaining gap.
        scaleStep = Time.deltaTime / scalingDuration;
        transform.localScale = Vector3.Lerp(this.transform.localScale, newScale, scaleStep);
    }
}
