/*
 * Shows a multiplied win: it works out the base win from the total and the multiplier, and picks
 * the badge sprite for multipliers 2–5.
 */
using UnityEngine;
using UnityEngine.UI;

public class Windialog2X : MonoBehaviour
{
    public Text winAmout;
    public Text totalWinAmout;
    public Image powerSpinImage;
    public Sprite[] powerSpinImages;

    public void SetWinData(string winChips,int powerSpin)
    {
        Debug.Log(winChips + " winchips");
        // With a multiplier of 1 or less, no text or sprite is changed.
        if(powerSpin >1){

        // Integer division gives the base win: "300" with 3 gives 100, and "250" with 3 gives 83.
        // winChips must be a plain integer string, or int.Parse throws.
        int originalWin = int.Parse(winChips) / powerSpin;

        winAmout.text = originalWin.ToString();

        totalWinAmout.text = winChips;

        // Values 2–5 use sprite slots 0–3; values above 5 keep the current sprite.
        switch(powerSpin)
        {
            case 2:
            powerSpinImage.sprite = powerSpinImages[0];
            break;
           
            case 3:
            powerSpinImage.sprite = powerSpinImages[1];
            break;
            
            case 4:
            powerSpinImage.sprite = powerSpinImages[2];
            break;
            
            case 5:
            powerSpinImage.sprite = powerSpinImages[3];
            break;
            
        }
        }
        
    }

    public void DisableDia()
    {
        gameObject.SetActive(false);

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
