using UnityEngine;

// Type of GameR2.secondSpinWheel: a second ring that turns to the same result as the roulette number ring,
// driven by the SpinWheelnew on the same object.
public class SecondSpinWheel : MonoBehaviour
{
    public void StartSpin(int result)
    {
        // Needs a SpinWheelnew on the same object; without one this throws.
        SpinWheelnew spinWheel = GetComponent<SpinWheelnew>();
        spinWheel.drawnNumber = result;
        spinWheel.startRotation(result.ToString(), 2);
    }
}
