/*
 * Fills one history row with time, bet, win and spin text, and destroys the row on close.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LastGameHistory : MonoBehaviour {

    public Text timeTxt;
    public Text betAmtTxt;
    public Text winAmtTxt;
    public Text spinTxt;

    public void SetData(string time, int betAmt, int winAmt, string spin) {
        // The time needs five or more space-separated tokens; the fifth is quoted as a literal so
        // ParseExact matches it verbatim.
        string format = "ddd MMM dd HH:mm:ss '" + time.Split(' ')[4] + "' yyyy";
        timeTxt.text = DateTime.ParseExact(time, format, System.Globalization.CultureInfo.InvariantCulture).ToString("MM/dd/yyyy HH:mm:ss");
        betAmtTxt.text = betAmt.ToString();
        winAmtTxt.text = winAmt.ToString();
        spinTxt.text = spin;
    }

    public void OnClose() {
        Destroy(gameObject);
    }
}
