/*
 * Drives a spin game's controls and readouts. Init must run once before play: it wires each button
 * to a GameController request behind a click sound, disables CLEAR, DOUBLE, REPEAT and BET,
 * selects the first chip, finds the wheel's SpinWheelnew and creates the hidden win dialog. After
 * that, EnablePlayButton, the Update methods and HighlightWonNumber reflect the round. Failed
 * requests come back through OnError, and the auto-claim toggle talks to the server through
 * SFSConnect.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Galnevio;
using Sfs2X.Entities.Data;

public class GameSpin2 : MonoBehaviour
{
    public Button clearBtn, rebetBtn, doubleUpBtn, infoBtn, betBtn;
    public Button oddBtn, evenBtn, lowBtn, highBtn;
    public Toggle autoClaimCheckBox;

    public Text txtInPlay, txtTimer, txtMsg, txtRoomID, winTxt, nextSpin, Balance, Result;
    public Text[] gamePlayHis;
    public Image ButtonBlocker;
    public Image timerBar;
    public GameObject infoPanel, highlight, wheel, chipHighLight, winDialogPrefab;
    public GameObject[] selectedChip;

    /// <summary>
    /// Set by Init from the wheel's child named innerWheel, not in the Inspector.
    /// </summary>
    [HideInInspector]
    public GameObject spinWheelCtrl3;
    [HideInInspector]
    public SpinWheelnew spinScriptCS3;

    /// <summary>
    /// Created in Init and destroyed in OnDestroy, so HighlightWonNumber and CloseWinDialog need
    /// Init to have run.
    /// </summary>
    GameObject winDialog;

    void Start()
    {
        EnableWinLabel(false);
    }

    public void Init()
    {
        infoPanel.SetActive(false);
        // CLEAR sends SendClearRequest(false); BetBtnPressed sends it with true after submitting
        // the bets.
        Wire(clearBtn, AudioManager.Music.UNDO, () => GameController.Instance.SendClearRequest(false));
        Wire(rebetBtn, AudioManager.Music.BUTTON, () => GameController.Instance.SendRebetRequest(OnError));
        Wire(doubleUpBtn, AudioManager.Music.BUTTON, () => GameController.Instance.SendDoubleRequest(OnError));
        Wire(infoBtn, AudioManager.Music.BUTTON, UIManager.Instance.OnInfoPressed);
        Wire(betBtn, AudioManager.Music.BUTTON, BetBtnPressed);
        // The four quick-bet buttons differ only in the code they send: O, E, L or H.
        Wire(oddBtn, AudioManager.Music.BUTTON, () => GameController.Instance.SendBetArrayRequest(1, true, 1, "O", OnError));
        Wire(evenBtn, AudioManager.Music.BUTTON, () => GameController.Instance.SendBetArrayRequest(1, true, 1, "E", OnError));
        Wire(lowBtn, AudioManager.Music.BUTTON, () => GameController.Instance.SendBetArrayRequest(1, true, 1, "L", OnError));
        Wire(highBtn, AudioManager.Music.BUTTON, () => GameController.Instance.SendBetArrayRequest(1, true, 1, "H", OnError));

        // the server's init/auto_claim set the toggle too: only a change by the player is sent
        autoClaimCheckBox.onValueChanged.AddListener(isOn =>
        {
            if (isOn != UIManager.Instance.AutoClaim)
            {
                AutoClaimToggle(isOn);
            }
        });

        EnablePlayButton(UIManager.ButtonType.CLEAR, false);
        EnablePlayButton(UIManager.ButtonType.DOUBLE, false);
        EnablePlayButton(UIManager.ButtonType.REPEAT, false);
        EnablePlayButton(UIManager.ButtonType.BET, false);

        // Selects the first chip with the value stored on its own HoverButton.
        selectedChip[0].GetComponent<HoverButton>().SelectChip(selectedChip[0].GetComponent<HoverButton>().chips);

        // Transform.Find with a plain name looks at direct children only, so innerWheel must sit
        // directly under the wheel.
        spinWheelCtrl3 = wheel.transform.Find("innerWheel").gameObject;
        spinScriptCS3 = spinWheelCtrl3.GetComponent<SpinWheelnew>();

        winDialog = Instantiate(winDialogPrefab);
        winDialog.GetComponent<WinDialog>().EnableDialog(false);
        winDialog.transform.SetParent(transform);
        // SetParent keeps world scale by default, so the local scale is set back to 1 after
        // parenting.
        winDialog.transform.localScale = new Vector3(1f, 1f, 1f);
    }

    void Wire(Button button, AudioManager.Music music, Action action)
    {
        // The sound plays on every click before the action runs, even if the request then fails.
        button.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayMusic(music);
            action();
        });
    }

    // the reply auto_claim sets UIManager.AutoClaim and makes the toggle interactable again
    void AutoClaimToggle(bool autoClaim)
    {
        autoClaimCheckBox.interactable = false;
        // The request carries the new flag and cmd auto_claim, sent under the extension command
        // PRINTER_AUTO_CLAIM.
        SFSObject data = new SFSObject();
        data.PutBool("auto_claim", autoClaim);
        data.PutUtfString("cmd", "auto_claim");
        SFSConnect.Instance.SendExtensionRequest("PRINTER_AUTO_CLAIM", data);
    }

    public void OnError(Exception e)
    {
        // A MaxLimitReachedException shows the max-limit text in both the status line and the
        // alert; any other exception is treated as a lack of points.
        bool maxLimit = e is MaxLimitReachedException;
        UpdateStatusMsg(maxLimit ? Constants.MAX_LIMIT_REACHED : Constants.NOT_ENOUGH_POINTS);
        UIManager.Instance.alertDialog.SetActive(true);
        UIManager.Instance.alertDialog.GetComponent<AlertDialog>().SetText(maxLimit ? Constants.MAX_LIMIT_REACHED : "NOT ENOUGH POINTS AND TOP UP YOUR ACCOUNT OR CONTACT ADMINISTATOR");
    }

    public void BetBtnPressed()
    {
        GameController.Instance.SendAllBetRequest(false);
        GameController.Instance.SendClearRequest(true);
    }

    public void RandBet(int section, int randomChip, Button button)
    {
        AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON);
        // Any result other than FULL shows the not-enough-points status; OnError is handed on for
        // request failures.
        if (GameController.Instance.GenRandomBet(section, randomChip, OnError) != GameController.RandomBet.FULL)
        {
            UpdateStatusMsg(Constants.NOT_ENOUGH_POINTS);
        }
    }

    public void EnablePlayButton(UIManager.ButtonType bttonType, bool enable)
    {
        // ButtonType values without a case here are ignored.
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

    public void EnableWinLabel(bool enable)
    {
        winTxt.gameObject.SetActive(enable);
    }

    public void HighlightWonNumber(string number, int totalWon)
    {
        // The dialog and WIN sound appear only for a positive win and close after 4 seconds; INFO
        // and the header's close-game button come back whatever the result.
        if (totalWon > 0)
        {
            AudioManager.Instance.PlayEffects(AudioManager.Effects.WIN);
            winDialog.GetComponent<WinDialog>().winTxt.text = totalWon.ToString();
            winDialog.GetComponent<WinDialog>().EnableDialog(true);
            // Invoke finds the method by name, so renaming CloseWinDialog would stop the dialog
            // from closing.
            Invoke("CloseWinDialog", 4f);
        }
        EnablePlayButton(UIManager.ButtonType.INFO, true);
        UIManager.Instance.header.GetComponent<Header>().EnableCloseGameBtn(true);
    }

    public void CloseWinDialog()
    {
        winDialog.GetComponent<WinDialog>().EnableDialog(false);
    }

    public void UpdateGamePlayHistory(int index, string data, string time = "")
    {
        // index must lie within gamePlayHis.
        gamePlayHis[index].text = data;
    }

    public void UpdateTimerBar(float time)
    {
        // Image.fillAmount takes 0 to 1, so time is a fill fraction, e.g. 0.25 fills a quarter of
        // the bar.
        timerBar.fillAmount = time;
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
        Destroy(winDialog);
    }
}
