/*
 * After a spin result arrives, a coroutine waits out a delay set by the active game type, then
 * clears losing bets, stops the wheel sound, plays win or no-win effects, sets power-spin imagery
 * and places the win marker before it refreshes the balance. A helper walks the straight and group
 * bet dictionaries to rebuild winning chips on the result number. Other members blank the history
 * rows and stored history, stop play with audio muted, and reload the current chip from the
 * selected chip. The shared fields balance, inPlay, seatBetDict, groupBetDict and powerSpinValue
 * connect these steps. MultiBet pairs a game and ticket ID with a bet dictionary and a ticket
 * time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Sfs2X.Entities.Data;
using UnityEngine.UI;
using System.Xml.Serialization;
using LitJson;
namespace Galnevio
{
/// <summary>
/// Serializable record of one multi-bet ticket. The constructor stores the caller's dictionary
/// reference as is, so later changes the caller makes to that dictionary show through here.
/// </summary>
[System.Serializable]
public class MultiBet
{
    public string ticketID;
    public string gameID;
    public string ticketTime;
    /// <summary>
    /// This initializer is overwritten by the constructor, so a constructed instance holds whatever
    /// dictionary was passed, null included.
    /// </summary>
    public Dictionary<string, int> multibetDict = new Dictionary<string, int>();

    public MultiBet(string gId, string tickID, Dictionary<string, int> dict, string tickTime)
    {
        gameID = gId;
        ticketID = tickID;
        multibetDict = dict;
        ticketTime = tickTime;
    }
}
public partial class GameController : MonoBehaviour
{
    public enum RandomBet { FULL, PARTIAL, NONE };

    /// <summary>
    /// Coroutine, so it must be started with StartCoroutine. number is the result as text and
    /// totalWon the payout. The wheel-style types wait 8 realtime seconds, which Time.timeScale
    /// does not affect. The roulette types use scaled WaitForSeconds. A game type with no case goes
    /// straight to the balance refresh at the end.
    /// </summary>
    IEnumerator res(string number, int totalWon)
    {

        switch (UIManager.Instance.gameType)
        {
            case UIManager.GameType.JEETO:
                {
                    yield return new WaitForSecondsRealtime(8f);
                    UIManager.Instance.game.GetComponent<Game>().ClearBtnPressed();

                    wheelSpinSound.Stop();

                }
                break;
            case UIManager.GameType.GameS2W_P:
                {
                    yield return new WaitForSecondsRealtime(8f);
                    // Bets are cleared only on a loss, so a winning layout stays on the table.
                    if (totalWon <= 0)
                    {
                        UIManager.Instance.game.GetComponent<GameSpinPrint>().ClearBtnPressed();
                    }
                    UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, false);

                    wheelSpinSound.Stop();

                }
                break;
            case UIManager.GameType.GameS2W2_P:
                {
                    yield return new WaitForSecondsRealtime(8f);
                    UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, false);

                    wheelSpinSound.Stop();
                    // Cancelling first stops a running tween from fighting the new one. The text
                    // is snapped to zero scale, shown, then grown to full size over 0.3 seconds,
                    // which gives a pop-in effect.
                    LeanTween.cancel(UIManager.Instance.GetResultTxt().gameObject);
                    LeanTween.scale(UIManager.Instance.GetResultTxt().gameObject, new Vector3(0, 0, 0), 0).setOnComplete(() =>
                    {
                        UIManager.Instance.GetResultTxt().gameObject.SetActive(true);
                        LeanTween.scale(UIManager.Instance.GetResultTxt().gameObject,
                            new Vector3(1f, 1f, 1f), 0.3f);
                    });

                    GameUI.Instance.UpdateBalance(Instance.balance);
                    GameUI.Instance.UpdateInPlayChips(inPlay);

                }
                break;
            case UIManager.GameType.DOUBLE_CHANCE_P:
                {
                    yield return new WaitForSecondsRealtime(8f);
                    UIManager.Instance.game.GetComponent<GameDC>().ClearBtnPressed();

                    wheelSpinSound.Stop();

                }
                break;
            case UIManager.GameType.RT1:
                {
                    if (totalWon <= 0)
                    {
                        UIManager.Instance.game.GetComponent<GameR>().ClearBtnPressed();
                    }
                    // "00" becomes "37" so the result can be parsed as an integer index, for
                    // example for the sounds and the bet buttons.
                    if (number == "00")
                    {
                        number = "37";
                    }
                    // Together the two waits hold for 5.5 scaled seconds before the outcome sound
                    // plays.
                    yield return new WaitForSeconds(2f);

                    yield return new WaitForSeconds(3.5f);

                    if (totalWon > 0)
                    {
                        AudioManager.Instance.PlayEffects(AudioManager.Effects.WIN_R);
                    }
                    else
                    {
                        AudioManager.Instance.PlayEffects(AudioManager.Effects.NO_WIN_R);
                    }
                    // A value above 1 picks the sprite at index value minus 1, so 3 shows
                    // powerSpinImages[2]. Any value of 1 or below, zero and negatives included, is
                    // reset to 1.
                    if (powerSpinValue > 1)
                    {
                        UIManager.Instance.game.GetComponent<GameR>().powerspinImage.sprite = UIManager.Instance.game.GetComponent<GameR>().powerSpinImages[gameController.powerSpinValue - 1];
                        UIManager.Instance.game.GetComponent<GameR>().powerspinImage.color = new Color(255f, 255f, 255f, 255f);
                    }
                    else
                    {
                        gameController.powerSpinValue = 1;
                    }

                }
                break;
            case UIManager.GameType.RT2:
                {
                    if (totalWon <= 0)
                    {
                        UIManager.Instance.game.GetComponent<GameR2>().ClearBtnPressed();
                    }
                    if (number == "00")
                    {
                        number = "37";
                    }
                    yield return new WaitForSeconds(5f);
                    // The number is already mapped, so a double-zero result plays the sound for
                    // 37.
                    AudioManager.Instance.PlayNumberSounds(int.Parse(number));
                    yield return new WaitForSeconds(1f);

                    // 37 is shown back as "00", so the display reads double zero while the
                    // internal index stays 37.
                    UIManager.Instance.GetResultTxt().text = number == "37" ? "00" : number;

                    // Winning chips are rebuilt on the result number before Clear is called, so
                    // the winning bets are placed first.
                    if (totalWon > 0)
                    {
                        MoveChipsToRightPos(number);
                        Clear(false, true);
                    }
                    // Alpha 0 makes the power-spin image transparent until a value above 1 shows
                    // it again below.
                    UIManager.Instance.game.GetComponent<GameR2>().powerspinImage.color = new Color(255f, 255f, 255f, 0f);
                    UIManager.Instance.game.GetComponent<GameR2>().winMarker.SetActive(true);
                    if (number == "00")
                    {
                        number = "37";
                    }
                    // The marker is parented to the winning button only for a moment, so the local
                    // offset (-30, 25) is measured from that button. Setting transform.parent
                    // keeps the world position, so the marker stays in place when it moves to the
                    // container's parent.
                    UIManager.Instance.winMarker.transform.parent = UIManager.Instance.game.GetComponent<GameR2>().BetButtons[int.Parse(number)].transform;
                    UIManager.Instance.winMarker.transform.localPosition = new Vector3(-30f, 25f, 0f);
                    UIManager.Instance.winMarker.transform.parent = UIManager.Instance.game.GetComponent<GameR2>().buttonContainer.parent;
                    if (powerSpinValue > 1)
                    {
                        UIManager.Instance.game.GetComponent<GameR2>().powerspinImage.sprite = UIManager.Instance.game.GetComponent<GameR2>().powerSpinImages[gameController.powerSpinValue - 1];
                        UIManager.Instance.game.GetComponent<GameR2>().powerspinImage.color = new Color(255f, 255f, 255f, 255f);
                    }
                    else
                    {
                        gameController.powerSpinValue = 1;
                    }
                    wheelSpinSound.Stop();

                }
                break;
            case UIManager.GameType.RT3:
                {
                    if (totalWon <= 0)
                    {
                        UIManager.Instance.game.GetComponent<GameR3>().ClearBtnPressed();
                    }
                    if (number == "00")
                    {
                        number = "37";
                    }
                    yield return new WaitForSeconds(2f);

                    yield return new WaitForSeconds(3.5f);

                    if (totalWon > 0)
                    {
                        AudioManager.Instance.PlayEffects(AudioManager.Effects.WIN_R);
                    }
                    else
                    {
                        AudioManager.Instance.PlayEffects(AudioManager.Effects.NO_WIN_R);
                    }
                    if (powerSpinValue > 1)
                    {
                        UIManager.Instance.game.GetComponent<GameR3>().powerspinImage.sprite = UIManager.Instance.game.GetComponent<GameR3>().powerSpinImages[gameController.powerSpinValue - 1];
                        UIManager.Instance.game.GetComponent<GameR3>().powerspinImage.color = new Color(255f, 255f, 255f, 255f);
                    }
                    else
                    {
                        gameController.powerSpinValue = 1;
                    }

                }
                break;

            // LC12 clears bets whether or not the round won, and it does not stop the wheel sound
            // here.
            case UIManager.GameType.LC12:
                {
                    yield return new WaitForSecondsRealtime(8f);
                    UIManager.Instance.game.GetComponent<GameLC12>().ClearBtnPressed();

                }
                break;
        }

        // This runs for every game type once its case finishes. Only RT2 also refreshes the
        // in-play chip count.
        GameUI.Instance.UpdateBalance(balance);
        if (UIManager.Instance.gameType == UIManager.GameType.RT2)
            GameUI.Instance.UpdateInPlayChips(inPlay);
    }

    /// <summary>
    /// seat is the winning number in its mapped form, such as "37" for double zero. A straight bet
    /// pays when its key equals seat. A group bet is found by name with GameObject.Find, and its
    /// ButtonConnecter lists the numbers it covers. Each covered number that matches seat creates
    /// one set of win chips, flagged true as a group.
    /// </summary>
    void MoveChipsToRightPos(string seat)
    {
        // Dictionary keys are unique, so at most one straight bet can match here.
        foreach (KeyValuePair<string, int> deadBet in seatBetDict)
        {
            if (deadBet.Key == seat)
            {
                UIManager.Instance.game.GetComponent<GameR2>().CreateWinChips(deadBet.Key, deadBet.Value, false);
            }
        }
        // With no group bets there is no scene lookup at all.
        if (groupBetDict.Count > 0)
        {
            foreach (KeyValuePair<string, int> deadBet in groupBetDict)
            {
                ButtonConnecter btnC = GameObject.Find(deadBet.Key).GetComponent<ButtonConnecter>();
                foreach (string betElem in btnC.ConnectButtons)
                {
                    if (betElem == seat)
                    {
                        UIManager.Instance.game.GetComponent<GameR2>().CreateWinChips(deadBet.Key, deadBet.Value, true);
                    }
                }
            }
        }
    }


    /// <summary>
    /// Blanks each visible history row by writing empty strings and 1 into it. The row count
    /// depends on the game: 10 for the S2W types, GameJJ and LC12, 12 for DOUBLE_CHANCE_P, and 15
    /// for any other type. The default branch is listed first, but C# still picks the matching case
    /// first.
    /// </summary>
    public void ClearHistory()
    {

        switch (UIManager.Instance.gameType)
        {

            default:
                {
                    for (int i = 0; i < 15; i++)
                    {
                        UIManager.Instance.UpdateGamePlayHistory(i, string.Empty, 1, string.Empty);
                    }
                    break;
                }
            case UIManager.GameType.GameS2W_P:
                {
                    for (int i = 0; i < 10; i++)
                    {
                        UIManager.Instance.UpdateGamePlayHistory(i, string.Empty, 1, string.Empty);
                    }
                    break;
                }
            case UIManager.GameType.GameS2W2_P:
                {
                    for (int i = 0; i < 10; i++)
                    {
                        UIManager.Instance.UpdateGamePlayHistory(i, string.Empty, 1, string.Empty);
                    }
                    break;
                }
            case UIManager.GameType.DOUBLE_CHANCE_P:
                {
                    for (int i = 0; i < 12; i++)
                    {
                        UIManager.Instance.UpdateGamePlayHistory(i, string.Empty, 1, string.Empty);
                    }
                    break;
                }
            case UIManager.GameType.GameJJ:
                {
                    for (int i = 0; i < 10; i++)
                    {
                        UIManager.Instance.UpdateGamePlayHistory(i, string.Empty, 1, string.Empty);
                    }
                    break;
                }
            case UIManager.GameType.LC12:
                {
                    for (int i = 0; i < 10; i++)
                    {
                        UIManager.Instance.UpdateGamePlayHistory(i, string.Empty, 1, string.Empty);
                    }
                    break;
                }
        }

        // The stored history is emptied together with the display, so the next update has no old
        // entries to draw from.
        gameHistoryList.Clear();

        spinHistoryDict.Clear();
        spinBonusHistoryDict.Clear();
    }

    /// <summary>
    /// Mutes audio through AudioManager and clears gameStarted. It does not touch bets, balance or
    /// history.
    /// </summary>
    public void StopGame()
    {
        AudioManager.Instance.Mute(true);
        gameStarted = false;
    }

    /// <summary>
    /// Takes curChip from the first selected chip's HoverButton. When selectedChip is null, curChip
    /// keeps its previous value.
    /// </summary>
    public void Reset()
    {
        if (UIManager.Instance.selectedChip != null)
        {
            curChip = UIManager.Instance.selectedChip[0].GetComponent<HoverButton>().chips;
        }


    }
}
}
