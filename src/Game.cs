/*
 * Drives the betting board of a number game built with Unity UI. Init builds the bet slots for
 * one-, two- and three-digit numbers, hooks the buttons to GameController requests and creates the
 * overlay objects; after a spin, HighlightWonNumber marks the drawn number and shows the win
 * figures. Init must run before HighlightWonNumber, RandBet or OnDestroy, since they use the
 * wheels, overlays and win dialog it creates. It shares GameController.Instance's seatBetDict,
 * multiBetHistory and betPriceMap with the controller. HighlightWonNumber rebuilds seatBetDict
 * from multiBetHistory and clears both at the end of each round.
 */
using Galnevio;
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


/// <summary>
/// Unity component for the board. Most references are assigned in the inspector, and the runtime
/// objects are built in Init, not in Awake or Start.
/// </summary>
public class Game : MonoBehaviour
{
    /// <summary>
    /// redImg and greenImg are the base colours of the slots. wonImg marks the drawn number when
    /// the player has no bet on it. myNumberWonImg marks it when the player does have a bet on it.
    /// </summary>
    [Header("Sprites for SEC1")]
    public Sprite redImg;
    public Sprite greenImg;
    public Sprite redSelectedImg;
    public Sprite greenSelectedImg;
    public Sprite wonImg;
    public Sprite myNumberWonImg;

    [Header("BET SLOT PREFAB")]
    public GameObject singleBetSlotPrefab;
    public GameObject doubleBetSlotPrefab;
    public GameObject tripleBetSlotPrefab;
    public GameObject betSlotInfoPrefab;
    public GameObject totalPlayInfoPrefab;
    public GameObject betSlotInfoRPrefab;
    public GameObject totalPlayInfoRPrefab;
    public GameObject rowSelectRightPrefab;
    public GameObject rowSelectLeftPrefab;
    public GameObject colSelectUpPrefab;

    public GameObject rightPanel;
    public GameObject betSlotInfoLayer;
    [Header("BET CONTAINER")]
    public GameObject singleBetContainer;
    public GameObject doubleBetContainer;
    public GameObject tripleBetContainer;
    /// <summary>
    /// Chip values for the random-bet buttons, matched by index: button i gets value i. A button
    /// array longer than seven entries would index past the end in initRandomBetUI.
    /// </summary>
    int[] sec2RandBetChips = { 5, 10, 15, 20, 25, 50, 75 };
    int[] sec3RandBetChips = { 5, 10, 15, 20, 25, 50, 100 };
    [Header("BUTTONS")]
    public Sprite[] randSpritesDisabled;
    public Sprite[] randSpritesEnabled;
    public Sprite btnEnabled;


    /// <summary>
    /// Their click handlers are added in Init. Init also starts BET, CLEAR, REPEAT and DOUBLE as
    /// non-interactable.
    /// </summary>
    public Button betBtn, clearBtn, rebetBtn, infoBtn, doubleUpBtn;

    [Header("RANDOM BET BUTTONS SEC2")]
    public Button[] secLeftRandom;

    [Header("RANDOM BET BUTTONS SEC3")]
    public Button[] secRightRandom;

    [Header("DIALOG")]
    public GameObject insuffBalanceBox;
    public GameObject insuffBalanceBoxR;

    [Header("WHEEL")]
    public GameObject wheel;

    [Header("TXT LABELS")]
    public Text winTxt;
    public GameObject highlight;
    Animator infoAnimator;
    public Text txtInPlay;
    public Text txtTimer;
    public Text txtMsg;
    public Text txtRoomID;

    [Header("BUTTON BLOCKER")]
    public Image ButtonBlocker;
    public Image buttonBlocker2;
    public Text nextSpin;
    public Text Result;
    public Text[] gamePlayHis;
    public Text[] spinTime;
    /// <summary>
    /// Chip selector objects. Init marks entry 0 as selected and copies its HoverButton chip value
    /// into GameController.curChip.
    /// </summary>
    public GameObject[] selectedChip;

    [Header("Prefab")]
    public GameObject lastGameHistoryPrefab;

    [HideInInspector]
    public GameObject lastGameHistory;

    /// <summary>
    /// Init fills the three wheel references by looking up the children outerWheel, midWheel and
    /// innerWheel under the wheel object.
    /// </summary>
    [HideInInspector]
    public GameObject spinWheelCtrl;
    [HideInInspector]
    public SpinWheelnew spinScriptCS;

    [HideInInspector]
    public GameObject spinWheelCtrl2;
    [HideInInspector]
    public SpinWheelnew spinScriptCS2;


