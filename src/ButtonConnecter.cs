/*
 * Handles a roulette group-bet button. A left click asks GameController to stake the group named
 * by this object, and a right click asks it to take back the newest stake. valueUpdates receives
 * the group's new total, and OnUndo receives the total left after a take-back. The button keeps
 * one increment per stake in betHistory and draws the total as a single lazily created chip. Each
 * instance joins GameManager.clearBtnC in Start and leaves it in OnDestroy.
 */
using System.Collections.Generic;
using System.Linq;
using Galnevio;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Roulette group bet (split, street, corner, line, dozen, column, half, colour, parity) named by its key: places chips on the group and keeps their history for undo
/// </summary>
public class ButtonConnecter : MonoBehaviour, IPointerClickHandler
{
    public enum GroupBetType
    {
        C1,
        C2,
        C3,
        R1,
        R2,
        R3,
        FH,
        SH,
        RED,
        BLACK,
        ODD,
        EVEN,
    }

    // the numbers ("0".."37") the group covers
    public string[] ConnectButtons;
    public GroupBetType _groupBetTypes;

    [HideInInspector]
    public string seat;

    /// <summary>
    /// Holds one entry per accepted stake, storing its increment rather than the running total. The
    /// last entry is what a right click takes back.
    /// </summary>
    public LinkedList<int> betHistory = new LinkedList<int>();

    private GameObject chipObj;

    void Start()
    {
        // The object's name doubles as the seat key sent in requests and used in groupBetDict.
        seat = name;
        GameManager.clearBtnC.Add(this);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON);
            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, false);
            GameController.Instance.SendGroupBetRequest(seat, seat, OnError);
        }
        else if (eventData.button == PointerEventData.InputButton.Right)
        {
            // With an empty history no request is sent, but the UNDO sound still plays.
            if (betHistory.Count > 0)
            {
                GameController.Instance.SendClearSingleBetRequest(betHistory.Last.Value, seat, true);
            }
            AudioManager.Instance.PlayMusic(AudioManager.Music.UNDO);
        }
    }

    public void OnError(System.Exception e)
    {
        if (e is NotEnoughCoinsException)
        {
            UIManager.Instance.UpdateStatusMsg(Constants.NOT_ENOUGH_POINTS);
        }
        else if (e is MaxLimitReachedException)
        {
            UIManager.Instance.UpdateStatusMsg(Constants.MAX_LIMIT_REACHED);
        }
        // Any exception type other than these two leaves the status text unchanged but still
        // blinks the UI.
        UIManager.Instance.Blink();
    }

    public void clear(bool timeOver = false)
    {
        betHistory.Clear();
        if (chipObj != null)
        {
            Destroy(chipObj);
            chipObj = null;
        }

        GameController gameController = GameController.Instance;
        // The play buttons go off only when neither seat bets nor group bets remain. REPEAT then
        // comes back on only if a previous round left bets to repeat.
        if (gameController.seatBetDict.Count <= 0 && gameController.groupBetDict.Count <= 0)
        {
            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, false);
            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, false);
            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.BET, false);
            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, gameController.previousBet.Count > 0 || gameController.previousGroupBet.Count > 0);
        }
    }

    public void OnUndo(int chip)
    {
        // undo=true keeps valueUpdates from recording the new total as a fresh stake. Once no
        // increment is left, the seat leaves groupBetDict and the chip is cleared.
        betHistory.RemoveLast();
        valueUpdates(chip, true);
        if (betHistory.Count <= 0)
        {
            GameController.Instance.groupBetDict.Remove(seat);
            clear();
        }
    }

    /// <summary>
    /// shows the group's total stake as a chip; undo: a chip was taken back; initBet: a stake already sent (not undoable)
    /// </summary>
    public void valueUpdates(int chip, bool undo = false, bool initBet = false)
    {
        // A total of zero or less clears the button instead of drawing a chip.
        if (chip <= 0)
        {
            clear();
            return;
        }
        if (chipObj == null)
        {
            chipObj = Instantiate(UIManager.Instance.betChipPrefab);
            chipObj.transform.SetParent(transform, false);
        }
        chipObj.GetComponentInChildren<Text>().text = chip.ToString();
        if (initBet)
        {
            return;
        }
        if (!undo)
        {
            // Stores the increment. Totals of 10 then 30 give a history of [10, 20], so a
            // take-back removes 20 and OnUndo redraws 10.
            betHistory.AddLast(chip - betHistory.Sum());
        }
        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, true);
        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, true);
        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.BET, true);
    }

    void OnDestroy()
    {
        GameManager.clearBtnC.Remove(this);
    }
}
