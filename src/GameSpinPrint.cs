/*
 * Runs the table screen of a spin game. It wires the panel buttons to GameController requests,
 * each preceded by a sound, switches their interactable state, and shows the timer, balance,
 * messages, result and win. Init must run before the buttons do anything and before
 * HighlightWonNumber, because Init creates winDialog, which OnDestroy removes. BET and REPEAT take
 * turns in one place through SwitchBet, and TAKE pulses while enabled until DisableButtonAnim
 * stops it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Galnevio;
using Sfs2X.Entities.Data;

public class GameSpinPrint : MonoBehaviour
{
    /// <summary>
    /// Chip amounts for the random-bet buttons, matched to secLeftRandom by index, so that array
    /// may hold at most five buttons.
    /// </summary>
    int[] sec1RandBetChips = { 1, 2, 3, 4, 5 };

    public Button clearBtn, rebetBtn, doubleUpBtn, infoBtn, betBtn, takeBtn;
    public Button oddBtn, evenBtn, lowBtn, highBtn;
    public Button[] secLeftRandom;
    public Sprite randSpritesDisabled, randSpritesEnabled;

    public Text txtInPlay, txtTimer, txtMsg, txtRoomID, winTxt, nextSpin, Balance, Result;
    public Text[] gamePlayHis;
    public Image ButtonBlocker;
    public Image buttonBlocker2;
    public Image timerBar;
    public GameObject infoPanel, highlight, wheel, chipHighLight, winDialogPrefab;
    public GameObject[] selectedChip;

    [HideInInspector]
    public GameObject spinWheelCtrl3;
    [HideInInspector]
    public SpinWheelnew spinScriptCS3;

    /// <summary>
    /// Win of the last result, stored by HighlightWonNumber.
    /// </summary>
    public int singleBetWinChips { get; set; }

    GameObject winDialog;
    /// <summary>
    /// Largest countdown seen so far; starting at 1 keeps the fill division away from zero.
    /// </summary>
    int timerMax = 1;

    void Start()
    {
        EnableWinLabel(false);
    }

    public void Init()
    {
        infoPanel.SetActive(false);
        Wire(clearBtn, AudioManager.Music.UNDO, ClearBtnPressed);
        Wire(rebetBtn, AudioManager.Music.BUTTON, RepeatBtnPressed);
        Wire(doubleUpBtn, AudioManager.Music.BUTTON, () => GameController.Instance.SendDoubleRequest(OnError));
        Wire(infoBtn, AudioManager.Music.BUTTON, UIManager.Instance.OnInfoPressed);
        Wire(betBtn, AudioManager.Music.BUTTON, BetBtnPressed);
        Wire(takeBtn, AudioManager.Music.BUTTON, TakeBtnPressed);
        Wire(oddBtn, AudioManager.Music.BUTTON, () => GameController.Instance.SendBetArrayRequest(1, true, 1, "O", OnError));
        Wire(evenBtn, AudioManager.Music.BUTTON, () => GameController.Instance.SendBetArrayRequest(1, true, 1, "E", OnError));
        Wire(lowBtn, AudioManager.Music.BUTTON, () => GameController.Instance.SendBetArrayRequest(1, true, 1, "L", OnError));
        Wire(highBtn, AudioManager.Music.BUTTON, () => GameController.Instance.SendBetArrayRequest(1, true, 1, "H", OnError));
        for (int i = 0; i < secLeftRandom.Length; i++)
        {
            // Copies of the loop values: a lambda capturing i itself would see its final value on
            // every click and read past the array.
            int randomChip = sec1RandBetChips[i];
            Button randButton = secLeftRandom[i];
            randButton.onClick.AddListener(() => RandBet(1, randomChip, randButton));
        }

        // Nothing is staked yet, so every play button starts disabled, and BET rather than REPEAT
        // is shown.
        EnablePlayButton(UIManager.ButtonType.CLEAR, false);
        EnablePlayButton(UIManager.ButtonType.DOUBLE, false);
        EnablePlayButton(UIManager.ButtonType.REPEAT, false);
        EnablePlayButton(UIManager.ButtonType.BET, false);
        EnablePlayButton(UIManager.ButtonType.TAKE, false);
        SwitchBet(true);

        // The first chip in selectedChip is the starting stake; positioning the highlight also
        // plays the chip sound.
        GameController.Instance.curChip = selectedChip[0].GetComponent<HoverButton>().chips;
        selectedChip[0].GetComponent<HoverButton>().selected = true;
        SetChipHighLightPos(selectedChip[0].transform);

        // The wheel needs a child named innerWheel carrying SpinWheelnew, or Find returns null and
        // Init throws.
        spinWheelCtrl3 = wheel.transform.Find("innerWheel").gameObject;
        spinScriptCS3 = spinWheelCtrl3.GetComponent<SpinWheelnew>();

        winDialog = Instantiate(winDialogPrefab);
        winDialog.GetComponent<WinDialog>().EnableDialog(false);
        winDialog.transform.SetParent(transform);
        // SetParent keeps the world transform by default, so the scale is set back to one after
        // the dialog moves under this object.
        winDialog.transform.localScale = new Vector3(1f, 1f, 1f);
    }

    void Wire(Button button, AudioManager.Music music, Action action)
    {
        button.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayMusic(music);
            action();
        });
    }

    public void OnError(Exception e)
    {
        // Every exception other than MaxLimitReachedException is reported as a lack of points,
        // both in the status line and in the alert dialog.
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
        // SwitchBet runs even when the rebet fails and OnError was called.
        SwitchBet(true);
    }

    // the ticket stays on the table until the spin: a win is taken with TAKE, a loss is cleared (GameController.Spin.cs, .AfterSpin.cs)
    public void BetBtnPressed()
    {
        GameController.Instance.SendAllBetRequest(false);
    }

    // takes the unclaimed win: the server answers claim_today_tickets (or not_claimed)
    public void TakeBtnPressed()
    {
        // TAKE is disabled before sending, so a second press cannot send the claim again while the
        // answer is pending.
        EnablePlayButton(UIManager.ButtonType.TAKE, false);
        // Milliseconds from the Unix epoch to the start of the current local day; passing the same
        // value as both from and to limits the claim to today.
        long today = (long)(DateTime.Today - new DateTime(1970, 1, 1)).TotalMilliseconds;
        SFSObject data = new SFSObject();
        data.PutUtfString("cmd", "claim_today_tickets");
        data.PutLong("from_date", today);
        data.PutLong("to_date", today);
        SFSConnect.Instance.SendExtensionRequest("PRINTER_CLAIM_TODAY_TICKETS", data);
    }

    public void RandBet(int section, int randomChip, Button button)
    {
        AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON);
        GameController.RandomBet result = GameController.Instance.GenRandomBet(section, randomChip, OnError);
        // NONE leaves the random buttons as they are; any other result lights this button alone.
        if (result != GameController.RandomBet.NONE)
        {
            OnClearLeftRandom();
            button.GetComponent<Image>().sprite = randSpritesEnabled;
        }
        // Every result short of FULL, NONE included, reports a lack of points and blinks.
        if (result != GameController.RandomBet.FULL)
        {
            UpdateStatusMsg(Constants.NOT_ENOUGH_POINTS);
            UIManager.Instance.Blink();
        }
    }

    public void OnClearLeftRandom()
    {
        foreach (Button button in secLeftRandom)
        {
            button.GetComponent<Image>().sprite = randSpritesDisabled;
        }
    }

    public void EnablePlayButton(UIManager.ButtonType bttonType, bool enable)
    {
        // Button types without a case here are ignored.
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
                // Enabling BET also brings it back in place of REPEAT.
                if (enable)
                {
                    SwitchBet(true);
                }
                break;
            case UIManager.ButtonType.TAKE:
                takeBtn.interactable = enable;
                if (enable)
                {
                    // Grows to 1.1 times its size over half a second and back, looping, until
                    // DisableButtonAnim cancels the tween and resets the scale.
                    LeanTween.scale(takeBtn.gameObject, new Vector3(1.1f, 1.1f, 1f), 0.5f).setLoopPingPong(int.MaxValue);
                }
                break;
            case UIManager.ButtonType.ODDS:
                oddBtn.interactable = enable;
                break;
            case UIManager.ButtonType.EVENS:
                evenBtn.interactable = enable;
                break;
            case UIManager.ButtonType.LOWER:
                lowBtn.interactable = enable;
                break;
            case UIManager.ButtonType.HIGHER:
                highBtn.interactable = enable;
                break;
        }
    }

    // BET and REPEAT share one place
    public void SwitchBet(bool enable)
    {
        betBtn.gameObject.SetActive(enable);
        rebetBtn.gameObject.SetActive(!enable);
    }

    public void DisableButtonAnim()
    {
        LeanTween.cancel(takeBtn.gameObject);
        takeBtn.transform.localScale = new Vector3(1f, 1f, 1f);
    }

    public void SetChipHighLightPos(Transform chip)
    {
        AudioManager.Instance.PlayMusic(AudioManager.Music.CHIPS);
        chipHighLight.SetActive(true);
        chipHighLight.transform.position = chip.position;
    }

    public void EnableWinLabel(bool enable)
    {
        winTxt.gameObject.SetActive(enable);
    }

    public void HighlightWonNumber(string number, int totalWon)
    {
        Result.text = number.Substring(0, 1); // the number comes three times (outer, mid, inner: GameController.Spin.cs)
        Result.gameObject.SetActive(true);
        singleBetWinChips = totalWon;
        if (totalWon > 0)
        {
            AudioManager.Instance.PlayEffects(AudioManager.Effects.WIN);
            winDialog.GetComponent<WinDialog>().winSingleTxt.text = totalWon.ToString();
            winDialog.GetComponent<WinDialog>().EnableDialog(true);
            // CloseWinDialog is called by name after four seconds, so renaming it stops the dialog
            // from closing.
            Invoke("CloseWinDialog", 4f);
        }
        // Whether the player won or not, blocker2 is lifted and INFO and the header's close button
        // come back.
        buttonBlocker2.gameObject.SetActive(false);
        EnablePlayButton(UIManager.ButtonType.INFO, true);
        UIManager.Instance.header.GetComponent<Header>().EnableCloseGameBtn(true);
    }

    public void CloseWinDialog()
    {
        winDialog.GetComponent<WinDialog>().EnableDialog(false);
    }

    public void UpdateGamePlayHistory(int index, string data, string time = "")
    {
        // The time argument is not used; index must be within gamePlayHis.
        gamePlayHis[index].text = data;
    }

    public void UpdateTimerBar(int sec)
    {
        // timerMax never shrinks: calls with 30 and then 15 show the bar full, then half full.
        timerMax = Mathf.Max(timerMax, sec);
        timerBar.fillAmount = (float)sec / timerMax;
    }

    public void EnableTimerBlink()
    {
        // Cancels a running blink first so two do not overlap; the text fades to transparent and
        // back, ping-pong set to sixteen loops.
        LeanTween.cancel(txtTimer.GetComponent<RectTransform>());
        LeanTween.alpha(txtTimer.GetComponent<RectTransform>(), 0f, 0.5f).setLoopPingPong(16);
    }

    public void UpdateNextSpinTxt(string data)
    {
        nextSpin.text = data;
    }

    public void UpdateBalance(string data)
    {
        Balance.text = data;
    }

    public void UpdateWonChips(string chips)
    {
        winTxt.text = chips;
    }

    public void UpdateStatusMsg(string msg)
    {
        txtMsg.text = msg;
    }

    void OnDestroy()
    {
        // The dialog created in Init is removed together with this screen.
        Destroy(winDialog);
    }
}
