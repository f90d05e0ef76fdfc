/*
 * Runs the card-wheel game panel. Init wires the five play buttons to GameController requests,
 * caches the chip sprites and selects the first chip. It also binds each card and group button to
 * its value chip, finds both wheel halves and creates a hidden win dialog. After a spin,
 * HighlightWonNumber animates the winning card, shows the win dialog for four seconds if something
 * was won, and unblocks the table. UpdateResult and UpdateGamePlayHistory turn a two-character
 * result into rank and suit sprites.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Galnevio;

public class GameJoker : MonoBehaviour
{
    public Button clearBtn, rebetBtn, doubleUpBtn, infoBtn, betBtn;
    public Text txtInPlay, txtTimer, txtMsg, txtRoomID, winTxt, nextSpin, Balance;
    public Image ButtonBlocker;
    public Image buttonBlocker2;
    public GameObject infoPanel, highlight, wheel;
    public GameObject[] selectedChip;
    public Transform chipHighlight;

    // seats are "rc": r = J/Q/K, c = hearts/spades/diamonds/clubs (as InfoPanel.JJResultProcess)
    public Sprite[] rankSprites;
    public Sprite[] suitSprites;
    /// <summary>
    /// Indexed by bonus minus 2, so only bonuses 2 to 5 have an image.
    /// </summary>
    public Sprite[] powerValSprite;

    // child 0: rank image, child 1: suit image
    public Transform Result;
    // each: child 0 rank image, child 1 suit image, child 2 bonus image
    public Transform[] gamePlayHis;

    // label beside the in-play chips: "play" while betting, "win" after a winning spin
    public Image playWinLabel;
    public Sprite playLabelSprite, winLabelSprite;

    public Sprite normalSprite, betSprite;
    public GameObject winDialogPrefab;
    public bool FirstGame;

    /// <summary>
    /// Filled by Init in the same order as selectedChip.
    /// </summary>
    public Sprite[] chipSprite { get; set; }

    [HideInInspector]
    public GameObject spinWheelCtrl0;
    [HideInInspector]
    public SpinWheelnew spinScriptCS0;
    [HideInInspector]
    public GameObject spinWheelCtrl1;
    [HideInInspector]
    public SpinWheelnew spinScriptCS1;

    /// <summary>
    /// Created in Init and destroyed along with this component.
    /// </summary>
    GameObject winDialog;

    /// <summary>
    /// The win label starts hidden until a win shows it.
    /// </summary>
    void Start()
    {
        FirstGame = true;
        EnableWinLabel(false);
    }

    public void Init()
    {
        infoPanel.SetActive(false);
        Wire(clearBtn, AudioManager.Music.UNDO, ClearBtnPressed);
        Wire(rebetBtn, AudioManager.Music.BUTTON, RepeatBtnPressed);
        Wire(doubleUpBtn, AudioManager.Music.BUTTON, DoubleBtnPressed);
        Wire(infoBtn, AudioManager.Music.BUTTON, UIManager.Instance.OnInfoPressed);
        Wire(betBtn, AudioManager.Music.BUTTON, BetBtnPressed);

        EnablePlayButton(UIManager.ButtonType.CLEAR, false);
        EnablePlayButton(UIManager.ButtonType.DOUBLE, false);
        EnablePlayButton(UIManager.ButtonType.REPEAT, false);
        EnablePlayButton(UIManager.ButtonType.BET, false);

        // Index i of chipSprite is chip i's current picture, taken from its Image.
        chipSprite = new Sprite[selectedChip.Length];
        for (int i = 0; i < selectedChip.Length; i++)
        {
            chipSprite[i] = selectedChip[i].GetComponent<Image>().sprite;
        }
        // Selects the first chip through its HoverButton, passing that button's own chip value.
        selectedChip[0].GetComponent<HoverButton>().SelectChip(selectedChip[0].GetComponent<HoverButton>().chips);

        // the chip shown on a card or group button is its child 3 (Image with a Text)
        foreach (ButtonJJ button in GetComponentsInChildren<ButtonJJ>(true))
        {
            button.valueChipG = button.transform.GetChild(3).gameObject;
        }
        foreach (GroupButtonJJ button in GetComponentsInChildren<GroupButtonJJ>(true))
        {
            button.valueChipG = button.transform.GetChild(3).gameObject;
        }

        // Transform.Find with a plain name searches direct children only. If a wheel half is
        // renamed or nested deeper, Find returns null and .gameObject throws.
        spinWheelCtrl0 = wheel.transform.Find("outerWheel").gameObject;
        spinScriptCS0 = spinWheelCtrl0.GetComponent<SpinWheelnew>();
        spinWheelCtrl1 = wheel.transform.Find("innerWheel").gameObject;
        spinScriptCS1 = spinWheelCtrl1.GetComponent<SpinWheelnew>();

        winDialog = Instantiate(winDialogPrefab);
        winDialog.GetComponent<WinDialog>().EnableDialog(false);
        // SetParent keeps world scale by default, so the local scale is reset to 1 afterwards and
        // the dialog takes the panel's scale.
        winDialog.transform.SetParent(transform);
        winDialog.transform.localScale = new Vector3(1f, 1f, 1f);

        highlight.SetActive(false);
        // An empty string hides both result images, so the table starts with no result shown.
        UpdateResult(string.Empty);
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
        // Any exception other than MaxLimitReachedException is reported as not enough points, in
        // both the status line and the shared alert dialog.
        bool maxLimit = e is MaxLimitReachedException;
        UpdateStatusMsg(maxLimit ? Constants.MAX_LIMIT_REACHED : Constants.NOT_ENOUGH_POINTS);
        UIManager.Instance.alertDialog.SetActive(true);
        UIManager.Instance.alertDialog.GetComponent<AlertDialog>().SetText(maxLimit ? Constants.MAX_LIMIT_REACHED : "NOT ENOUGH POINTS AND TOP UP YOUR ACCOUNT OR CONTACT ADMINISTATOR");
        UIManager.Instance.Blink();
    }

    public void ClearBtnPressed()
    {
        GameController.Instance.SendClearRequest(false);
    }

    public void RepeatBtnPressed()
    {
        GameController.Instance.SendRebetRequest(OnError);
    }

    public void DoubleBtnPressed()
    {
        GameController.Instance.SendDoubleRequest(OnError);
    }

    /// <summary>
    /// The bet request is issued before the clear request. This clear passes true, where the CLEAR
    /// button passes false.
    /// </summary>
    public void BetBtnPressed()
    {
        GameController.Instance.SendAllBetRequest(false);
        GameController.Instance.SendClearRequest(true);
    }

    /// <summary>
    /// Types with no case here, such as TAKE, are ignored.
    /// </summary>
    public void EnablePlayButton(UIManager.ButtonType bttonType, bool enable)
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
        }
    }

    public void EnableWinLabel(bool enable)
    {
        winTxt.gameObject.SetActive(enable);
    }

    public void SwitchSpritePlayWin(bool win)
    {
        playWinLabel.sprite = win ? winLabelSprite : playLabelSprite;
    }

    public void UpdateResult(string number)
    {
        Image rank = Result.GetChild(0).GetComponent<Image>();
        Image suit = Result.GetChild(1).GetComponent<Image>();
        // Only a two-character result is drawn: "12" picks rankSprites[1] and suitSprites[2]. Any
        // other length, including empty, hides both images.
        rank.enabled = number.Length == 2;
        suit.enabled = number.Length == 2;
        if (number.Length == 2)
        {
            rank.sprite = rankSprites[int.Parse(number.Substring(0, 1))];
            suit.sprite = suitSprites[int.Parse(number.Substring(1, 1))];
        }
    }

    public void HighlightWonNumber(string number, int totalWon)
    {
        // Without the true argument only active card buttons are searched. The one whose object
        // name equals the result plays the animation on its child 1.
        foreach (ButtonJJ button in GetComponentsInChildren<ButtonJJ>())
        {
            if (button.name == number)
            {
                button.transform.GetChild(1).GetComponent<SpriteChangeJJ>().PlayAnimation();
            }
        }

        if (totalWon > 0)
        {
            UpdateStatusMsg(Constants.YOU_WIN);
            AudioManager.Instance.PlayEffects(AudioManager.Effects.WIN_JJ);
            UIManager.Instance.Blink();
            WinDialog dialog = winDialog.GetComponent<WinDialog>();
            dialog.SetWinData(totalWon.ToString(), string.Empty, string.Empty, string.Empty);
            dialog.EnableDialog(true);
            // Invoke finds CloseWinDialog by its name string, so the string and the method name
            // must stay the same.
            Invoke("CloseWinDialog", 4f);
        }

        // Runs whether or not anything was won: both blockers are lifted, and INFO and the
        // close-game button are re-enabled.
        buttonBlocker2.gameObject.SetActive(false);
        UIManager.Instance.header.GetComponent<Header>().headerButtonBlocker.SetActive(false);
        EnablePlayButton(UIManager.ButtonType.INFO, true);
        UIManager.Instance.header.GetComponent<Header>().EnableCloseGameBtn(true);
    }

    void CloseWinDialog()
    {
        winDialog.GetComponent<WinDialog>().EnableDialog(false);
    }

    public void ClearGroupButtonValue()
    {
        // FindObjectsOfType searches active group buttons across all loaded scenes, not only under
        // this panel.
        foreach (GroupButtonJJ group in FindObjectsOfType<GroupButtonJJ>())
        {
            group.clearV();
        }
    }

    public void UpdateTotalBalanceGroup()
    {
        foreach (GroupButtonJJ group in FindObjectsOfType<GroupButtonJJ>())
        {
            group.UpdateTotalAmount();
        }
    }

    public void OnClearLeftRandom()
    {
        // Jeeto Joker has no random-bet buttons (as GameLC12)
    }

    public void UpdateGamePlayHistory(int index, string data, int bonus, string time = "")
    {
        Transform his = gamePlayHis[index];
        bool show = data.Length == 2;
        his.GetChild(0).gameObject.SetActive(show);
        his.GetChild(1).gameObject.SetActive(show);
        // The bonus image shows only for bonuses 2 to 5: bonus 3 uses powerValSprite[1], while
        // bonus 1 or 6 hides it. A result that isn't two characters also hides it.
        his.GetChild(2).gameObject.SetActive(show && bonus >= 2 && bonus <= 5);
        if (show)
        {
            his.GetChild(0).GetComponent<Image>().sprite = rankSprites[int.Parse(data.Substring(0, 1))];
            his.GetChild(1).GetComponent<Image>().sprite = suitSprites[int.Parse(data.Substring(1, 1))];
            if (bonus >= 2 && bonus <= 5)
            {
                his.GetChild(2).GetComponent<Image>().sprite = powerValSprite[bonus - 2];
            }
        }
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
        // Cancelling the pending HideMsg first gives each message a full three seconds. Without
        // it, an earlier timer would blank a newer message early.
        CancelInvoke("HideMsg");
        Invoke("HideMsg", 3f);
    }

    void HideMsg()
    {
        txtMsg.text = string.Empty;
    }

    void OnDestroy()
    {
        // The win dialog is a separately instantiated object, so it is destroyed explicitly here.
        Destroy(winDialog);
    }
}
