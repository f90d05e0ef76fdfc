/*
 * Fills the win dialog's text fields for the current game type and shows, hides or rescales the
 * dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class WinDialog : MonoBehaviour
{

    public Text winTxt;
    public Text winSingleTxt;
    public Text winDoubleTxt;
    public Text winTripleTxt;

    public void SetWinData(string winChips, string singleWinChips, string doubleWinChips, string tripleWinChips)
    {
        // Each game type writes only the fields it shows. JEETO sets all four, DOUBLE_CHANCE_P
        // sets three, GameS2W_P sets only the single win and GameJJ only the total. Any other type
        // leaves every text as it was.
        if (UIManager.Instance.gameType == UIManager.GameType.JEETO)
        {
            winTxt.text = winChips;
            winSingleTxt.text = singleWinChips;
            winDoubleTxt.text = doubleWinChips;
            winTripleTxt.text = tripleWinChips;
        }
        else if (UIManager.Instance.gameType == UIManager.GameType.DOUBLE_CHANCE_P)
        {
            winTxt.text = winChips;
            winSingleTxt.text = singleWinChips;
            winDoubleTxt.text = doubleWinChips;
        }
        else if (UIManager.Instance.gameType == UIManager.GameType.GameS2W_P)
        {
            winSingleTxt.text = singleWinChips;
        }
        else if (UIManager.Instance.gameType == UIManager.GameType.GameJJ)
        {

            winTxt.text = winChips;

        }
    }

    public void DisableDia()
    {
        gameObject.SetActive(false);

        // Hiding also resets the scale to 1, so the dialog opens at normal size the next time it
        // is enabled.
        Resize();
    }

    public void EnableDialog(bool enable)
    {
        this.gameObject.SetActive(enable);
    }

    public void Resize()
    {
        gameObject.transform.localScale = new Vector3(1, 1, 1);
    }
}
