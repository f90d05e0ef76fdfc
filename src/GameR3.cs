/*
 * Adds to GameR's button handling: enabling BET or REPEAT swaps that button into their shared
 * slot, and HighLightWonNumber keeps the won bet button pulsing until DisableWinButtonGlow; both
 * go through Pulse.
 */
using UnityEngine;

// Roulette RT3: as RT1, plus a pulsing BET button while a ticket waits to be sent, and a glowing winning seat.
public class GameR3 : GameR
{
    GameObject winButton;

    public override void EnablePlayButton(UIManager.ButtonType bttonType, bool enable)
    {
        base.EnablePlayButton(bttonType, enable);
        if (bttonType == UIManager.ButtonType.BET && enable)
        {
            SwitchBet(true);
            Pulse(betBtn.gameObject, true);
        }
        else if (bttonType == UIManager.ButtonType.REPEAT && enable)
        {
            SwitchBet(false);
        }
    }

    // BET and REPEAT share one place
    public void SwitchBet(bool enable)
    {
        betBtn.gameObject.SetActive(enable);
        rebetBtn.gameObject.SetActive(!enable);
    }

    public void DisableBetButtonAnim()
    {
        Pulse(betBtn.gameObject, false);
    }

    public override void HighLightWonNumber(string number, int totalWon, int s, int d, int t)
    {
        base.HighLightWonNumber(number, totalWon, s, d, t);
        // The number must parse to an index of BetButtons; the button is kept so
        // DisableWinButtonGlow can stop it later, and before any win that call does nothing.
        winButton = BetButtons[int.Parse(number)];
        Pulse(winButton, true);
    }

    public void DisableWinButtonGlow()
    {
        if (winButton != null)
        {
            Pulse(winButton, false);
        }
    }

    void Pulse(GameObject target, bool on)
    {
        // Cancelling first and resetting scale to 1 keeps pulses from stacking or stopping
        // half-grown; a pulse loops between 1 and 1.1 over 0.5 s.
        LeanTween.cancel(target);
        target.transform.localScale = new Vector3(1f, 1f, 1f);
        if (on)
        {
            LeanTween.scale(target, new Vector3(1.1f, 1.1f, 1f), 0.5f).setLoopPingPong(int.MaxValue);
        }
    }
}
