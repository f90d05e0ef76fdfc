/*
 * Manages one group bet that covers a line of seat cells, picked out by row and tab. A left click
 * stores the current chip and asks the game controller to place bet type 2 for the whole line. A
 * right click lists the line's seats that hold bets as seat and bet pairs, lowers their group
 * counters and asks the controller to undo them. valueUpdates, OnUndo and clear keep the chip
 * labels, the betHistory increments and the play buttons in step with the controller's seatBetDict
 * and groupBetDict. The shown total comes from GetTotalWinAmt. It is nonzero only when every
 * connected seat has a positive bet and GroupbetCount is above zero.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Sfs2X.Entities.Data;
using System.Linq;
using System;

public class GroupButtonJJ : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler, IEventSystemHandler {

    /// <summary>
    /// When true, hovering shows this object's Image and leaving hides it; when false the pointer
    /// handlers change nothing.
    /// </summary>
    public bool isButtonGroup;

    //This is the Button which are required to put bet before current groupbet
    [Header("Buttons")]
    public string[] ConnectButtons;
    /// <summary>
    /// gameController is the controller singleton cached in Start; every method that sends requests
    /// or reads seatBetDict or groupBetDict needs Start to have run first.
    /// </summary>
    [Space]
    private Galnevio.GameController gameController;

    public GroupBetType _groupBetTypes;

    public enum GroupBetType {
        AH,
        AS,
        AD,
        AC,
        AJ,
        AQ,
        AK,
    }

    /// <summary>
    /// Running total that valueUpdates compares against: each new total minus lastBet is pushed
    /// onto betHistory as an increment. ClickBtn overwrites it with the controller's current chip
    /// before each request, and OnUndo subtracts the increment it pops.
    /// </summary>
    private int lastBet;
    /// <summary>
    /// Last total handed to valueUpdates; clear sets it back to zero.
    /// </summary>
    public int ChipValue { get; set; }
    public string seat;
    public bool row;
    public int tab;
    /// <summary>
    /// Chip display whose Image and first child Text show the group total; clear, valueUpdates,
    /// UpdateTotalAmount and clearPlay all dereference it, so it must be assigned before any of
    /// them runs.
    /// </summary>
    public GameObject valueChipG { get; set; }
    /// <summary>
    /// Increments pushed by valueUpdates and popped by OnUndo, newest last; created in Start and
    /// emptied by clear.
    /// </summary>
    public LinkedList<int> betHistory { get; set; }
    /// <summary>
    /// Undo sets this to false after sending its request.
    /// </summary>
    public bool isGroupbet;
    /// <summary>
    /// One counter per entry in ConnectButtons, sized in Start; Undo lowers each positive entry by
    /// one, clearV zeroes them all and GetTotalWinAmt scans them.
    /// </summary>
    public int[] childBetValue;
    /// <summary>
    /// Undo lowers this by one but never below zero; while it is zero GetTotalWinAmt returns zero.
    /// </summary>
    public int GroupbetCount;
    /// <summary>
    /// Set in GetTotalWinAmt to the same array object as childBetValue, not a copy.
    /// </summary>
    private int[] betValues;
    /// <summary>
    /// Smallest value in childBetValue, recomputed on each GetTotalWinAmt call.
    /// </summary>
    public int minChildBet;
    /// <summary>
    /// Holds the result of the last GetTotalWinAmt call.
    /// </summary>
    public int totalWinAmt;
    /// <summary>
    /// Chip amounts for this group, newest last; GetTotalWinAmt sums them, Undo uses and removes
    /// the last one, and clearV empties the list.
    /// </summary>
    public List<int> chipValueHistory = new List<int>();

    /// <summary>
    /// Uses the GameObject name as the seat id, the same name ClickBtn sends, and adds itself to
    /// GameManager.clearbtnCJJ, which OnDestroy undoes.
    /// </summary>
    void Start() {
        // childBetValue gets one slot per connect button, so ConnectButtons must be non-empty for
        // GetTotalWinAmt, which reads index 0.
        childBetValue = new int[ConnectButtons.Length];
        GroupbetCount = 0;
        chipValueHistory.Clear();
        seat = name;
        gameController = Galnevio.GameController.Instance;
        betHistory = new LinkedList<int>();
        GameManager.clearbtnCJJ.Add(this);
    }

    public void OnPointerEnter(PointerEventData eventData) {
        // Hover feedback is skipped entirely until a UIManager instance exists.
        if (UIManager.Instance == null) {
            return;
        }
        if (isButtonGroup) {
            GetComponent<Image>().enabled = true;
        }
    }

    public void OnPointerExit(PointerEventData eventData) {
        if (UIManager.Instance == null) {
            return;
        }
        if (isButtonGroup) {
            GetComponent<Image>().enabled = false;
        }
    }

    /// <summary>
    /// Right click undoes, left click places a bet and plays the button sound; any other button is
    /// ignored.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData) {
        if (eventData.button == PointerEventData.InputButton.Right) {
            Undo();
        } else if (eventData.button == PointerEventData.InputButton.Left) {
            ClickBtn();
            AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON);
        }

    }

    /// <summary>
    /// Request type 2 carries row, tab and this object's name to identify the line; only failures
    /// come back here, through OnError.
    /// </summary>
    void ClickBtn() {
        lastBet = gameController.curChip;
        gameController.SendBetArrayRequest(2, row, tab, name, OnError);
    }

    /// <summary>
    /// Maps the two known exceptions to status texts; any other exception leaves msg empty, so the
    /// status line is set blank. Nothing is shown while the game UI is null.
    /// </summary>
    void OnError(Exception e) {
        string msg = string.Empty;
        if (e is NotEnoughCoinsException) {
            msg = Constants.NOT_ENOUGH_POINTS;
        } else if (e is MaxLimitReachedException) {
            msg = Constants.MAX_LIMIT_REACHED;
        }
        var gameUI = UIManager.Instance.game;
        if (gameUI != null) {
            UIManager.Instance.UpdateStatusMsg(msg);
        }
    }

    /// <summary>
    /// Builds one seat and bet entry for every seat in this line that the controller has a bet on,
    /// and sends them all in a single undo request. Row mode names seats cell first then tab, so
    /// tab 2 gives 02, 12, 22 and 32; column mode names them tab first then cell, so tab 1 gives 10
    /// through 14.
    /// </summary>
    void Undo() {
        AudioManager.Instance.PlayMusic(AudioManager.Music.UNDO);
        ISFSArray seatData = new SFSArray();
        // Counters drop before the payload is built, and are clamped so repeated undos never take
        // them below zero.
        if (GroupbetCount > 0) {
            GroupbetCount--;
        }
        for (int i = 0; i < childBetValue.Length; i++) {
            if (childBetValue[i] > 0) {
                childBetValue[i]--;
            }
        }

        // With chip history present, every seat gets the same last chip amount, which is removed
        // once after the loop. Without it, each seat's own last betHistory increment is used, or 0
        // when that history is empty.
        if (chipValueHistory.Count > 0) {
            string seat = null;
            if (row) {
                for (int i = 0; i < 4; i++) {
                    seat = null;
                    seat = i + string.Empty + tab;
                    // Seats with no bet in seatBetDict are left out. The scene object with the
                    // same name has its groupBetCount lowered, and this group's labels are
                    // refreshed after each seat.
                    if (gameController.seatBetDict.ContainsKey(seat)) {
                        ButtonJJ bet = null;
                        if (GameObject.Find(seat).GetComponent<ButtonJJ>()) {
                            bet = GameObject.Find(seat).GetComponent<ButtonJJ>();
                            bet.groupBetCount--;
                            UpdateTotalAmount();

                        }

                        int value = chipValueHistory[chipValueHistory.Count - 1];
                        ISFSObject chipData = new SFSObject();
                        chipData.PutText("seat", seat);
                        chipData.PutInt("bet", value);
                        seatData.AddSFSObject(chipData);
                    }

                }


            } else {
                for (int i = 0; i < 5; i++) {

                    seat = null;
                    seat = tab + string.Empty + i;
                    if (gameController.seatBetDict.ContainsKey(seat)) {
                        ButtonJJ bet = null;
                        if (GameObject.Find(seat).GetComponent<ButtonJJ>()) {
                            bet = GameObject.Find(seat).GetComponent<ButtonJJ>();
                            bet.groupBetCount--;
                            UpdateTotalAmount();
                        }
                        int value = chipValueHistory[chipValueHistory.Count - 1];
                        ISFSObject chipData = new SFSObject();
                        chipData.PutText("seat", seat);
                        chipData.PutInt("bet", value);
                        seatData.AddSFSObject(chipData);

                    }
                }
            }
            // Removed once per undo, after every seat has used it.
            chipValueHistory.RemoveAt(chipValueHistory.Count - 1);

        } else {
            string seat = null;
            if (row) {
                for (int i = 0; i < 4; i++) {
                    seat = null;
                    seat = i + string.Empty + tab;
                    if (gameController.seatBetDict.ContainsKey(seat)) {
                        ButtonJJ bet = null;
                        if (GameObject.Find(seat).GetComponent<ButtonJJ>()) {
                            bet = GameObject.Find(seat).GetComponent<ButtonJJ>();
                            bet.groupBetCount--;
                            UpdateTotalAmount();

                        }

                        int value = bet.betHistory.LastOrDefault();
                        ISFSObject chipData = new SFSObject();
                        chipData.PutText("seat", seat);
                        chipData.PutInt("bet", value);
                        seatData.AddSFSObject(chipData);
                    }
                
                }


            } else {
                for (int i = 0; i < 5; i++) {

                    seat = null;
                    seat = tab + string.Empty + i;
                    if (gameController.seatBetDict.ContainsKey(seat)) {
                        ButtonJJ bet = null;
                        if (GameObject.Find(seat).GetComponent<ButtonJJ>()) {
                            bet = GameObject.Find(seat).GetComponent<ButtonJJ>();
                            bet.groupBetCount--;
                            UpdateTotalAmount();
                        }
                        int value = bet.betHistory.LastOrDefault();
                        ISFSObject chipData = new SFSObject();
                        chipData.PutText("seat", seat);
                        chipData.PutInt("bet", value);
                        seatData.AddSFSObject(chipData);


                    }
                  
                }
            }


        }

        isGroupbet = false;
        // The request is sent even when no seat matched and seatData is empty.
        gameController.SendUndoGroupBetRequest(seatData);
    }

    /// <summary>
    /// Removes this group from groupBetDict, hides both chip images and resets ChipValue,
    /// betHistory and lastBet. Both texts are labelled Play, or blanked when timeOver is true.
    /// </summary>
    public void clear(bool timeOver = false) {
        Debug.Log("clear called");
        gameController.groupBetDict.Remove(name);
        valueChipG.GetComponent<Image>().enabled = false;
        valueChipG.transform.GetChild(0).GetComponent<Text>().color = Color.white;
        transform.GetChild(3).GetComponent<Image>().enabled = false;
        if (timeOver) {
            valueChipG.transform.GetChild(0).GetComponent<Text>().text = string.Empty;
            transform.GetChild(3).GetChild(0).GetComponent<Text>().text = string.Empty;
        } else {
            valueChipG.transform.GetChild(0).GetComponent<Text>().text = "Play";
            transform.GetChild(3).GetChild(0).GetComponent<Text>().text = "Play";
        }
        ChipValue = 0;
        betHistory.Clear();
        lastBet = 0;

        // Once no seat or group bet is left, CLEAR and DOUBLE are disabled and REPEAT is enabled
        // only if the controller holds a previous seat or group bet.
        if ((gameController.seatBetDict.Count <= 0) && (gameController.groupBetDict.Count <= 0)) {
            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR,false);
            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, false);
            if (gameController.previousBet.Count > 0 || gameController.previousGroupBet.Count>0) {
                UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, true);
            }
            else {
                UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, false);
            }

           
        }
    }

    /// <summary>
    /// Pops the newest increment, takes it off lastBet and redisplays chip with undo set, so
    /// nothing new is recorded. For example, history 20, 30 with lastBet 50 leaves history 20 and
    /// lastBet 20. RemoveLast throws InvalidOperationException on an empty list, so betHistory must
    /// hold at least one entry.
    /// </summary>
    public void OnUndo(int chip) {
        int xBet = betHistory.LastOrDefault();
        betHistory.RemoveLast();
        lastBet -= xBet;
        valueUpdates(chip, true);
        // Once the last increment is gone the group is cleared and dropped from groupBetDict.
        if (betHistory.Count <= 0) {
            clear();
            gameController.groupBetDict.Remove(gameObject.name);
        }
    }

    /// <summary>
    /// A positive chip is written to both labels in black, both images are shown, the chip sprite
    /// is chosen from the group total, and DOUBLE and CLEAR are enabled. A zero or negative chip
    /// clears the group instead.
    /// </summary>
    public void valueUpdates(int chip, bool undo = false) {
        ChipValue = chip;
        if (chip > 0) {
            valueChipG.transform.GetChild(0).GetComponent<Text>().text = chip.ToString();
            valueChipG.GetComponent<Image>().enabled = true;
            valueChipG.transform.GetChild(0).GetComponent<Text>().color = Color.black;
            transform.GetChild(3).GetComponent<Image>().enabled = true;
            transform.GetChild(3).GetChild(0).GetComponent<Text>().text = chip.ToString();
            betButtonChipUpdate();
            // Outside undo, the change since lastBet becomes a new increment; for example, lastBet
            // 20 and chip 50 push 30 and set lastBet to 50.
            if (!undo) {
                int b = chip - lastBet;
                betHistory.AddLast(b);
                lastBet = chip;
            }
            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, true);
            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, true);
        } else {
            clear();
        }
    }

    /// <summary>
    /// Zeroes the per-seat counters and empties chipValueHistory; betHistory, ChipValue and the
    /// labels are left as they are.
    /// </summary>
    public void clearV() {
        for (int i = 0; i < childBetValue.Length; i++) {
            childBetValue[i] = 0;
        }
        chipValueHistory.Clear();
        Debug.Log("clearV called");
    }

    void OnDestroy() {
        // betHistory is created in Start, so it can still be null here if Start never ran.
        if (betHistory != null) {
            betHistory.Clear();
        }
        GameManager.clearbtnCJJ.Remove(this);
    }

    /// <summary>
    /// Blanks the chip label only when enable is true and the label currently reads Play; any other
    /// text is kept.
    /// </summary>
    public void clearPlay(bool enable) {
        if (valueChipG.transform.GetChild(0).GetComponent<Text>().text == "Play" && enable) {
            valueChipG.transform.GetChild(0).GetComponent<Text>().text = string.Empty;
        }
    }

    /// <summary>
    /// Picks the chip sprite for the group total by finding its band between consecutive
    /// selectedChip values. selectedChip therefore needs five entries in ascending chip order, and
    /// chipSprite needs five sprites. With chips 10, 50, 100, 500 and 1000, a total of 120 falls in
    /// [100, 500) and gets chipSprite[2]. A total below selectedChip[0] keeps the current sprite.
    /// </summary>
    void betButtonChipUpdate() {
        int amtw = GetTotalWinAmt();
        var gameUI = UIManager.Instance.game.GetComponent<GameJoker>();
        if((amtw >= gameUI.selectedChip[0].GetComponent<HoverButton>().chips) && (amtw < gameUI.selectedChip[1].GetComponent<HoverButton>().chips)) {
            valueChipG.GetComponent<Image>().sprite = gameUI.chipSprite[0];
            amtw -= gameUI.selectedChip[0].GetComponent<HoverButton>().chips;

        }else if((amtw >= gameUI.selectedChip[1].GetComponent<HoverButton>().chips) && (amtw < gameUI.selectedChip[2].GetComponent<HoverButton>().chips)) {
            valueChipG.GetComponent<Image>().sprite = gameUI.chipSprite[1];
            amtw -= gameUI.selectedChip[1].GetComponent<HoverButton>().chips;
        }else if ((amtw >= gameUI.selectedChip[2].GetComponent<HoverButton>().chips) && (amtw < gameUI.selectedChip[3].GetComponent<HoverButton>().chips)) {
            valueChipG.GetComponent<Image>().sprite = gameUI.chipSprite[2];
            amtw -= gameUI.selectedChip[2].GetComponent<HoverButton>().chips;
        } else if ((amtw >= gameUI.selectedChip[3].GetComponent<HoverButton>().chips) && (amtw < gameUI.selectedChip[4].GetComponent<HoverButton>().chips)) {
            valueChipG.GetComponent<Image>().sprite = gameUI.chipSprite[3];
            amtw -= gameUI.selectedChip[3].GetComponent<HoverButton>().chips;
        } else if(amtw >= gameUI.selectedChip[4].GetComponent<HoverButton>().chips) {
            valueChipG.GetComponent<Image>().sprite = gameUI.chipSprite[4];
            amtw -= gameUI.selectedChip[4].GetComponent<HoverButton>().chips;

        }
    }

    /// <summary>
    /// A total of zero or less shows Play with both images hidden; a positive total shows the
    /// number with both images visible. Only the label under child 3 changes colour, white for Play
    /// and black for a number, and the chip sprite is then reselected.
    /// </summary>
    public void UpdateTotalAmount() {
        valueChipG.transform.GetChild(0).GetComponent<Text>().text = GetTotalWinAmt() <= 0 ? "Play" : GetTotalWinAmt().ToString();
        valueChipG.GetComponent<Image>().enabled = GetTotalWinAmt() > 0;
        transform.GetChild(3).GetComponent<Image>().enabled = GetTotalWinAmt() > 0;
        transform.GetChild(3).GetChild(0).GetComponent<Text>().text = GetTotalWinAmt() <= 0 ? "Play" : GetTotalWinAmt().ToString();
        transform.GetChild(3).GetChild(0).GetComponent<Text>().color = GetTotalWinAmt() <= 0 ? Color.white : Color.black;
        betButtonChipUpdate();
    }


    /// <summary>
    /// Returns the sum of chipValueHistory only when hasAllConnectbuttons is true and GroupbetCount
    /// is above zero, and 0 otherwise. For example, history 10 and 20 with all connect seats bet
    /// and GroupbetCount 1 gives 30.
    /// </summary>
    public int GetTotalWinAmt() {
        totalWinAmt = 0;
        betValues = childBetValue;
        minChildBet = betValues[0];
        foreach (int num in betValues) {
            if (num < minChildBet) {
                minChildBet = num;
            }
            else {
                continue;
            }
        }

       
        if (hasAllConnectbuttons()) {
            if (GroupbetCount>0) {
                foreach (int chip in chipValueHistory) {
                    totalWinAmt += chip;
                }
            }
            else {
                totalWinAmt = 0;
            }
        }
        else {
            totalWinAmt = 0;
        }
        return totalWinAmt;
    }

    /// <summary>
    /// Row mode checks the first three connect seats and column mode the first four, so
    /// ConnectButtons needs at least that many entries. The result is true only when each of those
    /// seats is a key in seatBetDict with a value above zero; for example, row values 10, 0 and 5
    /// give false.
    /// </summary>
    bool hasAllConnectbuttons() {
        bool _button = false;
        if (row) {
            int rowB;
        gameController.seatBetDict.TryGetValue(ConnectButtons[0], out rowB);
            int rowS;
            gameController.seatBetDict.TryGetValue(ConnectButtons[1],out rowS);

            int rowH;
            gameController.seatBetDict.TryGetValue(ConnectButtons[2], out rowH);

            if (gameController.seatBetDict.ContainsKey(ConnectButtons[0]) && gameController.seatBetDict.ContainsKey(ConnectButtons[1]) && gameController.seatBetDict.ContainsKey(ConnectButtons[2])) {
                if (rowB > 0 && rowS > 0 && rowH > 0) {
                    _button = true;
                }
                else {
                    _button = false;
                }
            }
            else {
                _button = false;
            }
        }
        else {

            int cJC;
           
            gameController.seatBetDict.TryGetValue(ConnectButtons[0], out cJC);
            int cS;
            
            gameController.seatBetDict.TryGetValue(ConnectButtons[1], out cS);
            int cH;
         
            gameController.seatBetDict.TryGetValue(ConnectButtons[2], out cH);
            int cD;
          
            gameController.seatBetDict.TryGetValue(ConnectButtons[3], out cD);
            if (gameController.seatBetDict.ContainsKey(ConnectButtons[0]) && gameController.seatBetDict.ContainsKey(ConnectButtons[1]) && gameController.seatBetDict.ContainsKey(ConnectButtons[2]) && gameController.seatBetDict.ContainsKey(ConnectButtons[3])) {
                if (cJC > 0 && cS > 0 && cH > 0 && cD > 0) {
                    _button = true;
                }
                else {
                    _button = false;
                }
            }
            else {
                _button = false;
            }

        }
        return _button;


    }
}
