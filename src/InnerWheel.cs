/*
 * Passes GameController's power spin value and mode, with the UI game type, to the parent Wheel's
 * ShowPowerModeOnSpin.
 */
using Galnevio;
using UnityEngine;

public class InnerWheel : MonoBehaviour {
    /// <summary>
    /// results callback
    /// </summary>
    private void OnXAnimComplete() {
        var gameCotroller = GameController.Instance;
        transform.parent.GetComponent<Wheel>().ShowPowerModeOnSpin(gameCotroller.powerSpinValue, gameCotroller.powerSpinMode,UIManager.Instance.gameType);
    }
}
