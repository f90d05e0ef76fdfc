/*
 * Drives the betting screen of a twelve-number wheel game whose numbers are two-character keys, a
 * row digit 0–2 plus a column digit 0–3. Init must run before play: it wires the buttons to chip
 * sounds and to Galnevio.GameController bet, clear, rebet and double requests, and caches the chip
 * sprites. Server-driven callers then push balance, results and history in. StartLCSpin hands the
 * spin to SpinPanelLC, and HighlightWonNumber animates the winning button and unlocks the
 * controls. Status messages, the instruction panel and win dialogs hide themselves on Invoke
 * timers, which shared UIManager and AudioManager singletons back up.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameLC12 : MonoBehaviour
{
    public GameObject betSlotInfoLayer;
    public Button clearBtn;
    public Button rebetBtn;
    public Button infoBtn;
    public Button doubleUpBtn;
    public Button betButton;
    public Button evenButton;
    public Button oddButton;
    public Button blackButton;
    public Button redButton;
    Animator infoAnimator;
    public Text txtInPlay;
    public Text winTxt;
    public Text txtTimer;
    public Text txtMsg;
    public Text txtRoomID;
    public Text drawTime;
    public Image ButtonBlocker;
    public Image buttonBlocker2;
    public Image ResultNumber;
    public Image ResultLogo;
    public Image powerSpinImage;
    public Transform[] gamePlayHis;
    public Sprite[] numberIcons;
    public Sprite[] numbersSprite;
    public Sprite[] powerValSprite;
    public Sprite normalSprite;
    public Sprite betSprite;
    public Sprite winSprite;
    public InstructionPanel instructionPanel;
    public GameObject wheelSpinpanel;
    public Button[] betButtons;
    public Transform[] wheelButtons;
    public Text Balance;
    public GameObject[] selectedChip;
    public Button[] secLeftRandom;
    public bool FirstGame;

    public Transform rowButtonPanel;
    public Transform columnButtonPanel;
    public Transform betButtonContainer;
    public GameObject infoPanel;
    public GameObject betChipPrefab;
    public Text currentDate;
    public GameObject winDialogPrefab;
    public GameObject windialog2X;

    public Text gameVersion;

    // Auto claim
    public Toggle autoClaim;

    // Print Claim
    public Toggle printToggle;
    public Text infoStatusMsg;

    private static Dictionary<string, int> fd;

    /// <summary>
    /// Red keys are columns 0 and 1 of every row and black keys are columns 2 and 3;
    /// UpdateGamePlayHistory colours the history number from these two lists.
    /// </summary>
    public string[] redButtonKeys = new string[] { "00", "01", "10", "11", "20", "21" };
    public string[] blackButtonKeys = new string[] { "02", "03", "12", "13", "22", "23" };
    /// <summary>
    /// Parallel arrays: the key at a position is shown as the number at the same position, which
    /// matches getCurrentIndex(key) + 1, so "13" is shown as "8".
    /// </summary>
    public string[] betButtonKeys = new string[] { "00", "01", "02", "03", "10", "11", "12", "13", "20", "21", "22", "23" };
    public string[] betButtonKeyValues = new string[] { "1", "2", "3", "4", "5", "6", "7", "8", "9", "10", "11", "12" };

    /// <summary>
    /// Filled by Init with each selectedChip image sprite, in the same order as selectedChip.
    /// </summary>
    public Sprite[] chipSprite { get; set; }

    private void UpdateGameVersion()
    {
        Debug.Log("update version");

        gameVersion.text = "V " + Application.version;
    }


    void Start()
    {
        // The version text is written even though its object starts hidden, so showing it later
        // needs no refresh.
        gameVersion.gameObject.SetActive(false);
        UpdateGameVersion();
        FirstGame = true;
        instructionPanel.gameObject.SetActive(false);
    }

    void Update()
    {
        // Rebuilt every frame as day-month-year followed by a 12-hour clock with an AM/PM marker.
        currentDate.text = System.DateTime.Now.ToString("dd-MM-yyyy") + " " + System.DateTime.Now.ToString("hh:mm:ss tt");
    }

    /// <summary>
    /// The flag is stored inverted from the toggle and SendAutoClaimRequest inverts it back: isOn
    /// true sets AutoClaim false, and the request then carries auto_claim true. The toggle is
    /// locked until other code makes it interactable again.
    /// </summary>
    public void AutoClaimToggle()
    {
        Debug.Log("autoclim");
        if (autoClaim.isOn)
        {
            UIManager.Instance.AutoClaim = false;
        }
        else
        {
            UIManager.Instance.AutoClaim = true;

        }

        autoClaim.interactable = false;
        SendAutoClaimRequest();

    }

    public void SendAutoClaimRequest()
    {
        Debug.Log("SendAutoClaimRequest: ");

        // Sends the toggle state under "auto_claim" with cmd "auto_claim" as the
        // PRINTER_AUTO_CLAIM extension request through the SFSConnect singleton.
        Sfs2X.Entities.Data.SFSObject data = new Sfs2X.Entities.Data.SFSObject();
        bool toggle = !UIManager.Instance.AutoClaim;
        data.PutBool("auto_claim", toggle);
        data.PutUtfString("cmd", "auto_claim");
        Galnevio.SFSConnect.Instance.SendExtensionRequest("PRINTER_AUTO_CLAIM", data);

        Debug.Log("end: ");
    }

    /// <summary>
    /// Flips UIManager.Print and keeps the toggle and the saved "PJPGDP" PlayerPrefs value (1 on, 0
    /// off) in step with it. This runs from the toggle's own onValueChanged; assigning isOn the
    /// value it already holds does not raise the event again in Unity's Toggle, so there is no loop
    /// while Print and the toggle agree.
    /// </summary>
    public void PrintToggle()
    {
        if (UIManager.Instance.Print)
        {
            printToggle.isOn = false;
            UIManager.Instance.Print = false;

            PlayerPrefs.SetInt("PJPGDP", 0);
        }
        else
        {
            printToggle.isOn = true;
            UIManager.Instance.Print = true;
            PlayerPrefs.SetInt("PJPGDP", 1);

        }
    }

    public void Init()
    {
        infoPanel.SetActive(false);

        // Each call to Init adds another listener to every button, so one run per screen gives one
        // request per click.
        clearBtn.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayMusic(AudioManager.Music.UNDO);
            ClearBtnPressed();
        });

        rebetBtn.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON);
            RepeatBtnPressed();
        });

        doubleUpBtn.onClick.AddListener(() =>
       {
           AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON);
           DoubleBtnPressed();
       });

        infoBtn.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON);
            InfoBtnPressed();
        });

        betButton.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON);
            BetBtnPressed();
        });

        evenButton.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON);
            EvenBtnPressed();
        });

        oddButton.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON);
            OddBtnPressed();
        });

        blackButton.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON);
            BlackBtnPressed();
        });

        redButton.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON);
            RedBtnPressed();
        });

        // Clear, double, repeat and bet start disabled; other code enables them once there is
        // something to act on.
        EnablePlayButton(UIManager.ButtonType.CLEAR, false);
        EnablePlayButton(UIManager.ButtonType.DOUBLE, false);
        EnablePlayButton(UIManager.ButtonType.REPEAT, false);
        EnablePlayButton(UIManager.ButtonType.BET, false);

        // The first selectedChip entry is the default chip: its value becomes the controller's
        // current chip and it is drawn as selected.
        Galnevio.GameController.Instance.curChip = selectedChip[0].GetComponent<HoverButton>().chips;
        infoAnimator = infoBtn.GetComponent<Animator>();

        selectedChip[0].GetComponent<HoverButton>().SelectChip(Galnevio.GameController.Instance.curChip);
        // Section 4 random-bet buttons get chip values from sec2RandBetChips by position, so
        // secLeftRandom must not have more entries than that array.
        initRandomBetUI(secLeftRandom, sec2RandBetChips, 4);

        chipSprite = new Sprite[selectedChip.Length];
        int i = 0;
        foreach (GameObject sc in selectedChip)
        {
            chipSprite[i] = sc.GetComponent<Image>().sprite;
            i++;
        }

        foreach (Button b in betButtons)
        {
            // Each bet button's amount label sits at child 1, then child 0, and is blanked so no
            // stake is shown before betting.
            b.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = string.Empty;
        }

        wheelSpinpanel.SetActive(false);

        // Syncs the toggle to the stored print flag before the listener is attached, which keeps
        // PrintToggle's flip in agreement with the toggle state.
        printToggle.isOn = UIManager.Instance.Print;
        printToggle.onValueChanged.AddListener(on => PrintToggle());
    }

    /// <summary>
    /// Chip values for the random-bet buttons, taken in button order.
    /// </summary>
    private int[] sec2RandBetChips = new int[] { 4, 6, 8, 10 };

    /// <summary>
    /// An empty number hides the result number and logo. Otherwise both sprites come from the same
    /// getCurrentIndex slot, for example "21" uses index 9 of numbersSprite and numberIcons.
    /// </summary>
    public void UpdateResult(string number, int powerSpin)
    {
        if (number != string.Empty)
        {
            ResultNumber.GetComponent<Image>().enabled = true;
            ResultLogo.GetComponent<Image>().enabled = true;

            ResultNumber.GetComponent<Image>().sprite = numbersSprite[getCurrentIndex(number)];
            ResultLogo.GetComponent<Image>().sprite = numberIcons[getCurrentIndex(number)];
        }
        else
        {
            ResultNumber.GetComponent<Image>().enabled = false;
            ResultLogo.GetComponent<Image>().enabled = false;
        }

        // Power 0 or 1 shows powerValSprite[4], and 2 to 5 show slots 0 to 3 (3 shows slot 1). Any
        // other value leaves the previous sprite in place.
        switch (powerSpin)
        {
            case 0:
            case 1:
                powerSpinImage.sprite = powerValSprite[4];
                break;
            case 2:
                powerSpinImage.sprite = powerValSprite[0];
                break;
            case 3:
                powerSpinImage.sprite = powerValSprite[1];
                break;
            case 4:
                powerSpinImage.sprite = powerValSprite[2];
                break;
            case 5:
                powerSpinImage.sprite = powerValSprite[3];
                break;
        }
    }

    private void initRandomBetUI(Button[] randButtons, int[] secRandBetChips, int section)
    {
        for (int i = 0; i < randButtons.Length; i++)
        {
            // Copied into a local inside the loop so each lambda captures its own chip value
            // instead of the shared loop counter.
            int randomChip = secRandBetChips[i];

            randButtons[i].onClick.AddListener(() =>
            {
                RandBet(section, randomChip);
            });
        }
    }

    public void ClearGroupButtonValue()
    {
        // FindObjectsOfType only returns active GroupBtnLC objects, so inactive groups are not
        // cleared.
        GroupBtnLC[] groups = FindObjectsOfType<GroupBtnLC>();
        foreach (GroupBtnLC group in groups)
        {
            group.clearV();
        }
    }

    public void UpdateTotalBalanceGroup()
    {
        // Like ClearGroupButtonValue, this reaches only the active GroupBtnLC objects in the
        // scene.
        GroupBtnLC[] groups = FindObjectsOfType<GroupBtnLC>();
        foreach (GroupBtnLC group in groups)
        {

            group.UpdateTotalAmount();
        }
    }

    public void UpdateBalance(string data)
    {
        Balance.text = data;
    }

    /// <summary>
    /// The controller places the random bet and reports FULL, PARTIAL or NONE; bet errors go to
    /// OnError. A PARTIAL or NONE result shows the not-enough-points status and alert and blinks
    /// the UI, but only while UIManager has a game object.
    /// </summary>
    public void RandBet(int section, int randomChip)
    {
        AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON);
        var gameController = Galnevio.GameController.Instance;
        var result = gameController.GenRandomBet(section, randomChip, OnError);

        bool enableRebetRepeat = false;
        bool showWarining = false;
        switch (result)
        {
            case Galnevio.GameController.RandomBet.FULL:
                enableRebetRepeat = true;
                break;
            case Galnevio.GameController.RandomBet.PARTIAL:
                enableRebetRepeat = true;
                showWarining = true;
                break;
            case Galnevio.GameController.RandomBet.NONE:
                enableRebetRepeat = false;
                break;
        }

        if (!enableRebetRepeat || showWarining)
        {
            Debug.Log("show warning");
            GameObject game = UIManager.Instance.game;
            if (game != null)
            {
                UpdateStatusMsg(Constants.NOT_ENOUGH_POINTS);
                UIManager.Instance.alertDialog.SetActive(true);
                UIManager.Instance.alertDialog.GetComponent<AlertDialog>().SetText("NOT ENOUGH POINTS AND TOP UP YOUR ACCOUNT OR CONTACT ADMINISTATOR");
                UIManager.Instance.Blink();
            }
        }
    }

    /// <summary>
    /// MaxLimitReachedException gets the max-limit message; every other exception type is reported
    /// as not enough points.
    /// </summary>
    public void OnError(System.Exception e)
    {
        if (e is MaxLimitReachedException)
        {
            UpdateStatusMsg(Constants.MAX_LIMIT_REACHED);
            UIManager.Instance.alertDialog.SetActive(true);
            UIManager.Instance.alertDialog.GetComponent<AlertDialog>().SetText(Constants.MAX_LIMIT_REACHED);
            UIManager.Instance.Blink();
        }
        else
        {
            UpdateStatusMsg(Constants.NOT_ENOUGH_POINTS);
            UIManager.Instance.alertDialog.SetActive(true);
            UIManager.Instance.alertDialog.GetComponent<AlertDialog>().SetText("NOT ENOUGH POINTS AND TOP UP YOUR ACCOUNT OR CONTACT ADMINISTATOR");
            UIManager.Instance.Blink();
        }
    }

    public void OnClearLeftRandom()
    {
    }

    public GameObject GetSeatBySeatNo(string seatNo)
    {
        // GameObject.Find matches by object name and returns null when no active object has that
        // name.
        return GameObject.Find(seatNo);
    }

    /// <summary>
    /// Bet buttons are reset to the plain bet sprite before the spin. The panel's own image and its
    /// first child's grid layout are switched back on, because HighlightWonNumber turned them off
    /// at the end of the previous round.
    /// </summary>
    public void StartLCSpin(string luckyNo, int totalWon, int psv)
    {
        UIManager.Instance.game.GetComponent<GameLC12>().SwitchBetButtonSprite();

        wheelSpinpanel.SetActive(true);
        wheelSpinpanel.GetComponent<Image>().enabled = true;
        wheelSpinpanel.transform.GetChild(0).GetComponent<GridLayoutGroup>().enabled = true;

        wheelSpinpanel.GetComponent<SpinPanelLC>().StartSpin(luckyNo, totalWon, psv);
    }

    public void HighlightWonNumber(string number, int totalWin, GameObject winButton, int powerSpin)
    {
        Debug.Log(totalWin + " totalWin amount");

        var gameController = Galnevio.GameController.Instance;
        // Bet buttons are matched by object name, so each must be named with its two-character
        // key.
        foreach (Button b in betButtons)
        {
            if (b.name == number)
            {
                wheelSpinpanel.GetComponent<Image>().enabled = false;
                Vector3 pos = b.transform.localPosition;
                winButton.SetActive(false);
                // The grid is disabled so it does not snap the button back while the tween moves
                // it.
                betButtonContainer.GetComponent<GridLayoutGroup>().enabled = false;
                int siblingIndex = b.transform.GetSiblingIndex();
                // Zeroing the local position under winButton puts the button on winButton's spot.
                // SetParent keeps world position by default, so after it moves back to the
                // container it still sits there. Restoring the sibling index keeps its grid slot,
                // and the tween then slides it home to the saved local position over one second.
                b.transform.SetParent(winButton.transform);
                b.transform.localPosition = new Vector3(0f, 0f, 0f);
                b.transform.SetParent(betButtonContainer);
                b.transform.SetSiblingIndex(siblingIndex);
                b.GetComponent<Image>().sprite = winSprite;
                wheelSpinpanel.SetActive(false);
                LeanTween.moveLocal(b.gameObject, pos, 1f).setOnComplete(() =>
                {
                    // Layout is only restored after the tween ends; enabling it sooner would cut
                    // the slide short.
                    betButtonContainer.GetComponent<GridLayoutGroup>().enabled = true;
                });
            }
        }

        // A win shows the win status, plays the win effect and blinks the UI. No win blanks the
        // win label and later asks for new chips.
        if (totalWin > 0)
        {
            UpdateStatusMsg(Constants.YOU_WIN);
            SwitchSpritePlayWin(true);
            AudioManager.Instance.PlayEffects(AudioManager.Effects.WIN_JJ);
            UIManager.Instance.Blink();
        }
        else
        {
            winTxt.text = string.Empty;
        }
        // Unblocks both blockers and re-enables info and the close-game button, so the next
        // betting round can begin.
        buttonBlocker2.gameObject.SetActive(false);
        UIManager.Instance.header.GetComponent<Header>().headerButtonBlocker.SetActive(false);
        EnablePlayButton(UIManager.ButtonType.INFO, true);
        UIManager.Instance.header.GetComponent<Header>().EnableCloseGameBtn(true);

        if (totalWin <= 0)
        {
            UpdateStatusMsg(Constants.PLACE_YOUR_CHIPS);
        }
        AudioManager.Instance.PlayEffects(AudioManager.Effects.PLACE_BETS);
    }

    public void SwitchSpritePlayWin(bool b)
    {

    }

    public void SwitchBetButtonSprite()
    {
        foreach (Button b in betButtons)
        {
            b.GetComponent<Image>().sprite = betSprite;
        }
    }

    /// <summary>
    /// Waits four seconds before showing the win dialog; the seat and bet arguments are not read.
    /// </summary>
    IEnumerator winHighLight(int seat, string bet)
    {
        yield return new WaitForSeconds(4);
        ShowWinDialog();
    }

    public int singleBetWinChips { get; set; }
    public int doubleBetWinChips { get; set; }
    public int totalBetWinChips { get; set; }

    public void ShowWinDialog()
    {
        // A power value above 1 selects the 2X dialog with total and multiplier. Otherwise the
        // plain dialog gets total, single and double win amounts and an empty fourth field.
        bool has2xPower = Galnevio.GameController.Instance.powerSpinValue > 1;
        if (has2xPower == true)
        {
            var dialog = windialog2X.GetComponent<Windialog2X>();
            dialog.SetWinData(totalBetWinChips.ToString(), Galnevio.GameController.Instance.powerSpinValue);
            dialog.EnableDialog(true);
        } else
        {
            var dialog = winDialog.GetComponent<WinDialog>();
            dialog.SetWinData(totalBetWinChips.ToString(), singleBetWinChips.ToString(), doubleBetWinChips.ToString(), string.Empty);
            dialog.EnableDialog(true);
        }
        // Invoke by method name closes the dialog after seven seconds.
        Invoke("CloseWinDialog", 7f);
    }

    public GameObject winDialog { get; set; }

    public void CloseWinDialog()
    {
        // Chooses which dialog to close by reading powerSpinValue again when this runs.
        bool has2xPower = Galnevio.GameController.Instance.powerSpinValue > 1;
        if (has2xPower == true)
        {
            var dialog = windialog2X.GetComponent<Windialog2X>();
            dialog.EnableDialog(false);
        }
        else
        {
            var dialog = winDialog.GetComponent<WinDialog>();
            dialog.EnableDialog(false);
        }
    }

    /// <summary>
    /// Maps each button type to its button's interactable flag; types with no case here are
    /// ignored.
    /// </summary>
    public void EnablePlayButton(UIManager.ButtonType bttonType, bool enable)
    {
        switch (bttonType)
        {
            case UIManager.ButtonType.CLEAR:
                {
                    clearBtn.interactable = enable;
                    break;
                }
            case UIManager.ButtonType.DOUBLE:
                {
                    doubleUpBtn.interactable = enable;
                    break;
                }
            case UIManager.ButtonType.INFO:
                {
                    infoBtn.interactable = enable;
                    break;
                }
            case UIManager.ButtonType.REPEAT:
                {
                    rebetBtn.interactable = enable;
                    break;
                }
            case UIManager.ButtonType.BET:
                {
                    betButton.interactable = enable;
                    break;
                }
        }
    }

    public void EnableWinLabel(bool enable)
    {
        winTxt.gameObject.SetActive(enable);
    }

    public void EnableScoreAnim()
    {
        // Only the newest history slot, index 0, has its image and animator turned off.
        gamePlayHis[0].GetComponent<Image>().enabled = false;
        gamePlayHis[0].GetComponent<Animator>().enabled = false;
    }

    /// <summary>
    /// Row digit times four plus column digit: "00" is 0, "13" is 7 and "23" is 11. Any string not
    /// in the table returns 0, the same as "00".
    /// </summary>
    public int getCurrentIndex(string data)
    {
        int currentIndex = 0;
        switch (data)
        {
            case "00":
                currentIndex = 0;
                break;
            case "01":
                currentIndex = 1;
                break;
            case "02":
                currentIndex = 2;
                break;
            case "03":
                currentIndex = 3;
                break;
            case "10":
                currentIndex = 4;
                break;
            case "11":
                currentIndex = 5;
                break;
            case "12":
                currentIndex = 6;
                break;
            case "13":
                currentIndex = 7;
                break;
            case "20":
                currentIndex = 8;
                break;
            case "21":
                currentIndex = 9;
                break;
            case "22":
                currentIndex = 10;
                break;
            case "23":
                currentIndex = 11;
                break;
        }
        return currentIndex;
    }

    public void UpdateGamePlayHistory(int index, string data, int bonus, string time = "")
    {
        // Only two-character results are drawn, and only when history slots exist; index itself is
        // not range-checked. Slot children: 0 is the icon, 1 the power badge, 2 the number text, 3
        // the time text.
        if (data.Length == 2 && gamePlayHis.Length > 0)
        {
            gamePlayHis[index].GetChild(0).GetComponent<Image>().sprite = numberIcons[getCurrentIndex(data)];
            // Shows the number as index + 1, for example "12" gives index 6 and shows "7" in
            // black.
            gamePlayHis[index].transform.GetChild(2).GetComponent<Text>().text = (getCurrentIndex(data) + 1).ToString();

            // A key in neither colour list keeps whatever colour the slot already had.
            foreach (string key in blackButtonKeys)
            {
                if (data == key)
                {
                    gamePlayHis[index].transform.GetChild(2).GetComponent<Text>().color = Color.black;
                }
            }

            foreach (string key in redButtonKeys)
            {
                if (data == key)
                {
                    gamePlayHis[index].transform.GetChild(2).GetComponent<Text>().color = Color.red;
                }
            }             

            gamePlayHis[index].transform.GetChild(3).GetComponent<Text>().text = time;

            // bonus
            if (bonus != 1 && bonus != 0)
            {
                gamePlayHis[index].transform.GetChild(1).gameObject.SetActive(true);
                switch (bonus)
                {
                    case 2:
                        gamePlayHis[index].transform.GetChild(1).GetComponent<Image>().sprite = powerValSprite[0];
                        break;
                    case 3:
                        gamePlayHis[index].transform.GetChild(1).GetComponent<Image>().sprite = powerValSprite[1];
                        break;
                    case 4:
                        gamePlayHis[index].transform.GetChild(1).GetComponent<Image>().sprite = powerValSprite[2];
                        break;
                    case 5:
                        gamePlayHis[index].transform.GetChild(1).GetComponent<Image>().sprite = powerValSprite[3];
                        break;
                }
            }
            else
            {
                // Bonus 0 or 1 resets the badge to the plain sprite and hides it.
                gamePlayHis[index].transform.GetChild(1).GetComponent<Image>().sprite = powerValSprite[4];
                gamePlayHis[index].transform.GetChild(1).gameObject.SetActive(false);
            }
        }
    }

    public void UpdatePlayForChips(string chips)
    {
        txtInPlay.text = chips;
    }

    public void UpdateWonChips(string chips)
    {
        winTxt.text = chips;
    }

    public void ClearBtnPressed()
    {
        // Gets the controller from the object named "Main Camera", while the colour and parity
        // bets use GameController.Instance.
        var gameControl = GameObject.Find("Main Camera").GetComponent<Galnevio.GameController>();
        gameControl.SendClearRequest(false);
    }

    public void RepeatBtnPressed()
    {
        var gameControl = GameObject.Find("Main Camera").GetComponent<Galnevio.GameController>();
        gameControl.SendRebetRequest(OnError);
    }

    public void InfoBtnPressed()
    {
        UIManager.Instance.OnInfoPressed();
    }

    public void BetBtnPressed()
    {
        var gameControl = GameObject.Find("Main Camera").GetComponent<Galnevio.GameController>();
        // Sends the bets first and then the clear request, both with their own flags, in that
        // order.
        gameControl.SendAllBetRequest(false);
        gameControl.SendClearRequest(true);
    }

    private void RedBtnPressed()
    {
        var gameControl = Galnevio.GameController.Instance;
        // Red, black, odd and even differ only in the letter code passed to SendBetArrayRequest,
        // and each one disables rebet afterwards.
        gameControl.SendBetArrayRequest(1, true, 1, "R", OnError);
        EnablePlayButton(UIManager.ButtonType.REPEAT, false);
    }


    private void BlackBtnPressed()
    {
        var gameControl = Galnevio.GameController.Instance;
        gameControl.SendBetArrayRequest(1, true, 1, "B", OnError);
        EnablePlayButton(UIManager.ButtonType.REPEAT, false);
    }

    public void OddBtnPressed()
    {
        var gameControl = Galnevio.GameController.Instance;
        gameControl.SendBetArrayRequest(1, true, 1, "O", OnError);
        EnablePlayButton(UIManager.ButtonType.REPEAT, false);
    }

    public void EvenBtnPressed()
    {
        var gameControl = Galnevio.GameController.Instance;
        gameControl.SendBetArrayRequest(1, true, 1, "E", OnError);
        EnablePlayButton(UIManager.ButtonType.REPEAT, false);
    }

    public void DoubleBtnPressed()
    {
        var gameControl = GameObject.Find("Main Camera").GetComponent<Galnevio.GameController>();
        gameControl.SendDoubleRequest(OnError);
    }

    public void UpdateNextSpinTxt(string nextSpin)
    {
        drawTime.text = nextSpin;
    }

    public void UpdateStatusMsg(string msg)
    {
        // Both text fields get the message, but the timer only clears txtMsg, so infoStatusMsg
        // keeps it. Cancelling before invoking makes each new message last a full three seconds.
        txtMsg.text = msg;
        infoStatusMsg.text = msg;
        CancelInvoke("hideMsg");
        Invoke("hideMsg", 3f);
        ShowInstructionpanel();
    }

    /// <summary>
    /// Each call restarts the panel's three-second hide timer, so repeated messages keep it open.
    /// </summary>
    public void ShowInstructionpanel()
    {
        instructionPanel.gameObject.SetActive(true);
        CancelInvoke("hideInstruction");
        Invoke("hideInstruction", 3f);
    }

    void hideInstruction()
    {
        instructionPanel.gameObject.SetActive(false);
    }

    void hideMsg()
    {
        txtMsg.text = string.Empty;
    }
}
