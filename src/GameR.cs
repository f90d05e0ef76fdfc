/*
 * Runs a roulette table panel; GameR2 and GameR3 build on it through the virtual members. Init
 * wires six play buttons, disables all but INFO, selects the first chip and records the win tray's
 * resting height. TAKE claims today's tickets through SFSConnect. During a round, TimerProgress
 * fills the timer image against the largest second count seen. HighLightWonNumber shows the
 * winning number in its colour, returns the tray and moves the marker onto that number's seat.
 * Numbers travel as the strings "0" to "37", with "37" shown as "00".
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Galnevio;
using Sfs2X.Entities.Data;

// Roulette RT1; GameR2 (RT2) and GameR3 (RT3) extend it.
public class GameR : MonoBehaviour
{
    public Button clearBtn, rebetBtn, doubleUpBtn, infoBtn, betBtn, takeBtn;

    // BetButtons[n] is the seat of number n, 37 being 00
    public GameObject[] BetButtons;
    /// <summary>
    /// NumberColor checks membership in this list, and any non-zero number not listed is drawn
    /// yellow.
    /// </summary>
    public string[] redButtonID = new string[] { "1", "3", "5", "7", "9", "12", "14", "16", "18", "19", "21", "23", "25", "27", "30", "32", "34", "36" };
    public string[] blackButtonID = new string[] { "2", "4", "6", "8", "10", "11", "13", "15", "17", "20", "22", "24", "26", "28", "29", "31", "33", "35" };
    public GameObject[] selectedChip;
    public Transform chipHightLight;

    public Text TimerTxt, txtInPlay, txtRoomID, txtMsg, txtBalance, winText, Result, WinNumber, splitIndicatorTxt;
    public Text[] gamePlayHis;
    public Image ButtonBlocker, TimerImage, powerspinImage;
    public Sprite[] powerSpinImages;

    // the win number image; its parent is the tray that GameController slides down when bets close
    public Image winNumberI;
    public Animator pillerAnim;

    public Transform buttonContainer, leftButtonContainer, midButtonContainer, rightButtonContainer;
    public GameObject infoPanel, wheel, winMarker, betChipPrefab;

    public bool startG { get; set; }

    /// <summary>
    /// Largest second count seen so far. Starting at 1 keeps TimerProgress from dividing by zero.
    /// </summary>
    int timerMax = 1;
    /// <summary>
    /// Resting height of the win tray, read in Init before any round moves it.
    /// </summary>
    float winTrayY;

    /// <summary>
    /// Reads winTrayY after InitPlay, while the tray is still at rest, so HighLightWonNumber can
    /// return it to that height. An override that skips this leaves winTrayY at 0.
    /// </summary>
    public virtual void Init()
    {
        InitPlay();
        winTrayY = winNumberI.transform.parent.localPosition.y;
    }

    protected void InitPlay()
    {
        infoPanel.SetActive(false);
        Wire(clearBtn, AudioManager.Music.UNDO, ClearBtnPressed);
        Wire(rebetBtn, AudioManager.Music.BUTTON, RepeatBtnPressed);
        Wire(doubleUpBtn, AudioManager.Music.BUTTON, () => GameController.Instance.SendDoubleRequest(OnError));
        Wire(infoBtn, AudioManager.Music.BUTTON, UIManager.Instance.OnInfoPressed);
        Wire(betBtn, AudioManager.Music.BUTTON, BetBtnPressed);
        Wire(takeBtn, AudioManager.Music.BUTTON, TakeBtnPressed);

        EnablePlayButton(UIManager.ButtonType.CLEAR, false);
        EnablePlayButton(UIManager.ButtonType.DOUBLE, false);
        EnablePlayButton(UIManager.ButtonType.REPEAT, false);
        EnablePlayButton(UIManager.ButtonType.BET, false);
        EnablePlayButton(UIManager.ButtonType.TAKE, false);

        // The first chip becomes GameController's current stake, and moving the highlight onto it
        // also plays the CHIPS sound.
        GameController.Instance.curChip = selectedChip[0].GetComponent<HoverButton>().chips;
        SetChipHighLightPos(selectedChip[0].transform);
    }

    protected void Wire(Button button, AudioManager.Music music, Action action)
    {
        button.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayMusic(music);
            action();
        });
    }

    public void OnError(Exception e)
    {
        bool maxLimit = e is MaxLimitReachedException;
        UpdateStatusMsg(maxLimit ? Constants.MAX_LIMIT_REACHED : Constants.NOT_ENOUGH_POINTS);
        UIManager.Instance.alertDialog.SetActive(true);
        UIManager.Instance.alertDialog.GetComponent<AlertDialog>().SetText(maxLimit ? Constants.MAX_LIMIT_REACHED : "NOT ENOUGH POINTS AND TOP UP YOUR ACCOUNT OR CONTACT ADMINISTATOR");
    }

    public void ClearBtnPressed()
    {
        GameController.Instance.SendClearRequest(false);
    }

    public void RepeatBtnPressed()
    {
        GameController.Instance.SendRebetRequest(OnError);
    }

    // the stakes stay on the table until the spin (reset keeps them for REPEAT, a win is taken with TAKE)
    public void BetBtnPressed()
    {
        GameController.Instance.SendAllBetRequest(false);
        EnablePlayButton(UIManager.ButtonType.BET, false);
    }

    // takes the unclaimed win: the server answers claim_today_tickets (or not_claimed)
    public void TakeBtnPressed()
    {
        // TAKE goes off before the request is sent, so a second press cannot send another claim
        // until something re-enables it.
        EnablePlayButton(UIManager.ButtonType.TAKE, false);
        // Gives local midnight today as milliseconds since the Unix epoch. The subtraction ignores
        // time zones, so midnight is counted as if it were UTC, and each whole day adds
        // 86,400,000.
        long today = (long)(DateTime.Today - new DateTime(1970, 1, 1)).TotalMilliseconds;
        SFSObject data = new SFSObject();
        data.PutUtfString("cmd", "claim_today_tickets");
        data.PutLong("from_date", today);
        data.PutLong("to_date", today);
        SFSConnect.Instance.SendExtensionRequest("PRINTER_CLAIM_TODAY_TICKETS", data);
    }

    public virtual void EnablePlayButton(UIManager.ButtonType bttonType, bool enable)
    {
        switch (bttonType)
        {
            case UIManager.ButtonType.CLEAR:
                clearBtn.interactable = enable;
                break;
            case UIManager.ButtonType.DOUBLE:
                doubleUpBtn.interactable = enable;
                break;
            case UIManager.ButtonType.INFO:
                infoBtn.interactable = enable;
                break;
            case UIManager.ButtonType.REPEAT:
                rebetBtn.interactable = enable;
                break;
            case UIManager.ButtonType.BET:
                betBtn.interactable = enable;
                break;
            case UIManager.ButtonType.TAKE:
                takeBtn.interactable = enable;
                break;
        }
    }

    public void SetChipHighLightPos(Transform chip)
    {
        AudioManager.Instance.PlayMusic(AudioManager.Music.CHIPS);
        chipHightLight.position = chip.position;
    }

    public void SplitIndicatorTxtUpdate(string split)
    {
        splitIndicatorTxt.text = split;
    }

    public void TimerProgress(int sec)
    {
        // timerMax only grows to the largest value passed. A first call with 30 sets it to 30 and
        // fills the image fully, and a later 15 fills it half. A shorter round after a longer one
        // therefore starts below full.
        timerMax = Mathf.Max(timerMax, sec);
        TimerImage.fillAmount = (float)sec / timerMax;
    }

    public void EnableTimerBlink()
    {
        // Cancels any tween still running on the timer text so repeated calls don't stack. The new
        // tween fades to transparent over half a second and ping-pongs 16 times.
        LeanTween.cancel(TimerTxt.GetComponent<RectTransform>());
        LeanTween.alpha(TimerTxt.GetComponent<RectTransform>(), 0f, 0.5f).setLoopPingPong(16);
    }

    // number: "0".."36", or "37" for 00
    public virtual void HighLightWonNumber(string number, int totalWon, int s, int d, int t)
    {
        // "37" is shown as "00", but BetButtons is still indexed by int.Parse(number), so 37 picks
        // the 00 seat.
        string shown = number == "37" ? "00" : number;
        WinNumber.text = shown;
        WinNumber.color = NumberColor(shown);
        winText.text = totalWon.ToString();
        // Returns the tray to the height stored in Init over one second.
        LeanTween.moveLocalY(winNumberI.transform.parent.gameObject, winTrayY, 1f);
        winMarker.SetActive(true);
        winMarker.transform.position = BetButtons[int.Parse(number)].transform.position;
        EnablePlayButton(UIManager.ButtonType.INFO, true);
    }

    // as the result text (GameController.showResultTxt)
    protected Color NumberColor(string number)
    {
        // 0 and 00 are green, listed reds are red, and everything else, black numbers included, is
        // yellow. Callers convert "37" to "00" before asking.
        if (number == "0" || number == "00")
        {
            return Color.green;
        }
        return Array.IndexOf(redButtonID, number) >= 0 ? Color.red : Color.yellow;
    }

    public void UpdateGamePlayHistory(int index, string data, string time = "")
    {
        // Uses the same "37" to "00" mapping and colouring as HighLightWonNumber.
        string shown = data == "37" ? "00" : data;
        gamePlayHis[index].text = shown;
        gamePlayHis[index].color = NumberColor(shown);
    }

    public void UpdateStatusMsg(string msg)
    {
        txtMsg.text = msg;
    }

    public void UpdateBalance(string data)
    {
        txtBalance.text = data;
    }
}
