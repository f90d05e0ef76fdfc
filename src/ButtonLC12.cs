/*
 * A clickable betting spot for one seat that records the chips placed on it and lets the player
 * undo them. A left click sends a bet request named after the game object and pushes "S" onto
 * parentName. A right click pops the newest parentName entry, and if it names a group button,
 * lowers that group's per-child count before asking the game controller to clear the last chip.
 * valueUpdates turns each new seat total into an increment stored in betHistory, which OnUndo and
 * Undo unwind, and clear resets all local state. Instances register in GameManager.clearbtnLC on
 * Start and unregister when destroyed.
 */
using Galnevio;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// To show Chips
/// </summary>
public class ButtonLC12 : MonoBehaviour, IPointerClickHandler
{
    [HideInInspector]
    public string seat;
    private int lastBet;

    private GameController gameController;

    /// <summary>
    /// Number of entries in parentName, used as the index of its newest entry when popping.
    /// </summary>
    public int groupBetCount;
    public bool lastbetGroup;
    /// <summary>
    /// Stack recording who placed each chip: "S" for a direct click on this button, otherwise the
    /// name of a GroupBtnLC object looked up with GameObject.Find.
    /// </summary>
    public List<string> parentName = new List<string>();

    /// <summary>
    /// Holds the increment of each bet, not running totals; totals 5 then 15 are stored as 5 and
    /// 10.
    /// </summary>
    public LinkedList<int> betHistory { get; set; }
    [HideInInspector]
    public int chipValue { get; set; }

