/*
 * Drives one seat button on the betting board: numberSelection sends a bet for this seat through
 * GameController, while a right click undoes the newest chip, first rolling back the group button
 * it came from and then asking the controller to clear it. valueUpdates receives the seat's new
 * total, stores the difference from lastBet in betHistory and redraws the chip and label, so
 * betHistory, lastBet and the parentName cursor groupBetCount have to change together. clear
 * resets that state and refreshes the shared play buttons, and Start and OnDestroy keep the button
 * registered in GameManager.clearbtnJJ.
 */
using System.Collections.Generic;
using System.Linq;
using Galnevio;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonJJ : MonoBehaviour, IPointerClickHandler
{
    [HideInInspector]
    public string seat;

    /// <summary>
    /// Seat total at the last recorded change; valueUpdates subtracts it from a new total to get
    /// the delta it stores.
    /// </summary>
    private int lastBet;

    private GameController gameController;

    /// <summary>
    /// Cursor into parentName: numberSelection advances it and each right click steps it back one,
    /// so sources are read newest first without being removed.
    /// </summary>
    public int groupBetCount = 0;

    public bool lastbetGroup = false;
    /// <summary>
    /// Per-chip deltas in the order they were added; their sum is the seat total, and the last node
    /// is what a right click asks the controller to clear.
    /// </summary>
    public LinkedList<int> betHistory { get; set; }

    /// <summary>
    /// Source of each bet on this seat, "S" for a direct bet, otherwise a group button's GameObject
    /// name that a right click resolves with GameObject.Find.
    /// </summary>
    public List<string> parentName = new List<string>();

    [HideInInspector]
    public int chipValue { get; set; }

    /// <summary>
    /// Chip indicator whose Image and child Text are changed by valueUpdates and
    /// betButtonChipUpdate; it must be assigned before the first positive valueUpdates call.
    /// </summary>
    public GameObject valueChipG { get; set; }

    /// <summary>
    /// gets the games controller instance and attache the component
    /// </summary>
    void Start()
    {
        // Adding to GameManager.clearbtnJJ pairs with the removal in OnDestroy; seat takes the
        // GameObject name, the key used in clear requests and in seatBetDict.
        gameController = GameController.Instance;
        GameManager.clearbtnJJ.Add(this);
        seat = name;
        betHistory = new LinkedList<int>();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Right)    // To check if the right button is pressed
        {
            int chip = 0;
            // With no recorded chips only the undo sound plays and nothing is sent.
            if (betHistory.Count > 0)
            {
                if(parentName.Count > 0 && groupBetCount > 0)
                {
                    // Steps back to the newest unread source, e.g. two entries and a count of 2
                    // read index 1 now and index 0 on the next right click.
                    groupBetCount--;

                    if (parentName[groupBetCount] != "S") // This is need to avoid the single digit to be computed in Group's total balance and group's chip History 
                    {
                        GroupButtonJJ group = GameObject.Find(parentName[groupBetCount]).GetComponent<GroupButtonJJ>();
                        // Row groups index childBetValue by the first character of this button's
                        // name and other groups by the second, so a name such as "37" lowers slot
                        // 3 or slot 7; both characters must be digits or int.Parse throws.
                        if(group.row)
                        {
                            if (group.childBetValue[int.Parse(name.Substring(0, 1))] > 0)
                            {
                                group.childBetValue[int.Parse(name.Substring(0, 1))]--;
                                if (group.chipValueHistory.Count > 0)
                                {
                                    // The group's chip history loses its last entry only when its
                                    // counter was above zero, keeping the two in step.
                                    group.chipValueHistory.RemoveAt(group.chipValueHistory.Count - 1);
                                }
                            }
                            group.UpdateTotalAmount();
                        }
                        else
                        {
                            if (group.childBetValue[int.Parse(name.Substring(1, 1))] > 0)
                            {
                                group.childBetValue[int.Parse(name.Substring(1, 1))]--;
                                if (group.chipValueHistory.Count > 0)
                                {
                                    group.chipValueHistory.RemoveAt(group.chipValueHistory.Count - 1);
                                }
                            }
                            group.UpdateTotalAmount();
                        }
                        UIManager.Instance.game.GetComponent<GameJoker>().UpdateTotalBalanceGroup();
                    }
                }
                // Sends only the newest delta, not the seat total, so one right click removes one
                // chip.
                chip = betHistory.LastOrDefault();
                gameController.SendClearSingleBetRequest(chip, seat, false);
            }
            AudioManager.Instance.PlayMusic(AudioManager.Music.UNDO);
        }
    }
    /// <summary>
    /// called when button is click
    /// </summary>
    public void numberSelection()
    {
        AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON);
        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, false);

        GameController.Instance.SendBetRequest(gameObject.name, OnError);
        groupBetCount++;
        // The "S" marker makes a later right click skip group bookkeeping for this bet.
        parentName.Add("S");
    }

    public void OnError(System.Exception e)
    {
        // Only not-enough-coins and max-limit errors set a status message; other exceptions just
        // blink, and nothing happens when no game is open.
        var game = UIManager.Instance.game;
        if (game != null)
        {
            if (e is NotEnoughCoinsException)
                UIManager.Instance.UpdateStatusMsg(Constants.NOT_ENOUGH_POINTS);

            else if (e is MaxLimitReachedException)
                UIManager.Instance.UpdateStatusMsg(Constants.MAX_LIMIT_REACHED);

            UIManager.Instance.Blink();
        }
    }
    /// <summary>
    /// To reset betting bord values to default
    /// </summary>
    public void clear(bool timeOver = false)
    {
        // Also reached from valueUpdates when the total is 0 or less and from Undo and OnUndo, so
        // it empties every part of the seat state: counters, markers, history and lastBet.
        GameJoker game = UIManager.Instance.game.GetComponent<GameJoker>();
        chipValue = 0;
        groupBetCount = 0;
        parentName.Clear();
        lastbetGroup = false;
        transform.GetChild(3).GetComponent<Image>().enabled = false;
        // Once the round time is over the label is left blank instead of showing the Play prompt.
        if(timeOver)
        {
            transform.GetChild(3).GetChild(0).GetComponent<Text>().text = string.Empty;
        }
        else
        {
            transform.GetChild(3).GetChild(0).GetComponent<Text>().text = "Play";
        }
        // Child 1 is the seat background; SpriteChangeJJ.currentSprite is set along with the Image
        // so both hold the normal sprite.
        transform.GetChild(1).GetComponent<Image>().sprite = game.normalSprite;
        transform.GetChild(1).GetComponent<SpriteChangeJJ>().currentSprite = game.normalSprite;
        betHistory.Clear();
        lastBet = 0;
        UIManager.Instance.game.GetComponent<GameJoker>().UpdateTotalBalanceGroup();

        // Shared buttons change only once no seat or group bet remains in the controller; Repeat
        // is then offered only if a previous round's bets exist.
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
        }
    }
    /// <summary>
    /// removes last added chip
    /// </summary>
    public void Undo()
    {
        // Sums every delta to get the seat total, e.g. deltas 10 and 15 give 25, which is taken
        // off lastBet and off the controller's inPlay count.
        int chip = 0;
        foreach (var item in betHistory)
            chip = chip + item;
        lastBet = lastBet - chip;
        // undo true keeps valueUpdates from adding to betHistory before clear resets the seat.
        valueUpdates(chip, true);
        clear();
        gameController.inPlay -= chip;
        GameUI.Instance.UpdateInPlayChips(gameController.inPlay);
    }
    /// <summary>
	/// called when 1 chip is undone
	/// </summary>
    public void OnUndo(int chip)
    {
        // Removes the newest delta and lowers lastBet by it, while chip is shown as the new total;
        // RemoveLast throws InvalidOperationException if the history is already empty.
        int pops = betHistory.LastOrDefault();
        betHistory.RemoveLast();
        lastBet = lastBet - pops;
        valueUpdates(chip, true);
        // The last chip gone means the seat no longer has a bet, so it leaves seatBetDict before
        // being cleared.
        if (betHistory.Count <= 0)
        {
            gameController.seatBetDict.Remove(seat);
            clear();
        }
    }
    /// <summary>
    /// used to update the display text
    /// </summary>
    public void valueUpdates(int chip, bool undo = false)
    {
        // chip is the seat's new total, stored first because betButtonChipUpdate reads chipValue
        // to pick the sprite; a total of 0 or less clears the seat instead.
        this.chipValue = chip;
        GameJoker game = UIManager.Instance.game.GetComponent<GameJoker>();
        if (chip > 0)
        {
            valueChipG.transform.GetChild(0).GetComponent<Text>().text = chip.ToString();
            valueChipG.GetComponent<Image>().enabled = true;
            transform.GetChild(3).GetComponent<Image>().enabled = true;
            transform.GetChild(3).GetChild(0).GetComponent<Text>().text = chip.ToString();
            betButtonChipUpdate();
            transform.GetChild(1).GetComponent<Image>().sprite = game.betSprite;
            transform.GetChild(1).GetComponent<SpriteChangeJJ>().currentSprite = game.betSprite;
            if (!undo)
            {
                // Records only the increase since the previous total: lastBet 10 and chip 25 push
                // 15 and set lastBet to 25.
                int chipValue = chip - lastBet;
                betHistory.AddLast(chipValue);
                lastBet = chip;
            }
            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, true);
            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, true);
            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.BET, true);
        }
        else
        {
            clear();
        }
        UIManager.Instance.game.GetComponent<GameJoker>().UpdateTotalBalanceGroup();
    }
    /// <summary>
    /// used to change the value of betting chip after cleared
    /// </summary>
    public void clearPlay(bool enable)
    {
        // Blanks the label only while it still shows the Play prompt, so chip totals stay visible.
        if (gameObject.transform.GetChild(3).GetChild(0).GetComponent<Text>().text == "Play" && enable)
        {
            transform.GetChild(3).GetChild(0).GetComponent<Text>().text = string.Empty;
        }
    }
    /// <summary>
    /// used to change the image of selecting chips based on current value
    /// </summary>
    private void betButtonChipUpdate()
    {
        // Picks the sprite for the band the total falls in: selectedChip[i] applies when the total
        // reaches its chips but stays below selectedChip[i+1]; with chips 1, 5 and 10 first, a
        // total of 7 gets chipSprite[1]. Totals below selectedChip[0] keep the current sprite, and
        // selectedChip must hold seven ascending values.
        int localChipValue = chipValue;
        var game = UIManager.Instance.game.GetComponent<GameJoker>();
        if (localChipValue >= game.selectedChip[0].GetComponent<HoverButton>().chips && localChipValue < game.selectedChip[1].GetComponent<HoverButton>().chips)
        {
            valueChipG.GetComponent<Image>().sprite = game.chipSprite[0];
            transform.GetChild(3).GetComponent<Image>().sprite = game.chipSprite[0];
            localChipValue -= game.selectedChip[0].GetComponent<HoverButton>().chips;
        }
        else if (localChipValue >= game.selectedChip[1].GetComponent<HoverButton>().chips && localChipValue < game.selectedChip[2].GetComponent<HoverButton>().chips)
        {
            valueChipG.GetComponent<Image>().sprite = game.chipSprite[1];
            transform.GetChild(3).GetComponent<Image>().sprite = game.chipSprite[1];
            localChipValue -= game.selectedChip[1].GetComponent<HoverButton>().chips;
        }
        else if (localChipValue >= game.selectedChip[2].GetComponent<HoverButton>().chips && localChipValue < game.selectedChip[3].GetComponent<HoverButton>().chips)
        {
            valueChipG.GetComponent<Image>().sprite = game.chipSprite[2];
            transform.GetChild(3).GetComponent<Image>().sprite = game.chipSprite[2];
            localChipValue -= game.selectedChip[2].GetComponent<HoverButton>().chips;
        }
        else if (localChipValue >= game.selectedChip[3].GetComponent<HoverButton>().chips && localChipValue < game.selectedChip[4].GetComponent<HoverButton>().chips)
        {
            valueChipG.GetComponent<Image>().sprite = game.chipSprite[3];
            transform.GetChild(3).GetComponent<Image>().sprite = game.chipSprite[3];
            localChipValue -= game.selectedChip[3].GetComponent<HoverButton>().chips;
        }
        else if (localChipValue >= game.selectedChip[4].GetComponent<HoverButton>().chips && localChipValue < game.selectedChip[5].GetComponent<HoverButton>().chips)
        {
            valueChipG.GetComponent<Image>().sprite = game.chipSprite[4];
            transform.GetChild(3).GetComponent<Image>().sprite = game.chipSprite[4];
            localChipValue -= game.selectedChip[4].GetComponent<HoverButton>().chips;
        }
        else if (localChipValue >= game.selectedChip[5].GetComponent<HoverButton>().chips && localChipValue < game.selectedChip[6].GetComponent<HoverButton>().chips)
        {
            valueChipG.GetComponent<Image>().sprite = game.chipSprite[5];
            transform.GetChild(3).GetComponent<Image>().sprite = game.chipSprite[5];
            localChipValue -= game.selectedChip[5].GetComponent<HoverButton>().chips;
        }
        else if (localChipValue >= game.selectedChip[6].GetComponent<HoverButton>().chips)
        {
            valueChipG.GetComponent<Image>().sprite = game.chipSprite[6];
            transform.GetChild(3).GetComponent<Image>().sprite = game.chipSprite[6];
            localChipValue -= game.selectedChip[6].GetComponent<HoverButton>().chips;
        }
    }
    private void OnDestroy()
    {
        // betHistory is created in Start, so it is null if the object is destroyed before Start
        // runs.
        if (betHistory != null)
        {
            betHistory.Clear();
        }
        GameManager.clearbtnJJ.Remove(this);
    }
}
