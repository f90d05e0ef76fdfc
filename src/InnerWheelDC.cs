/*
 * OnXAnimComplete passes GameController's power spin value and mode, plus UIManager's game type,
 * to the parent's Wheel.ShowPowerModeOnSpin.
 */
using Galnevio;
using UnityEngine;
using UnityEngine.UI;

public class InnerWheelDC : MonoBehaviour {

    void OnXAnimComplete()
    {
        GameController gameController = GameController.Instance;
        transform.parent.GetComponent<Wheel>().ShowPowerModeOnSpin(gameController.powerSpinValue, gameController.powerSpinMode, UIManager.Instance.gameType);
    }
}