    private void Start()
    {
        GetComponent<Button>().onClick.AddListener(() => { numberSelection(); });
        gameController = GameController.Instance;

        GameManager.clearbtnLC.Add(this);

        seat = name;
        // OnPointerClick and OnUndo dereference betHistory, so clicks are expected only after
        // Start has run.
        betHistory = new LinkedList<int>();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Right)
        {
            int chip = 0;
            if (betHistory.Count > 0)
            {
                if (parentName.Count > 0 && groupBetCount > 0)
                {
                    // Decrementing first makes groupBetCount the index of the last entry, e.g.
                    // count 3 pops parentName[2].
                    groupBetCount -= 1;
                    if (parentName[groupBetCount] != "S")
                    {
                        GroupBtnLC grbtn = GameObject.Find(parentName[groupBetCount]).GetComponent<GroupBtnLC>();
                        if (grbtn.row)
                        {
                            // Row groups index childBetValue by the first character of this
                            // object's name and column groups by the second, so both characters
                            // must parse as digits.
                            if (grbtn.childBetValue[int.Parse(name.Substring(0, 1))] > 0)
                            {
                                grbtn.childBetValue[int.Parse(name.Substring(0, 1))] -= 1;
                                if (grbtn.chipValueHistory.Count > 0)
                                {
                                    grbtn.chipValueHistory.RemoveAt(grbtn.chipValueHistory.Count - 1);
                                }

                            }
                            grbtn.UpdateTotalAmount();
                        }
                        else
                        {
                            if (grbtn.childBetValue[int.Parse(name.Substring(1, 1))] > 0)
                            {
                                grbtn.childBetValue[int.Parse(name.Substring(1, 1))] -= 1;
                                if (grbtn.chipValueHistory.Count > 0)
                                {
                                    grbtn.chipValueHistory.RemoveAt(grbtn.chipValueHistory.Count - 1);
                                }
                            }
                            grbtn.UpdateTotalAmount();
                        }

                        UIManager.Instance.game.GetComponent<GameLC12>().UpdateTotalBalanceGroup();
                    }
                    parentName.RemoveAt(groupBetCount);
                }

                // betHistory is not trimmed here; the request only carries the most recent
                // increment, or 0 when the list is empty.
                chip = betHistory.LastOrDefault();

                gameController.SendClearSingleBetRequest(chip, seat, false);
            }
            AudioManager.Instance.PlayMusic(AudioManager.Music.UNDO);
        }
    }

    public void numberSelection()
    {
        AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON);
        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, false);

        GameController.Instance.SendBetRequest(gameObject.name, OnError);
        groupBetCount += 1;
        // The entry is pushed right after the request is sent, without waiting for its outcome.
        parentName.Add("S");
    }

    public void OnError(System.Exception e)
    {
        GameObject game = UIManager.Instance.game;
        if (game != null)
        {
            // Any other exception type gets no status message, only the blink.
            if (e is NotEnoughCoinsException)
            {
                UIManager.Instance.UpdateStatusMsg(Constants.NOT_ENOUGH_POINTS);
            }
            else if (e is MaxLimitReachedException)
            {
                UIManager.Instance.UpdateStatusMsg(Constants.MAX_LIMIT_REACHED);
            }
            UIManager.Instance.Blink();
        }       
    }

    public void clear(bool timeOver = false)
    {
        chipValue = 0;

        groupBetCount = 0;
        parentName.Clear();
        lastbetGroup = false;
        transform.GetChild(1).GetChild(0).GetComponent<Text>().text = string.Empty;
        betHistory.Clear();
        lastBet = 0;

        UIManager.Instance.game.GetComponent<GameLC12>().UpdateTotalBalanceGroup();
        // Button states are reset only when no seat or group bet remains anywhere in the
        // controller; REPEAT is offered only if a previous bet exists.
        if (gameController.seatBetDict.Count <= 0 && gameController.groupBetDict.Count <= 0)
        {
            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, false);
            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, false);
            if (gameController.previousBet.Count > 0 || gameController.previousGroupBet.Count > 0)
            {
                UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, true);
            }
            else
            {
                UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, false);
            }

            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.BET, false);
            UIManager.Instance.SwitchDouble(false);
        }
    }

    public void Undo()
    {
        int undoTotalChip = 0;
        // The increments add up to the seat's current total, e.g. 5 + 10 = 15.
        foreach (int chip in betHistory)
        {
            undoTotalChip += chip;
        }
        lastBet -= undoTotalChip;
        // Undo mode redraws the total without adding a history entry, and clear then wipes the
        // label and the history.
        valueUpdates(undoTotalChip, true);
        clear();
        gameController.inPlay -= undoTotalChip;
        GameUI.Instance.UpdateInPlayChips(gameController.inPlay);
    }

    public void OnUndo(int chip)
    {
        // RemoveLast throws on an empty list, so this needs at least one recorded bet; chip is the
        // total left on the seat.
        int lastChip = betHistory.LastOrDefault();

        betHistory.RemoveLast();
        lastBet -= lastChip;
        valueUpdates(chip, true);
        if (betHistory.Count <= 0)
        {
            // The seat is removed before clear so that clear's emptiness check no longer counts
            // it.
            gameController.seatBetDict.Remove(seat);
            clear();
        }
    }

    public void valueUpdates(int chip, bool undo = false)
    {
        chipValue = chip;
        GetComponent<Image>().sprite = UIManager.Instance.game.GetComponent<GameLC12>().betSprite;
       
        if (chip > 0)
        {
            transform.GetChild(1).GetChild(0).GetComponent<Text>().text = chip.ToString();
            if (!undo)
            {
                // With lastBet 5 and a new total of 15, the stored increment is 10 and lastBet
                // becomes 15.
                int lastAmount = chip - lastBet;
                betHistory.AddLast(lastAmount);
                lastBet = chip;
            }
            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, true);
            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, true);
            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.BET, true);
            UIManager.Instance.SwitchDouble(true);
        }
        else
        {
            // A total of zero or less resets the button instead of showing a value.
            clear();
        }

        UIManager.Instance.game.GetComponent<GameLC12>().UpdateTotalBalanceGroup();
    }

    public void clearPlay(bool enable)
    {
    }

    private void OnDestroy()
    {
        // Checked because Start, which creates the list, may not have run before the object is
        // destroyed.
        if(betHistory!=null)
            betHistory.Clear();
        GameManager.clearbtnLC.Remove(this);
    }
}