    [HideInInspector]
    public GameObject spinWheelCtrl3;
    [HideInInspector]
    public SpinWheelnew spinScriptCS3;

    public Animator blinkAnimator, frameSparkle, highSparkle;
    public GameObject infoPanel;

    public GameObject winDialogPrefab;

    #region info panel
    [Header("Info Panel")]
    public Image leftTxt;
    public Text currentDate;
    public Text currentTime;
    public Text gameVersion;
    public Text infoTextMsg;

    #endregion
    #region PROPERTIES    

    /// <summary>
    /// Overlays created once in InitSlotInfo and destroyed in OnDestroy. Private setters keep other
    /// code from swapping them out.
    /// </summary>
    public GameObject betSlotInfoUI { get; private set; }
    public GameObject totalPlayInfoUI { get; private set; }
    public GameObject betSlotInfoRUI { get; private set; }
    public GameObject totalPlayInfoRUI { get; private set; }

    public GameObject winSingleBetSlotInfoUI { get; private set; }
    public GameObject winDoubleBetSlotInfoUI { get; private set; }
    public GameObject winTripleBetSlotInfoRUI { get; private set; }

    public GameObject winDialog { get; set; }

    /// <summary>
    /// HighlightWonNumber sets these. They end up holding the total, s, d and t values passed to
    /// it, not the amounts it works out itself.
    /// </summary>
    public int singleBetWinChips { get; set; }
    public int doubleBetWinChips { get; set; }
    public int tripleBetWinChips { get; set; }
    public int totalBetWinChips { get; set; }

    #endregion

    #region METHODS
    void UpdateGameVersion()
    {

        // Start hides this label right away, so the text only shows if other code turns it back
        // on.
        gameVersion.text = "V " + Application.version;


    }

    // Use this for initialization
    void Start()
    {

        gameVersion.gameObject.SetActive(false);
        UpdateGameVersion();
        EnableWinLabel(false);
    }

    void Update()
    {
        // Runs every frame. "hh" is a 12-hour clock and "tt" adds the AM/PM designator.
        currentDate.text = DateTime.Now.ToString("dd-MM-yyyy");
        currentTime.text = DateTime.Now.ToString("hh:mm:ss tt");
    }

    /// <summary>
    /// Builds the slot grids first, then wires the buttons, the overlays, the random-bet buttons,
    /// the default chip and the wheel references. The gameType argument is not read in this method.
    /// Each call adds another listener to every button.
    /// </summary>
    public void Init(UIManager.GameType gameType)
    {
        

        InitSingleBetContainer();
        InitDoubleBetContainer();
        InitTripleBetContainer();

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

        // All play buttons start non-interactable. INFO is not in this list, and
        // HighlightWonNumber is the place where it gets enabled again.
        EnablePlayButton(UIManager.ButtonType.BET, false);
        EnablePlayButton(UIManager.ButtonType.CLEAR, false);
        EnablePlayButton(UIManager.ButtonType.REPEAT, false);
        EnablePlayButton(UIManager.ButtonType.DOUBLE, false);

        highlight.SetActive(false);
        infoAnimator = infoBtn.GetComponent<Animator>();

        InitSlotInfo();

        initRandomBetUI(secLeftRandom, sec2RandBetChips, 2);
        initRandomBetUI(secRightRandom, sec3RandBetChips, 3);

        // Scaling chip 0 to 1.2 and flagging it selected makes it the default. curChip must match,
        // or bets would use a different chip from the one shown.
        selectedChip[0].transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
        selectedChip[0].GetComponent<HoverButton>().selected = true;
        Galnevio.GameController.Instance.curChip = selectedChip[0].GetComponent<HoverButton>().chips;

        frameSparkle.Play("IdleFrameSparkle");
        highSparkle.Play("HighSparkleIdle");

        // Transform.Find returns null when the child name is missing. The .gameObject access would
        // then throw, so these child names must exist under the wheel.
        spinWheelCtrl = wheel.transform.Find("outerWheel").gameObject;
        spinScriptCS = (SpinWheelnew)spinWheelCtrl.GetComponent(typeof(SpinWheelnew));

        spinWheelCtrl2 = wheel.transform.Find("midWheel").gameObject;
        spinScriptCS2 = (SpinWheelnew)spinWheelCtrl2.GetComponent(typeof(SpinWheelnew));

        spinWheelCtrl3 = wheel.transform.Find("innerWheel").gameObject;
        spinScriptCS3 = (SpinWheelnew)spinWheelCtrl3.GetComponent(typeof(SpinWheelnew));

        // The win dialog sits under betSlotInfoLayer next to the overlays and starts hidden.
        // ShowWinDialog turns it on later.
        winDialog = Instantiate(winDialogPrefab);
        winDialog.GetComponent<WinDialog>().EnableDialog(false);
        winDialog.transform.SetParent(betSlotInfoLayer.transform);
        winDialog.transform.localScale = new Vector3(1f, 1f, 1f);

        lastGameHistory = Instantiate(lastGameHistoryPrefab);
        lastGameHistory.transform.SetParent(this.transform);
        lastGameHistory.transform.localPosition = new Vector3(0f, 0f, 0f);
        lastGameHistory.transform.localScale = new Vector3(1f, 1f, 1f);
        lastGameHistory.SetActive(false);

        // Shows the double-up button and hides the rebet button at start.
        SwitchDoubleBtn(true);
    }


