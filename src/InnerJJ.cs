/*
 * OnXAnimComplete passes the controller's current power-spin mode and value to the parent
 * WheelJJ's ShowPowerModeOnSpin.
 */
using UnityEngine;
using Galnevio;

public class InnerJJ : MonoBehaviour {
    void OnXAnimComplete() {
		GameController gc = GameController.Instance;
		transform.parent.GetComponent<WheelJJ>().ShowPowerModeOnSpin(UIManager.Instance.gameType, gc.powerSpinMode, gc.powerSpinValue);
    }
}
