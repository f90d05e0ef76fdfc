/*
 * Runs the betting screen. Init builds the 10 single-digit slots and the 100 two-digit slots,
 * wires the clear, rebet, double, info and bet buttons to GameController requests, creates hidden
 * overlays under betSlotInfoLayer and selects the first chip. The random-bet buttons ask
 * GameController.GenRandomBet for bets and report any shortfall in the status text. After a spin,
 * HighlightWonNumber adds up multiBetHistory into seatBetDict, marks the winning slots, fills the
 * win overlays, shows a delayed win dialog when the total is positive, and then empties both
 * collections. Init has to run first, because the other methods use the objects it creates.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Galnevio;

public class GameDC : MonoBehaviour
{
    /// <summary>
    /// Chip amounts for the left random-bet buttons, matched by index, so button i bets
    /// sec2RandBetChips[i]. initRandomBetUI reads this array once per button, so more than seven
    /// buttons in secLeftRandom would throw IndexOutOfRangeException.
    /// </summary>
    int[] sec2RandBetChips = { 5, 10, 15, 20, 25, 50, 75 };

    /// <summary>
    /// myNumberWonImg marks a winning slot the player had chips on, wonImg marks a winning slot
    /// without chips, and redImg and greenImg are the normal alternating slot backgrounds.
    /// </summary>
    public Sprite redImg, greenImg, redSelectedImg, greenSelectedImg, wonImg, myNumberWonImg;

    public GameObject singleBetSlotPrefab, doubleBetSlotPrefab, betSlotInfoPrefab, totalPlayInfoPrefab,
       betSlotInfoRPrefab, totalPlayInfoRPrefab;
    public GameObject rowSelectRightPrefab, rowSelectLeftPrefab, colSelectUpPrefab;
    public GameObject betSlotInfoLayer, singleBetContainer, doubleBetContainer;
    public Sprite randSpritesDisabled, randSpritesEnabled;
    public Button clearBtn, rebetBtn, infoBtn, doubleUpBtn, betBtn;
    public Sprite BtnEnabled;
    public Button[] secLeftRandom;
    public GameObject insuffBalanceBox, insuffBalanceBoxR, wheel;
    public Text winTxt;
    public GameObject highlight;
    Animator infoAnimator;

    public Text txtInPlay, txtTimer, txtMsg, txtRoomID;
    public Image ButtonBlocker;
    public Image buttonBlocker2;
    public Text nextSpin, Result;
    public Text[] gamePlayHis;
    public Text[] spinTime;
    /// <summary>
    /// These six overlays are created hidden by InitSlotInfo and destroyed in OnDestroy. The two
    /// win overlays are moved over the winning slots by HighlightWonNumber.
    /// </summary>
    public GameObject betSlotInfoUI { get; private set; }
    public GameObject totalPlayInfoUI { get; private set; }
    public GameObject betSlotInfoRUI { get; private set; }
    public GameObject totalPlayInfoRUI { get; private set; }
    public GameObject winSingleBetSlotInfoUI { get; private set; }
    public GameObject winDoubleBetSlotInfoUI { get; private set; }
    public GameObject[] selectedChip;
    public GameObject chipHighLight;
    //Date & Time
    public Text currentDate, currentTime;
    //last game history prefab
    public GameObject lastGameHistoryPrefab;
    [HideInInspector]
    public GameObject lastGameHistory;

    [HideInInspector]
    public GameObject spinWheelCtrl2;
    [HideInInspector]
    public SpinWheelnew spinScriptCS2;

    [HideInInspector]
    public GameObject spinWheelCtrl3;
    [HideInInspector]
    public SpinWheelnew spinScriptCS3;

    public Animator blinkAnimator;
    public GameObject infoPanel;

    //Win dialog stuff
    public GameObject winDialogPrefab;
    /// <summary>
    /// Created once in Init and reused for every win, so ShowWinDialog only fills it and shows it.
    /// </summary>
    public GameObject winDialog { get; set; }
    /// <summary>
    /// Reset at the start of each HighlightWonNumber call and read by ShowWinDialog three seconds
    /// later, so the dialog shows whatever values are current at that moment.
    /// </summary>
    public int singleBetWinChips { get; set; }
    public int doubleBetWinChips { get; set; }
    public  int totalBetWinChips { get; set; }

    //Wheel changes
    public Image leftTxt;
    public GameObject winDialogTint;
    public Image timerBg;

    public Text gameVersion; 
    void UpdateGameVersion()
    {
        gameVersion.text = "V " + Application.version;
    }

    // Use this for initialization
    void Start()
    {
        // The version label starts hidden, but its text is still filled so it is ready if the
        // label is switched on later.
        gameVersion.gameObject.SetActive(false);
        UpdateGameVersion();
        EnableWinLabel(false);
    }

    // Update is called once per frame
    void Update()
    {
        // Refreshed every frame: day-month-year, and a 12-hour clock with an AM/PM designator from
        // "tt".
        currentDate.text = DateTime.Now.ToString("dd-MM-yyyy");
        currentTime.text = DateTime.Now.ToString("hh:mm:ss tt");
    }
    /// <summary>
    /// AddListener appends rather than replaces, so calling Init a second time would make each
    /// button click run its handler twice.
    /// </summary>
    public void Init()
    {
        InitSingleBetContainer();
        InitDoubleBetContainer();


        infoPanel.SetActive(false);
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

        betBtn.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON);
            BetBtnPressed();
        });


        // Every play button starts non-interactable until game state enables it.
        EnablePlayButton(UIManager.ButtonType.CLEAR, false);
        EnablePlayButton(UIManager.ButtonType.REPEAT, false);
        EnablePlayButton(UIManager.ButtonType.DOUBLE, false);
        EnablePlayButton(UIManager.ButtonType.BET, false);


        highlight.SetActive(false);
        infoAnimator = infoBtn.GetComponent<Animator>();
        InitSlotInfo();
        // Section 2 identifies the left random-bet group, and RandBet uses it to decide which
        // button group to reset.
        initRandomBetUI(secLeftRandom, sec2RandBetChips, 2);

        // The first entry of selectedChip is the default chip: it gets normal scale, is marked
        // selected, and its chip value becomes GameController.curChip.
        selectedChip[0].transform.localScale = new Vector3(1f, 1f, 1f);
        selectedChip[0].GetComponent<HoverButton>().selected = true;
        GameController.Instance.curChip = selectedChip[0].GetComponent<HoverButton>().chips;
        // Transform.Find only matches a direct child with this exact name; if no such child exists
        // it returns null and the .gameObject access throws.
        spinWheelCtrl2 = wheel.transform.Find("midWheel").gameObject;
        spinScriptCS2 = (SpinWheelnew)spinWheelCtrl2.GetComponent(typeof(SpinWheelnew));

        spinWheelCtrl3 = wheel.transform.Find("innerWheel").gameObject;
        spinScriptCS3 = (SpinWheelnew)spinWheelCtrl3.GetComponent(typeof(SpinWheelnew));

        //Win dialog
        winDialog = Instantiate(winDialogPrefab);
        winDialog.GetComponent<WinDialog>().EnableDialog(false);
        winDialog.transform.SetParent(betSlotInfoLayer.transform);
        winDialog.transform.localScale = new Vector3(1f, 1f, 1f);
    }
    /// <summary>
    /// Each overlay is instantiated, hidden and parented to betSlotInfoLayer. Its local scale is
    /// then reset to 1, because SetParent keeps the world transform by default and a scaled canvas
    /// would otherwise leave it the wrong size.
    /// </summary>
    public void InitSlotInfo()
    {
        betSlotInfoUI = Instantiate(betSlotInfoPrefab);
        betSlotInfoUI.SetActive(false);
        betSlotInfoUI.transform.SetParent(betSlotInfoLayer.transform);
        betSlotInfoUI.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);

        winSingleBetSlotInfoUI = Instantiate(betSlotInfoPrefab);
        winSingleBetSlotInfoUI.SetActive(false);
        winSingleBetSlotInfoUI.transform.SetParent(betSlotInfoLayer.transform);
        winSingleBetSlotInfoUI.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);

        winDoubleBetSlotInfoUI = Instantiate(betSlotInfoPrefab);
        winDoubleBetSlotInfoUI.SetActive(false);
        winDoubleBetSlotInfoUI.transform.SetParent(betSlotInfoLayer.transform);
        winDoubleBetSlotInfoUI.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);


        totalPlayInfoUI = Instantiate(totalPlayInfoPrefab);
        totalPlayInfoUI.SetActive(false);
        totalPlayInfoUI.transform.SetParent(betSlotInfoLayer.transform);
        totalPlayInfoUI.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);

        betSlotInfoRUI = Instantiate(betSlotInfoRPrefab);
        betSlotInfoRUI.SetActive(false);
        betSlotInfoRUI.transform.SetParent(betSlotInfoLayer.transform);
        betSlotInfoRUI.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);

        totalPlayInfoRUI = Instantiate(totalPlayInfoRPrefab);
        totalPlayInfoRUI.SetActive(false);
        totalPlayInfoRUI.transform.SetParent(betSlotInfoLayer.transform);
        totalPlayInfoRUI.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
    }

    public void UpdateNextSpinTxt(string data)
    {
        nextSpin.text = data;
    }

    /// <summary>
    /// index, randomChip and randButton are fresh locals on each pass, so every lambda keeps its
    /// own chip value and button instead of sharing the loop variable.
    /// </summary>
    private void initRandomBetUI(Button[] randButtons, int[] secRandBetChips, int section)
    {
        for (int i = 0; i < randButtons.Length; i++)
        {
            int index = i;
            int randomChip = secRandBetChips[index];
            Button randButton = randButtons[index];
            randButtons[index].onClick.AddListener(() =>
            {
                RandBet(section, randomChip, randButton);
            });
        }
    }

    /// <summary>
    /// GenRandomBet returns FULL, PARTIAL or NONE and reports exceptions through OnError. FULL and
    /// PARTIAL reset the group's button sprites and then highlight the pressed one. PARTIAL and
    /// NONE also show NOT_ENOUGH_POINTS. For example, a PARTIAL result on the 25 button resets
    /// every left button to randSpritesDisabled, gives the 25 button randSpritesEnabled, and then
    /// shows the warning.
    /// </summary>
    public void RandBet(int section, int randomChip, Button button)
    {
        AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON);
        GameController gc = GameController.Instance;

        GameController.RandomBet result = gc.GenRandomBet(section, randomChip, OnError);
        bool showResult = false;
        bool showWarning = false;
        switch (result)
        {
            case GameController.RandomBet.FULL:
                showResult = true;
                break;
            case GameController.RandomBet.PARTIAL:
                showResult = true;
                showWarning = true;
                break;
            case GameController.RandomBet.NONE:
                showResult = false;
                break;
        }
        if (showResult)
        {
            if (section == 2)
            {
                OnClearLeftRandom();
            }
            else
            {
                OnClearRightRandom();
            }
            // Every value in sec2RandBetChips has a case here. A chip value with no case would
            // leave the pressed button on the disabled sprite it was just given.
            switch (randomChip)
            {
                case 5:
                    button.GetComponent<Image>().sprite = randSpritesEnabled;
                    break;
                case 10:
                    button.GetComponent<Image>().sprite = randSpritesEnabled;
                    break;
                case 15:
                    button.GetComponent<Image>().sprite = randSpritesEnabled;
                    break;
                case 20:
                    button.GetComponent<Image>().sprite = randSpritesEnabled;
                    break;
                case 25:
                    button.GetComponent<Image>().sprite = randSpritesEnabled;
                    break;
                case 50:
                    button.GetComponent<Image>().sprite = randSpritesEnabled;
                    break;
                case 75:
                    button.GetComponent<Image>().sprite = randSpritesEnabled;
                    break;
                case 100:
                    button.GetComponent<Image>().sprite = randSpritesEnabled;
                    break;
            }
        }
        if (!showResult || showWarning)
        {
            Debug.Log("show warning");
            // The warning is shown only while UIManager's game object exists.
            GameObject gameUI = UIManager.Instance.game;
            if (gameUI != null)
            {
                UpdateStatusMsg(Constants.NOT_ENOUGH_POINTS);
                UIManager.Instance.Blink();
            }
        }
    }

    /// <summary>
    /// A MaxLimitReachedException produces the max-limit message; any other exception type is
    /// reported as insufficient points. Both paths set the status text, open alertDialog and blink.
    /// </summary>
    public void OnError(Exception e)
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

    /// <summary>
    /// Returns every left random-bet button to the disabled sprite, so at most one of them looks
    /// active after a successful random bet.
    /// </summary>
    public void OnClearLeftRandom()
    {
        int i = 0;
        foreach (Button button in secLeftRandom)
        {
            button.GetComponent<Image>().sprite = randSpritesDisabled;
            i++;
        }
    }

    public void OnClearRightRandom()
    {

    }

    /// <summary>
    /// Destroy takes effect at the end of the frame, so the old children still exist while the new
    /// ones are added. The new slots 0 to 9 take odd digits as red (UISetup.redBtn set) and even
    /// digits as green. Each slot is named after its digit so that HighlightWonNumber can find it
    /// by name.
    /// </summary>
    public void InitSingleBetContainer()
    {
        foreach (Transform child in singleBetContainer.transform)
        {
            Destroy(child.gameObject);
        }
        string prevColor = string.Empty;
        for (int i = 0; i < 10; i++)
        {
            if (i % 2 == 0)
            {
                prevColor = string.Equals(prevColor, string.Empty) ? "red" : string.Empty;
            }

            GameObject singleStakeUI = Instantiate(singleBetSlotPrefab);
            singleStakeUI.transform.SetParent(singleBetContainer.transform);
            singleStakeUI.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);

            if (i % 2 != 0)
            {
                singleStakeUI.GetComponent<UISetup>().redBtn = true;
                singleStakeUI.GetComponent<Image>().sprite = redImg;
            }
            else
            {
                singleStakeUI.GetComponent<Image>().sprite = greenImg;
            }
            singleStakeUI.transform.GetChild(0).GetComponent<Text>().text = i.ToString();
            singleStakeUI.transform.GetChild(0).GetComponent<Text>().fontSize = 40;
            singleStakeUI.transform.GetChild(0).GetComponent<Outline>().enabled = false;
            singleStakeUI.name = i.ToString();
        }
    }

    /// <summary>
    /// Builds slots 0 to 99 in a checkerboard. prevColor flips every ten slots, which means rows
    /// 0-9, 20-29 and so on make odd numbers red, while rows 10-19, 30-39 and so on make even
    /// numbers red. In effect a slot is red when its tens digit plus its units digit is odd: 12 is
    /// red, 11 is green, 3 is red.
    /// </summary>
    public void InitDoubleBetContainer()
    {
        foreach (Transform child in doubleBetContainer.transform)
        {
            Destroy(child.gameObject);
        }
        string prevColor = string.Empty;
        for (int i = 0; i < 100; i++)
        {
            if (i % 10 == 0)
            {
                prevColor = string.Equals(prevColor, string.Empty) ? "red" : string.Empty;
            }

            GameObject doubleBetUI = Instantiate(doubleBetSlotPrefab);
            doubleBetUI.transform.SetParent(doubleBetContainer.transform);
            doubleBetUI.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);

            if (string.Equals(prevColor, string.Empty))
            {
                if (i % 2 == 0)
                {
                    doubleBetUI.GetComponent<UISetup>().redBtn = true;
                    doubleBetUI.GetComponent<Image>().sprite = redImg;
                }
                else
                {
                    doubleBetUI.GetComponent<Image>().sprite = greenImg;
                }
            }
            else
            {

                if (i % 2 == 0)
                {
                    doubleBetUI.GetComponent<Image>().sprite = greenImg;
                }
                else
                {
                    doubleBetUI.GetComponent<UISetup>().redBtn = true;
                    doubleBetUI.GetComponent<Image>().sprite = redImg;
                }
            }
            // The label shows "7", but the name uses "D2" so it becomes "07", matching the
            // two-character key that HighlightWonNumber cuts from the result.
            doubleBetUI.transform.GetChild(0).GetComponent<Text>().text = i.ToString();
            doubleBetUI.transform.GetChild(0).GetComponent<Outline>().enabled = false;
            doubleBetUI.name = i.ToString("D2");

        }
    }

    /// <summary>
    /// GameObject.Find searches every active object in the scene by name and returns null when
    /// nothing matches, so a name shared with any other object can return that object instead of a
    /// slot.
    /// </summary>
    public GameObject GetSeatBySeatNo(string seatNo)
    {
        return GameObject.Find(seatNo);
    }

    /// <summary>
    /// number needs at least three characters. For "123", doubleKey is "23" and innerKey is "3". A
    /// shorter string makes Substring throw, and a key with no matching slot name makes the
    /// .gameObject access throw.
    /// </summary>
    public void HighlightWonNumber(string number, int total)
    {
        singleBetWinChips = 0;
        doubleBetWinChips = 0;
        totalBetWinChips = 0;
        string key = number;

        string doubleKey = number.Substring(1, 2);
        string innerKey = number.Substring(2, 1);
        GameObject doubleLabel = doubleBetContainer.transform.Find(doubleKey).gameObject;
        GameObject innerLabel = singleBetContainer.transform.Find(innerKey).gameObject;
        GameController gc = GameController.Instance;
        bool innerBetWon = false, doubleBetWon = false;
        string trippleBetKey = null;
        // The payout multiplier is 1 unless power spin mode is on, in which case it is
        // GameController.powerSpinValue.
        int powerSpinValue = 1;
        if (gc.powerSpinMode == true)
        {
            powerSpinValue = gc.powerSpinValue;
        }
        // seatBetDict is rebuilt from every MultiBet in the history, summing stakes per seat. For
        // example, bets of 10 and then 15 on "23" give seatBetDict["23"] = 25.
        gc.seatBetDict.Clear();

        foreach (MultiBet bet in gc.multiBetHistory)
        {
            foreach (KeyValuePair<string, int> pair in bet.multibetDict)
            {
                if (gc.seatBetDict.ContainsKey(pair.Key))
                {
                    int updatedValue = gc.seatBetDict[pair.Key] + pair.Value;
                    gc.seatBetDict.Remove(pair.Key);
                    gc.seatBetDict.Add(pair.Key, updatedValue);
                }
                else
                {
                    gc.seatBetDict.Add(pair.Key, pair.Value);
                }

                // A bet on a seat counts as won when its key equals the winning two-digit or
                // single-digit key.
                if (pair.Key.Equals(doubleKey))
                {
                    doubleBetWon = true;
                }
                if (pair.Key.Equals(innerKey))
                {
                    innerBetWon = true;
                }
                if (pair.Key.Equals(key))
                {
                    trippleBetKey = pair.Key;
                }
            }
        }
        // The overlays are placed at the winning slot's world position plus this offset.
        Vector3 offset = new Vector3(.5f, 0.7f, 0f);
        if (innerBetWon)
        {
            // The stake is looked up with the slot's UISetup.seat rather than innerKey, so that
            // seat value must be a key of seatBetDict or the indexer throws KeyNotFoundException.
            string innerValue = innerLabel.GetComponent<UISetup>().seat;
            int chipvaluePlacedOnInnerSeat = gc.seatBetDict[innerValue];
            innerLabel.GetComponent<Image>().sprite = myNumberWonImg;

            // The payout rate is keyed by the seat string's length: 1 for single slots, 2 for
            // double slots. The win is stake × rate × multiplier. If betPriceMap[1] were 9, a
            // stake of 10 under a power spin of 2 would show 180.
            if (gc.betPriceMap.ContainsKey(innerValue.Length))
            {
                int price = gc.betPriceMap[innerValue.Length];
                winSingleBetSlotInfoUI.SetActive(true);
                winSingleBetSlotInfoUI.transform.position = innerLabel.transform.position + offset;
                winSingleBetSlotInfoUI.transform.Find("NumberTxt").GetComponent<Text>().text = innerValue;
                winSingleBetSlotInfoUI.transform.Find("PlayForTxt").GetComponent<Text>().text = chipvaluePlacedOnInnerSeat.ToString();
                winSingleBetSlotInfoUI.transform.Find("WinTxt").GetComponent<Text>().text = (chipvaluePlacedOnInnerSeat * price * powerSpinValue).ToString();
                totalBetWinChips = totalBetWinChips + chipvaluePlacedOnInnerSeat * price * powerSpinValue;
                singleBetWinChips = chipvaluePlacedOnInnerSeat * price * powerSpinValue;
            }

            UIManager.Instance.PlayWinPS(innerLabel.transform, 1);
        }
        else
        {
            // A winning digit with no chips on it still gets marked, using wonImg.
            innerLabel.GetComponent<Image>().sprite = wonImg;
        }
        if (doubleBetWon)
        {
            string doubleValue = doubleLabel.GetComponent<UISetup>().seat;
            int chipvaluePlacedOnDoubleSeat = gc.seatBetDict[doubleValue];
            doubleLabel.GetComponent<Image>().sprite = myNumberWonImg;

            if (gc.betPriceMap.ContainsKey(doubleValue.Length))
            {
                int price = gc.betPriceMap[doubleValue.Length];
                winDoubleBetSlotInfoUI.SetActive(true);
                winDoubleBetSlotInfoUI.transform.position = doubleLabel.transform.position + offset;
                winDoubleBetSlotInfoUI.transform.Find("NumberTxt").GetComponent<Text>().text = doubleValue;
                winDoubleBetSlotInfoUI.transform.Find("PlayForTxt").GetComponent<Text>().text = chipvaluePlacedOnDoubleSeat.ToString();
                winDoubleBetSlotInfoUI.transform.Find("WinTxt").GetComponent<Text>().text = (chipvaluePlacedOnDoubleSeat * price * powerSpinValue).ToString();
                totalBetWinChips = totalBetWinChips + chipvaluePlacedOnDoubleSeat * price * powerSpinValue;
                doubleBetWinChips = chipvaluePlacedOnDoubleSeat * price * powerSpinValue;

            }
            UIManager.Instance.PlayWinPS(doubleLabel.transform, 2);
        }
        else
        {
            doubleLabel.GetComponent<Image>().sprite = wonImg;
        }

        // The total passed in by the caller replaces the sum built above. Only this value decides
        // whether the win is announced and what the dialog shows as the total.
        totalBetWinChips = total;
        if (totalBetWinChips > 0)
        {
            Debug.Log("wins");
            UpdateStatusMsg(Constants.YOU_WIN);
            AudioManager.Instance.PlayEffects(AudioManager.Effects.WIN);
            UIManager.Instance.Blink();

            StartCoroutine(ShowWinDialog());
        }

        // Unblocks the play area and the header, and re-enables the info and close-game buttons
        // for the next round.
        buttonBlocker2.gameObject.SetActive(false);//clear button blocker
        UIManager.Instance.header.GetComponent<Header>().headerButtonBlocker.SetActive(false);
        EnablePlayButton(UIManager.ButtonType.INFO, true);
        UIManager.Instance.header.GetComponent<Header>().EnableCloseGameBtn(true);
        // Both collections are emptied so the next round starts with no stakes. ShowWinDialog
        // reads only the stored integer totals, so clearing here does not affect it.
        gc.multiBetHistory.Clear();
        gc.seatBetDict.Clear();
    }

    /// <summary>
    /// After half a second, finds the child named number under panelTab's "InnerFrame" and gives it
    /// wonImg. Find throws if either name is missing.
    /// </summary>
    private System.Collections.IEnumerator HighlightWonTriple(GameObject panelTab, string number, bool tripleBetWon)
    {
        yield return new WaitForSeconds(.5f);
        GameObject seatObj = panelTab.transform.Find("InnerFrame").Find(number).gameObject;
        seatObj.GetComponent<Image>().sprite = wonImg;
    }

    /// <summary>
    /// Waits three seconds, fills the dialog with the stored totals (the fourth field is left
    /// empty), shows it, and schedules CloseWinDialog seven seconds later.
    /// </summary>
    private System.Collections.IEnumerator ShowWinDialog()
    {
        yield return new WaitForSeconds(3f);
        WinDialog winDlg = winDialog.GetComponent<WinDialog>();
        winDlg.SetWinData(totalBetWinChips.ToString(), singleBetWinChips.ToString(), doubleBetWinChips.ToString(), string.Empty);
        winDlg.EnableDialog(true);
        Invoke("CloseWinDialog", 7);
    }

    public void CloseWinDialog()
    {
        winDialog.GetComponent<WinDialog>().EnableDialog(false);
    }

    /// <summary>
    /// Enabling swaps in the BtnEnabled sprite. Disabling only clears interactable and leaves the
    /// current sprite. Button types with no case are ignored.
    /// </summary>
    public void EnablePlayButton(UIManager.ButtonType bttonType, bool enable)
    {
        switch (bttonType)
        {
            case UIManager.ButtonType.CLEAR:
                if (enable)
                {
                    clearBtn.GetComponent<Image>().sprite = BtnEnabled;
                }
                clearBtn.interactable = enable;
                break;
            case UIManager.ButtonType.DOUBLE:
                if (enable)
                {
                    doubleUpBtn.GetComponent<Image>().sprite = BtnEnabled;
                }
                doubleUpBtn.interactable = enable;
                break;
            case UIManager.ButtonType.INFO:
                if (enable)
                {
                    infoBtn.GetComponent<Image>().sprite = BtnEnabled;
                }
                infoBtn.interactable = enable;
                break;
            case UIManager.ButtonType.REPEAT:
                if (enable)
                {
                    rebetBtn.GetComponent<Image>().sprite = BtnEnabled;
                }
                rebetBtn.interactable = enable;
                break;
            case UIManager.ButtonType.BET:
                if (enable)
                {
                    betBtn.GetComponent<Image>().sprite = BtnEnabled;
                }
                betBtn.interactable = enable;
                break;
        }
    }
    /// <summary>
    /// A CrossFade with zero duration switches the animator state at once. infoAnimator is assigned
    /// in Init, so this must not be called before Init.
    /// </summary>
    public void EnableInfoAnimation(bool enable)
    {
        if (enable)
        {
            infoAnimator.CrossFade("InfoBtnAnimation", 0);
        }
        else
        {

            infoAnimator.CrossFade("InfoIdleAnimation", 0);
        }
    }
    public void EnableWinLabel(bool enable)
    {
        winTxt.gameObject.SetActive(enable);
    }

    /// <summary>
    /// index must be valid for both gamePlayHis and spinTime. A null or blank time leaves the
    /// previous time text in place.
    /// </summary>
    public void UpdateGamePlayHistory(int index, string data, string time = "")
    {
        gamePlayHis[index].text = data;
        if (time != null && !time.Trim().Equals(""))
        {
            spinTime[index].text = time;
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
    /// <summary>
    /// GameController is found on the object named "Main Camera" rather than through
    /// GameController.Instance, so renaming that object breaks these buttons. Clear sends false
    /// here, while BetBtnPressed sends true.
    /// </summary>
    public void ClearBtnPressed()
    {
        GameController controller = GameObject.Find("Main Camera").GetComponent<GameController>();
        controller.SendClearRequest(false);
    }
    public void RepeatBtnPressed()
    {
        GameController controller = GameObject.Find("Main Camera").GetComponent<GameController>();
        controller.SendRebetRequest(OnError);
    }
    public void InfoBtnPressed()
    {
        infoPanel.GetComponent<InfoPanel>().OnInfoPressed();
    }
    public void DoubleBtnPressed()
    {
        GameController controller = GameObject.Find("Main Camera").GetComponent<GameController>();
        controller.SendDoubleRequest(OnError);
    }
    /// <summary>
    /// Sends every placed bet and then a clear request flagged true; the sum built from seatBetDict
    /// is not passed to either call.
    /// </summary>
    void BetBtnPressed()
    {
        GameController controller = GameObject.Find("Main Camera").GetComponent<GameController>();
        int totalBetChips = 0;
        foreach (int val in controller.seatBetDict.Values)
        {
            totalBetChips = totalBetChips + val;
        }
        controller.SendAllBetRequest(false);
        controller.SendClearRequest(true);
    }

    /// <summary>
    /// Cancelling the pending HideMsg before scheduling a new one gives each message a full five
    /// seconds. Without it, an earlier timer could wipe a newer message early.
    /// </summary>
    public void UpdateStatusMsg(string msg)
    {
        txtMsg.text = msg;
        CancelInvoke("HideMsg");
        Invoke("HideMsg", 5);
    }

    /// <summary>
    /// Unity clamps Image.fillAmount to the range 0 to 1, so time works as a fraction of the bar.
    /// </summary>
    public void UpdateTimerBar(float time)
    {
        timerBg.fillAmount = time;
    }

    void HideMsg()
    {
        txtMsg.text = string.Empty;
    }

    /// <summary>
    /// These overlays were instantiated as separate objects parented to betSlotInfoLayer, so they
    /// are destroyed explicitly together with this component.
    /// </summary>
    void OnDestroy()
    {
        Destroy(winDialog);
        Destroy(betSlotInfoUI);
        Destroy(winSingleBetSlotInfoUI);
        Destroy(winDoubleBetSlotInfoUI);
        Destroy(totalPlayInfoUI);
        Destroy(betSlotInfoRUI);
        Destroy(totalPlayInfoRUI);
    }
}