    /// <summary>
    /// Creates seven hidden overlays under betSlotInfoLayer. The single and double win overlays use
    /// the left prefab. The triple win overlay uses the right prefab, and HighlightWonTriple places
    /// it to the left of its seat. Scale is reset to 1 after parenting.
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

        winTripleBetSlotInfoRUI = Instantiate(betSlotInfoRPrefab);
        winTripleBetSlotInfoRUI.SetActive(false);
        winTripleBetSlotInfoRUI.transform.SetParent(betSlotInfoLayer.transform);
        winTripleBetSlotInfoRUI.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);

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
    /// Adds one click handler per button. The chip value and button are copied into locals first. A
    /// lambda that captured the shared for-loop variable i would read its final value, which equals
    /// Length, and index out of range.
    /// </summary>
    private void initRandomBetUI(Button[] randButtons, int[] secRandBetChips, int section)
    {
        for (int i = 0; i < randButtons.Length; i++)
        {
            int randomChip = secRandBetChips[i];
            Button randButton = randButtons[i];

            randButtons[i].onClick.AddListener(() =>
            {
                RandBet(section, randomChip, randButton);
                
            });
        }
    }

    /// <summary>
    /// Asks GameController for a random bet of randomChip in the given section, with OnError as the
    /// failure callback. FULL and PARTIAL both reset that side's random buttons and light this one.
    /// PARTIAL and NONE both show the not-enough-points warning.
    /// </summary>
    public void RandBet(int section, int randomChip, Button button)
    {
        AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON);

        GameController m_GameController = Galnevio.GameController.Instance;

        var result = m_GameController.GenRandomBet(section, randomChip, OnError);

        bool showRandButtons = false;
        bool showWarningMsg = false;
        switch (result)
        {
            case GameController.RandomBet.FULL:
                showRandButtons = true;
                break;
            case GameController.RandomBet.PARTIAL:
                showRandButtons = true;
                showWarningMsg = true;
                break;
            case GameController.RandomBet.NONE:
                showRandButtons = false;
                break;
        }



        if (showRandButtons)
        {
            

            // Section 2 is the left button set and any other section is the right set. Only the
            // clicked side is reset.
            if (section == 2)
            {
                OnClearLeftRandom();
            }
            else
            {
                OnClearRightRandom();
            }

            // Picks the lit sprite by chip value, not by button index. For example, 100 exists
            // only on the right side at button 6 and maps to sprite 7. A value not listed leaves
            // the sprite unchanged.
            switch (randomChip)
            {
                case 5:
                    button.GetComponent<Image>().sprite = randSpritesEnabled[0];
                    break;
                case 10:
                    button.GetComponent<Image>().sprite = randSpritesEnabled[1];
                    break;
                case 15:
                    button.GetComponent<Image>().sprite = randSpritesEnabled[2];
                    break;
                case 20:
                    button.GetComponent<Image>().sprite = randSpritesEnabled[3];
                    break;
                case 25:
                    button.GetComponent<Image>().sprite = randSpritesEnabled[4];
                    break;
                case 50:
                    button.GetComponent<Image>().sprite = randSpritesEnabled[5];
                    break;
                case 75:
                    button.GetComponent<Image>().sprite = randSpritesEnabled[6];
                    break;
                case 100:
                    button.GetComponent<Image>().sprite = randSpritesEnabled[7];
                    break;

            }
        }

        if (!showRandButtons || showWarningMsg)
        {
            Debug.Log("show warning");
            // The message goes to the Game component held by UIManager, not to this instance. If
            // UIManager has no game, no warning is shown.
            var game = UIManager.Instance.game;
            if (game != null)
            {
                game.GetComponent<Game>().UpdateStatusMsg(Constants.NOT_ENOUGH_POINTS);
                UIManager.Instance.Blink();
            }
            
        }
    }


    /// <summary>
    /// MaxLimitReachedException shows the max-limit message. Every other exception type is reported
    /// as not enough points. Both paths update the status text, open the alert dialog and blink.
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
    /// Puts each left button back to the disabled sprite at its own index, so button i gets sprite
    /// i.
    /// </summary>
    public void OnClearLeftRandom()
    {
        int i = 0;
        foreach (Button button in secLeftRandom)
        {
            button.GetComponent<Image>().sprite = randSpritesDisabled[i];
            i++;
        }
    }

    /// <summary>
    /// Same reset for the right side. Button 6 carries the 100 chip, so its sprite is replaced with
    /// index 7 right after being set to 6, which matches RandBet's mapping.
    /// </summary>
    public void OnClearRightRandom()
    {
        int i = 0;
        foreach (Button button in secRightRandom)
        {
            button.GetComponent<Image>().sprite = randSpritesDisabled[i];

            if (i == 6)
            {
                button.GetComponent<Image>().sprite = randSpritesDisabled[7];
            }

            i++;
        }
    }

    /// <summary>
    /// Rebuilds the ten one-digit slots. Destroy only takes effect at the end of the frame, so the
    /// old children still exist during this call. Even numbers are red and flagged redBtn, odd
    /// numbers are green.
    /// </summary>
    public void InitSingleBetContainer()
    {
        foreach (Transform t in singleBetContainer.transform)
        {
            Destroy(t.gameObject);
        }

        for (int i = 0; i < 10; i++)
        {
            GameObject go = Instantiate(singleBetSlotPrefab);
            go.transform.SetParent(singleBetContainer.transform);
            go.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);

            if (i % 2 == 0)
            {
                go.GetComponent<UISetup>().redBtn = true;
                go.GetComponent<Image>().sprite = redImg;
            }
            else
            {
                go.GetComponent<Image>().sprite = greenImg;
            }

            go.transform.GetChild(0).GetComponent<Text>().text = i.ToString("");
            go.transform.GetChild(0).GetComponent<Outline>().enabled = false;
            // The object name is the digit itself, such as "7". HighlightWonNumber finds the
            // single seat by this name.
            go.name = i.ToString();
        }
    }

    /// <summary>
    /// Rebuilds the 100 two-digit slots as a checkerboard. skip flips at each multiple of 10. It
    /// becomes "red" at 0, is cleared at 10, becomes "red" again at 20, and so on. In rows 0-9,
    /// 20-29 and so on, odd numbers are red. In rows 10-19, 30-39 and so on, even numbers are red.
    /// </summary>
    public void InitDoubleBetContainer()
    {
        foreach (Transform t in doubleBetContainer.transform)
        {
            Destroy(t.gameObject);
        }

        string skip = string.Empty;

        for (int i = 0; i < 100; i++)
        {
            if (i % 10 == 0)
            {
                skip = skip == string.Empty ? "red" : string.Empty;

            }
            GameObject go = Instantiate(doubleBetSlotPrefab);
            go.transform.SetParent(doubleBetContainer.transform);
            go.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);

            if (skip == string.Empty)
            {
                if (i % 2 == 0)
                {
                    go.GetComponent<UISetup>().redBtn = true;
                    go.GetComponent<Image>().sprite = redImg;
                }
                else
                {
                    go.GetComponent<Image>().sprite = greenImg;
                }

            }
            else
            {
                if (i % 2 == 0)
                {
                    go.GetComponent<Image>().sprite = greenImg;
                }
                else
                {
                    go.GetComponent<UISetup>().redBtn = true;
                    go.GetComponent<Image>().sprite = redImg;
                }

            }

            go.transform.GetChild(0).GetComponent<Text>().text = i.ToString("");
            go.transform.GetChild(0).GetComponent<Outline>().enabled = false;
            // Names are zero-padded to two digits, so 5 becomes "05". This matches the
            // number.Substring(1, 2) lookup in HighlightWonNumber.
            go.name = i.ToString("D2");
        }
    }

    /// <summary>
    /// Fills ten existing panels, found under tripleBetContainer as "000Pan", "100Pan" through
    /// "900Pan", each with 100 slots in the same checkerboard as the double grid. The label text is
    /// built from i alone, but the name is the full three-digit number.
    /// </summary>
    public void InitTripleBetContainer()
    {
        for (int k = 0; k < 10; k++)
        {
            // k = 0 yields "000" because (0 * 100).ToString() would give "0", which does not match
            // the panel name.
            string key = k == 0 ? "000" : (k * 100).ToString();

            GameObject parent = tripleBetContainer.transform.Find(key + "Pan/InnerFrame").gameObject;

            string skip = string.Empty;
            foreach (Transform t in parent.transform)
            {
                Destroy(t.gameObject);
            }
            for (int i = 0; i < 100; i++)
            {
                if (i % 10 == 0)
                {
                    skip = skip == string.Empty ? "red" : string.Empty;
                }
                GameObject go = Instantiate(tripleBetSlotPrefab);
                go.transform.SetParent(parent.transform);
                go.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);


                if (skip == string.Empty)
                {
                    if (i % 2 == 0)
                    {
                        go.GetComponent<UISetup>().redBtn = true;
                        go.GetComponent<Image>().sprite = redImg;
                    }
                    else
                    {
                        go.GetComponent<Image>().sprite = greenImg;
                    }

                }
                else
                {
                    if (i % 2 == 0)
                    {
                        go.GetComponent<Image>().sprite = greenImg;
                    }
                    else
                    {
                        go.GetComponent<UISetup>().redBtn = true;
                        go.GetComponent<Image>().sprite = redImg;
                    }

                }

                go.transform.GetChild(0).GetComponent<Text>().text = i.ToString("");
                go.transform.GetChild(0).GetComponent<Outline>().enabled = false;
                // For example, k = 3 and i = 7 give "307". GetSeatBySeatNo and HighlightWonTriple
                // look seats up by this name inside the panel's InnerFrame.
                go.name = (k * 100 + i).ToString("D3");
            }
        }
    }

    /// <summary>
    /// Get seat by seat no example : GetSeatBySeatNo("1")
    /// </summary>
    /// <param name="seatNo"></param>
    /// <returns></returns>
    public GameObject GetSeatBySeatNo(string seatNo)
    {
        // Three-character numbers are looked up inside the triple panel chosen by their first
        // digit. The first character must be a digit, or Convert.ToInt32 throws. Shorter numbers
        // fall back to GameObject.Find, which only finds active objects anywhere in the scene by
        // name.
        if (seatNo.Length == 3)
        {
            int key = Convert.ToInt32(seatNo.Substring(0, 1));

            var tripleNumberPanelSwitch = tripleBetContainer.GetComponent<tripleNumberPanelSwitch>();

            var obj = tripleNumberPanelSwitch.GetTabById(key);
            var go = obj.transform.Find("InnerFrame/" + seatNo).gameObject;

            return go;
        }

        return GameObject.Find(seatNo);

    }
    /// <summary>
    /// Marks the drawn three-digit number on all three grids and works out per-seat win amounts for
    /// the overlays. For example, "472" targets triple seat "472", double seat "72" on panel 4's
    /// grid, and single seat "2". number must have at least three characters, or the Substring
    /// calls throw.
    /// </summary>
    public void HighlightWonNumber(string number, int total, int s, int d, int t)
    {

        #region power spin
        // In power spin mode every win amount shown on the overlays is multiplied by
        // powerSpinValue. Otherwise the factor is 1.
        int powerMulti = 1;
        if (GameController.Instance.powerSpinMode)
        {
            powerMulti = GameController.Instance.powerSpinValue;
        }




        #endregion

        #region init win chip amount 
        singleBetWinChips = 0;
        doubleBetWinChips = 0;
        tripleBetWinChips = 0;
        totalBetWinChips = 0;

        #endregion

        #region set won number highlight
        string tripleSeat = number;
        string doudleSeat = number.Substring(1, 2);
        string singleSeat = number.Substring(2, 1);

        var doubleNumberSeat = doubleBetContainer.transform.Find(doudleSeat).gameObject;
        var singleNumberSeat = singleBetContainer.transform.Find(singleSeat).gameObject;
        #endregion

        #region list all wons

        GameController gameController = Galnevio.GameController.Instance;
        bool single = false;
        bool doudle = false;
        bool triple = false;
        string wonTriple = null;
        // Rebuilds seatBetDict by summing every round of bets in multiBetHistory per seat. For
        // example, bets of 10 and then 5 on "72" give seatBetDict["72"] = 15.
        gameController.seatBetDict.Clear();
        foreach (MultiBet mb in gameController.multiBetHistory)
        {
            foreach (var item in mb.multibetDict)
            {
                if (gameController.seatBetDict.ContainsKey(item.Key))
                {
                    // Removing the key and adding it again stores the new sum under the same key.
                    int amount = gameController.seatBetDict[item.Key] + item.Value;
                    gameController.seatBetDict.Remove(item.Key);
                    gameController.seatBetDict.Add(item.Key, amount);
                }
                else
                {
                    gameController.seatBetDict.Add(item.Key, item.Value);
                }

                // The flags record whether the player bet on the exact drawn single, double or
                // triple key. A bet on "2" does not count for seat "72".
                if (item.Key.Equals(doudleSeat))
                {
                    doudle = true;
                }
                if (item.Key.Equals(singleSeat))
                {
                    single = true;
                }
                if (item.Key.Equals(number))
                {
                    wonTriple = item.Key;
                    triple = true;
                }

            }
        }

        #endregion



        #region single and doudle
        // Moves the left-side overlays up and to the right of their seat. The triple overlay uses
        // a negative x offset instead.
        Vector3 offset = new Vector3(0.5f, 0.7f, 0f);

        if (single)
        {


            // The payout price is looked up by the seat string's length, so one-, two- and
            // three-digit bets each have their own rate. For example, 15 played at a price of 9
            // with multiplier 2 shows 270. If betPriceMap has no entry for that length, no overlay
            // appears, but the seat still gets the won sprite and the particle effect.
            var seatNo = singleNumberSeat.GetComponent<UISetup>().seat;
            var playFor = gameController.seatBetDict[seatNo];


            singleNumberSeat.GetComponent<Image>().sprite = myNumberWonImg;
            if (gameController.betPriceMap.ContainsKey(seatNo.Length))
            {
                var price = gameController.betPriceMap[seatNo.Length];
                winSingleBetSlotInfoUI.SetActive(true);
                winSingleBetSlotInfoUI.transform.position = singleNumberSeat.transform.position + offset;
                winSingleBetSlotInfoUI.transform.Find("NumberTxt").GetComponent<Text>().text = seatNo;
                winSingleBetSlotInfoUI.transform.Find("PlayForTxt").GetComponent<Text>().text = playFor.ToString();
                winSingleBetSlotInfoUI.transform.Find("WinTxt").GetComponent<Text>().text = (playFor * price * powerMulti).ToString();
                totalBetWinChips += (playFor * price * powerMulti);
                singleBetWinChips = (playFor * price * powerMulti);
            }
            UIManager.Instance.PlayWinPS(singleNumberSeat.transform, 1);

        }
        else
        {
            singleNumberSeat.GetComponent<Image>().sprite = wonImg;
        }

        if (doudle)
        {
            var seatNo = doubleNumberSeat.GetComponent<UISetup>().seat;
            var playFor = gameController.seatBetDict[seatNo];


            doubleNumberSeat.GetComponent<Image>().sprite = myNumberWonImg;
            if (gameController.betPriceMap.ContainsKey(seatNo.Length))
            {
                var price = gameController.betPriceMap[seatNo.Length];
                winDoubleBetSlotInfoUI.SetActive(true);
                winDoubleBetSlotInfoUI.transform.position = doubleNumberSeat.transform.position + offset;
                winDoubleBetSlotInfoUI.transform.Find("NumberTxt").GetComponent<Text>().text = seatNo;
                winDoubleBetSlotInfoUI.transform.Find("PlayForTxt").GetComponent<Text>().text = playFor.ToString();
                winDoubleBetSlotInfoUI.transform.Find("WinTxt").GetComponent<Text>().text = (playFor * price * powerMulti).ToString();
                totalBetWinChips += (playFor * price * powerMulti);
                doubleBetWinChips = (playFor * price * powerMulti);


            }
            UIManager.Instance.PlayWinPS(doubleNumberSeat.transform, 2);
        }
        else
        {
            doubleNumberSeat.GetComponent<Image>().sprite = wonImg;
        }
        #endregion

        #region triple
        int key = Convert.ToInt32(number.Substring(0, 1));

        var tripleNumberPanelSwitch = tripleBetContainer.GetComponent<tripleNumberPanelSwitch>();
        // Switches the triple grid to the panel holding the drawn number before the coroutine
        // highlights the seat there.
        tripleNumberPanelSwitch.Switch(key);

        var obj = tripleNumberPanelSwitch.GetTabById(key);
        // playFor is read now and passed in. The coroutine resumes after the clears at the end of
        // this method, when seatBetDict is already empty. The ternary also avoids a lookup with
        // the null wonTriple when there was no triple bet.
        StartCoroutine(HighlightWonTriple(obj, number, triple, triple ? gameController.seatBetDict[wonTriple] : 0, powerMulti));


        if (triple)
        {
            var playFor = gameController.seatBetDict[wonTriple];
            if (gameController.betPriceMap.ContainsKey(wonTriple.Length))
            {
                var price = gameController.betPriceMap[wonTriple.Length];
                totalBetWinChips += (playFor * price * powerMulti);
                tripleBetWinChips = (playFor * price * powerMulti);
            }
        }
        // The values passed in replace the amounts added up above. The dialog and the four
        // properties show total, s, d and t, while the overlays keep the locally computed figures.
        totalBetWinChips = total;
        singleBetWinChips = s;
        doubleBetWinChips = d;
        tripleBetWinChips = t;

        Debug.Log("total won bet : " + totalBetWinChips);
        // The win message, sound, blink and dialog appear only when the passed total is positive.
        if (totalBetWinChips > 0)
        {
            UpdateStatusMsg(Constants.YOU_WIN);
            AudioManager.Instance.PlayEffects(AudioManager.Effects.WIN);
            UIManager.Instance.Blink();
            ShowWinDialog();
            var dialog = winDialog.GetComponent<WinDialog>();
            dialog.SetWinData(totalBetWinChips.ToString(), singleBetWinChips.ToString(), doubleBetWinChips.ToString(), tripleBetWinChips.ToString());


        }

        #endregion



        #region enable some buttons
        // Removes the button blockers and re-enables the info button and the header's close-game
        // button now that the round's result is shown.
        buttonBlocker2.gameObject.SetActive(false);
        UIManager.Instance.header.GetComponent<Header>().headerButtonBlocker.SetActive(false);
        EnablePlayButton(UIManager.ButtonType.INFO, true);
        UIManager.Instance.header.GetComponent<Header>().EnableCloseGameBtn(true);

        #endregion

        // Empties the bet history and the per-seat sums, so the next round starts with no bets.
        gameController.multiBetHistory.Clear();
        gameController.seatBetDict.Clear();
    }

    /// <summary>
    /// Waits half a second, then marks the drawn seat on the given triple panel. It uses the passed
    /// playFor and powerMulti because the shared dictionaries have been cleared by then. The
    /// overlay needs a betPriceMap entry for three-character seats.
    /// </summary>
    IEnumerator HighlightWonTriple(GameObject panelTab, string number, bool tripleBetWon, int playFor, int powerMulti)
    {
        yield return new WaitForSeconds(0.5f);
        var seatObj = panelTab.transform.Find("InnerFrame").Find(number).gameObject;

        GameController gameController = Galnevio.GameController.Instance;

        if (tripleBetWon)
        {
            var seatNo = seatObj.GetComponent<UISetup>().seat;

            seatObj.GetComponent<Image>().sprite = myNumberWonImg;
            if (gameController.betPriceMap.ContainsKey(seatNo.Length))
            {
                var price = gameController.betPriceMap[seatNo.Length];
                winTripleBetSlotInfoRUI.SetActive(true);
                winTripleBetSlotInfoRUI.transform.position = seatObj.transform.position + new Vector3(-0.5f, 0.7f, 0f);
                winTripleBetSlotInfoRUI.transform.Find("NumberTxt").GetComponent<Text>().text = seatNo;
                winTripleBetSlotInfoRUI.transform.Find("PlayForTxt").GetComponent<Text>().text = playFor.ToString();
                winTripleBetSlotInfoRUI.transform.Find("WinTxt").GetComponent<Text>().text = (playFor * price * powerMulti).ToString();

            }

            UIManager.Instance.PlayWinPS(seatObj.transform, 3);
        }
        else
        {
            seatObj.GetComponent<Image>().sprite = wonImg;
        }
    }

    #endregion

    /// <summary>
    /// Closes itself after four seconds. Invoke calls the method by its string name, so renaming
    /// CloseWinDialog would stop the dialog from closing.
    /// </summary>
    public void ShowWinDialog()
    {
        winDialog.GetComponent<WinDialog>().EnableDialog(true);
        Invoke("CloseWinDialog", 4f);
    }

    public void CloseWinDialog()
    {
        winDialog.GetComponent<WinDialog>().EnableDialog(false);
    }

    /// <summary>
    /// Enabling also swaps in the btnEnabled sprite. Disabling only turns off interactable and
    /// leaves the current sprite in place. A ButtonType not listed here changes nothing.
    /// </summary>
    public void EnablePlayButton(UIManager.ButtonType bttonType, bool enable)
    {
        switch (bttonType)
        {
            case UIManager.ButtonType.CLEAR:
                if (enable)
                    clearBtn.GetComponent<Image>().sprite = btnEnabled;
                clearBtn.interactable = enable;
                break;
            case UIManager.ButtonType.DOUBLE:
                if (enable)
                    doubleUpBtn.GetComponent<Image>().sprite = btnEnabled;
                doubleUpBtn.interactable = enable;
                break;
            case UIManager.ButtonType.INFO:
                if (enable)
                    infoBtn.GetComponent<Image>().sprite = btnEnabled;
                infoBtn.interactable = enable;
                break;
            case UIManager.ButtonType.REPEAT:
                if (enable)
                    rebetBtn.GetComponent<Image>().sprite = btnEnabled;
                rebetBtn.interactable = enable;
                break;
            case UIManager.ButtonType.BET:
                if (enable)
                    betBtn.GetComponent<Image>().sprite = btnEnabled;
                betBtn.interactable = enable;
                break;
        }


    }

    /// <summary>
    /// A transition time of 0 switches the info button's animation state at once, with no blend.
    /// </summary>
    public void EnableInfoAnimation(bool enable)
    {
        if (enable)
        {
            infoAnimator.CrossFade("InfoBtnAnimation", 0.0f);
        }
        else
        {
            infoAnimator.CrossFade("InfoIdleAnimation", 0.0f);
        }
    }

    public void EnableWinLabel(bool enable)
    {
        winTxt.gameObject.SetActive(enable);

    }

    /// <summary>
    /// index must be valid for gamePlayHis, and also for spinTime when a time is given. A null or
    /// whitespace time leaves the existing spin time text unchanged.
    /// </summary>
    public void UpdateGamePlayHistory(int index, string data, string time = "")
    {
        gamePlayHis[index].text = data;

        if (time != null && time.Trim().Length != 0)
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
    /// Gets the GameController from the object named "Main Camera" instead of
    /// GameController.Instance. This works only while that object exists, is active and holds the
    /// component.
    /// </summary>
    public void ClearBtnPressed()
    {
        GameController mGameController = GameObject.Find("Main Camera").GetComponent<GameController>();
        mGameController.SendClearRequest(false);
    }

    /// <summary>
    /// Asks the controller to repeat the previous bets. Limit and balance failures go to OnError.
    /// </summary>
    public void RepeatBtnPressed()
    {
        GameController mGameController = GameObject.Find("Main Camera").GetComponent<GameController>();
        mGameController.SendRebetRequest(OnError);

    }

    public void InfoBtnPressed()
    {
        UIManager.Instance.OnInfoPressed();
    }


    /// <summary>
    /// Asks the controller to double the current bets, with OnError handling failures.
    /// </summary>
    public void DoubleBtnPressed()
    {

        GameController mGameController = GameObject.Find("Main Camera").GetComponent<GameController>();
        mGameController.SendDoubleRequest(OnError);
    }



    /// <summary>
    /// Sends every placed bet, then a clear request with true, in that order.
    /// </summary>
    public void BetBtnPressed()
    {
        GameController mGameController = GameObject.Find("Main Camera").GetComponent<GameController>();
        int balance = 0;

        foreach (var chips in mGameController.seatBetDict.Values)
        {
            balance += chips;
           
        }

        mGameController.SendAllBetRequest(false);
        mGameController.SendClearRequest(true);

    }
    /// <summary>
    /// Writes the same message to the main status label and to the info panel.
    /// </summary>
    public void UpdateStatusMsg(string msg)
    {

        txtMsg.text = msg;
        infoTextMsg.text = msg;

    }

    /// <summary>
    /// Shows exactly one of the double-up and rebet buttons.
    /// </summary>
    public void SwitchDoubleBtn(bool switchs)
    {
        if (switchs)
        {
            doubleUpBtn.gameObject.SetActive(true);
            rebetBtn.gameObject.SetActive(false);
        }
        else
        {
            doubleUpBtn.gameObject.SetActive(false);
            rebetBtn.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Destroys each object that Init and InitSlotInfo instantiated, so the overlays, win dialog
    /// and history object go away with this component.
    /// </summary>
    private void OnDestroy()
    {
        Destroy(winDialog);
        Destroy(betSlotInfoUI);
        Destroy(winSingleBetSlotInfoUI);
        Destroy(winDoubleBetSlotInfoUI);
        Destroy(winTripleBetSlotInfoRUI);
        Destroy(totalPlayInfoUI);
        Destroy(betSlotInfoRUI);
        Destroy(totalPlayInfoRUI);
        Destroy(lastGameHistory);
    }

}
