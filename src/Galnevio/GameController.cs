/*
 * Holds one client's betting session state (user balance, placed bets, bet-slot labels, history
 * collections) and runs the round countdown for the active game type. Awake subscribes OnPingPong
 * to connection pings, Start resolves the GameManager and fills the slot label lists, and
 * AddListener/RemoveListener attach and detach the server response handler. The StartCountdown
 * coroutine lowers gameTime once per second through UpdateGameTimer, plays cues at 30 and 15
 * seconds, locks the table through DisableUI and sends bets at 10, and ends the round at 0.
 * OnPingPong subtracts network lag from the same gameTime, which is why every change to it goes
 * through lock_.
 */
using Sfs2X.Entities.Data;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


namespace Galnevio
{

    public partial class GameController : MonoBehaviour
    {
        #region SET GET

        /// <summary>
        /// Lazily resolves the controller: the first access searches the scene with
        /// FindObjectOfType and caches the result in the static field, so later accesses skip the
        /// search.
        /// </summary>
        public static GameController Instance
        {
            get
            {
                // If no GameController exists in the scene the search returns null, nothing is
                // cached, and the search runs again on the next access.
                if (gameController == null)
                {
                    gameController = FindObjectOfType<GameController>();
                }
                return gameController;
            }
        }

        public string userName
        {
            get;
            set;
        }

        public int balance
        {
            get;
            set;
        }
        public int inPlay
        {
            get;
            set;
        }


        #endregion

        /// <summary>
        /// Static backing field for Instance, so every caller shares one cached reference.
        /// </summary>
        private static GameController gameController;

        #region MEMBERS

        /// <summary>
        /// Cleared by DisableUI and on every tick once the countdown reaches 10 seconds or less;
        /// DisableUI passes it to GameUI.UpdateMsg.
        /// </summary>
        private bool playstatus;
        /// <summary>
        /// Taken from the object named "Canvas" in Start; the GameJJ and LC12 branches of DisableUI
        /// call it.
        /// </summary>
        private GameManager gameMan;

        /// <summary>
        /// Bet slot labels built in Start: section 1 holds 10 labels, section 2 holds 100, section
        /// 3 holds 1000 and section 4 holds 12.
        /// </summary>
        public List<string> section1Slots = new List<string>();
        public List<string> section2Slots = new List<string>();
        public List<string> section3Slots = new List<string>();
        public List<string> section4Slots = new List<string>();

        public int tripleBetTabIndex
        {
            get;
            set;
        }
        public bool powerSpinMode
        {
            get;
            set;
        }

        public Dictionary<int, int> betPriceMap = new Dictionary<int, int>();

        /// <summary>
        /// Pending seat and group bets; outside RT2, the countdown sends bets at 10 seconds only if
        /// at least one of these holds an entry.
        /// </summary>
        public Dictionary<string, int> seatBetDict = new Dictionary<string, int>();
        public Dictionary<string, int> groupBetDict = new Dictionary<string, int>();
        public LinkedList<MultiBet> multiBetHistory = new LinkedList<MultiBet>();

        public List<string> assginedGames = new List<string>();

        [HideInInspector]
        public int curChip = 2;

        public string lastResponse { get; set; }

        private int afterluckybal;
        private int afterluckyInPlay;

        private int overallsinglebet;
        private int overalldoublebet;
        private int overalltriplebet;

        private string rules;

        public int singleBetLimit;
        public int doubleBetLimit;
        public int tripleBetLimit;
        public int powerSpinValue;

        private string valueSection;

        public GameObject alertBox;
        public Text alertMsgTxt;

        float timer;
        /// <summary>
        /// Seconds left in the current round, lowered both by the countdown coroutine and by
        /// OnPingPong, and clamped at 0 by UpdateGameTimer.
        /// </summary>
        internal int gameTime;
        /// <summary>
        /// OnPingPong applies lag only while this is false and then sets it, so one ping report is
        /// counted until something clears the flag again.
        /// </summary>
        public bool lagProcessed;

        /// <summary>
        /// The countdown loop keeps running only while this is true; it is set back to false when
        /// gameTime reaches 0.
        /// </summary>
        private bool gameStarted = false;
        private bool wheelAnimToggle = false;

        [HideInInspector]
        public string nextSpin;
        [HideInInspector]
        public string nextSpinHis;
        [HideInInspector]
        public string ticketID;
        public string gameID;
        public string spinID;
        public AudioSource wheelSpinSound;

        public bool allowBetting = false;
        public bool betClaimed = false;

        /// <summary>
        /// At the end of a round a positive value here sets hideTimer to true.
        /// </summary>
        public float unClaimedAmount = 0.0f;
        public int unclaimedBetInplay = 0;

        public GameObject[] notResBtns;

        public bool hideTimer = false;
        public bool BetSent;

        public Text HandIDTxt;

        private IEnumerator countdownTimerCo;
        private IEnumerator waitForGame;
        private long lastGameID;
        private DateTime requesTime;
        private DateTime responceTime;
        /// <summary>
        /// Guards the read-modify-write of gameTime in UpdateGameTimer.
        /// </summary>
        private readonly object lock_ = new object();
        private float timeOut = 1f;

        private Dictionary<int, ISFSObject> spinHistoryDict = new Dictionary<int, ISFSObject>();
        public Dictionary<int, int> spinBonusHistoryDict = new Dictionary<int, int>();
        public List<GameHistory> gameHistory = new List<GameHistory>();
        public List<GameHistory> gameHistoryList = new List<GameHistory>();
        public Dictionary<string, int> previousBet = new Dictionary<string, int>();
        public Dictionary<string, int> previousGroupBet = new Dictionary<string, int>();
        private ISFSObject resetData = new SFSObject();
        public List<int> allClaimTickets = new List<int>();
        private ISFSArray lastbetArray = new SFSArray();
        private Dictionary<int, string> spinHistoryDictS = new Dictionary<int, string>();

        #endregion


        #region FUNCTIONS

        void Awake()
        {
            // Subscribed in Awake so lag reports are handled before Start runs; betting starts
            // disabled until other code sets allowBetting.
            SFSConnect.Instance.onPingPong += OnPingPong;
            this.allowBetting = false;
        }

        // Use this for initialization
        void Start()
        {
            // Finds the GameManager on the "Canvas" object and stops the wheel sound before any
            // round. The Init methods append to the lists without clearing them, so running them a
            // second time would duplicate every label.
            gameMan = GameObject.Find("Canvas").GetComponent<GameManager>();
            wheelSpinSound.Stop();
            InitSec1BetSlots();
            InitSec2BetSlots();
            InitSec3BetSlots();
            InitSec4BetSlots();
        }

        #region INITS

        /// <summary>
        /// Adds ten unpadded labels, "0" through "9".
        /// </summary>
        void InitSec1BetSlots()
        {
            for (int i = 0; i < 10; i++)
            {
                section1Slots.Add(i.ToString());
            }
        }

        /// <summary>
        /// Format "D2" pads to two digits, so 7 becomes "07"; the result is the 100 labels "00"
        /// through "99".
        /// </summary>
        void InitSec2BetSlots()
        {
            for (int i = 0; i < 100; i++)
            {
                section2Slots.Add(i.ToString("D2"));
            }
        }

        /// <summary>
        /// Format "D3" pads to three digits, so 7 becomes "007"; the result is the 1000 labels
        /// "000" through "999".
        /// </summary>
        void InitSec3BetSlots()
        {
            for (int i = 0; i < 1000; i++)
            {
                section3Slots.Add(i.ToString("D3"));
            }
        }

        /// <summary>
        /// Builds 12 two-digit labels in three runs of four: "00"-"03", "10"-"13" and "20"-"23".
        /// </summary>
        void InitSec4BetSlots()
        {
            for (int i = 0; i < 4; i++)
            {
                section4Slots.Add(i.ToString("D2"));
            }
            for (int i = 10; i < 14; i++)
            {
                section4Slots.Add(i.ToString("D2"));
            }
            for (int i = 20; i < 24; i++)
            {
                section4Slots.Add(i.ToString("D2"));
            }
        }

        #endregion

        /// <summary>
        /// Each call adds one more subscription, so calling it twice without RemoveListener makes
        /// every extension response reach OnExtensionResponse twice.
        /// </summary>
        public void AddListener()
        {
            SFSConnect.Instance.onExtensionResponse += OnExtensionResponse;
        }

        /// <summary>
        /// Removes one subscription of OnExtensionResponse; the lag teardown paths call this first
        /// so no further responses arrive.
        /// </summary>
        public void RemoveListener()
        {
            SFSConnect.Instance.onExtensionResponse -= OnExtensionResponse;
        }

        /// <summary>
        /// The lag value is in milliseconds and is only acted on while a round has time left and no
        /// lag has been applied yet.
        /// </summary>
        public void OnPingPong(int lagValue)
        {
            if (this.gameTime > 0 && !lagProcessed)
            {
                // Example: lagValue 2300 gives 2.3 seconds; CeilToInt below rounds it up to 3, so
                // gameTime drops by 3.
                float lagTime = lagValue / 1000f;

                if (lagTime > 5.0f)
                {
                    Debug.Log("Lag greater than 5 secs");

                    // Lag over 5 seconds ends the session. The handler is detached, state and
                    // history are cleared, all coroutines are stopped (the countdown among them),
                    // and SFSConnect's pending invokes are cancelled. The UI then returns to
                    // login/lobby with the retry panel and an alert. These are the same steps as
                    // SlowConnStopGame.
                    RemoveListener();
                    ClearHistory();
                    Clear(false, false);
                    StopGame();
                    StopAllCoroutines();
                    Reset();
                    SFSConnect.Instance.CancelInvoke();
                    UIManager.Instance.EnableHeader(false);
                    UIManager.Instance.RestLoginAndLobby(true, false);
                    UIManager.Instance.frontPanel.SetActive(true);
                    UIManager.Instance.retryConPanel.SetActive(true);
                    UIManager.Instance.alertDialog.GetComponent<AlertDialog>().SetText("Unable to connect server...");
                    UIManager.Instance.alertDialog.GetComponent<AlertDialog>().ButtonEnable(true);
                    UIManager.Instance.alertDialog.SetActive(true);
                }
                else
                {
                    this.UpdateGameTimer(Mathf.CeilToInt(lagTime));
                }
                // Set in both branches, so even a teardown marks the lag as handled.
                this.lagProcessed = true;
            }

        }

        /// <summary>
        /// Runs as a coroutine. Each pass checks the exit condition, waits one second, subtracts
        /// one second and refreshes the timer display. It exits immediately when gameStarted is
        /// false or no time is left. Example: starting at 12, the first tick gives 11 and the
        /// second gives 10, which locks the UI and sends bets; the loop stops at the top check
        /// after gameTime hits 0.
        /// </summary>
        public IEnumerator StartCountdown()
        {
            for (; ; )
            {
                if (this.gameTime <= 0 || !this.gameStarted)
                {
                    break;
                }
                yield return new WaitForSeconds(1f);
                this.UpdateGameTimer(1);
                GameUI.Instance.UpdateTimer(this.gameTime);

                // The 30-second cue is played only for RT2.
                if (gameTime == 30 && UIManager.Instance.gameType == UIManager.GameType.RT2)
                {
                    AudioManager.Instance.PlayEffects(AudioManager.Effects.SEC30);
                }

                // At 15 seconds every game type blinks. The final-chance sound and status message
                // are skipped for RT1, RT2, RT3 and GameS2W_P.
                if (this.gameTime == 15)
                {
                    switch (UIManager.Instance.gameType)
                    {
                        case UIManager.GameType.RT3:
                        case UIManager.GameType.RT2:
                        case UIManager.GameType.RT1:
                        case UIManager.GameType.GameS2W_P:
                            break;

                        default:
                            AudioManager.Instance.PlayEffects(AudioManager.Effects.FINAL_CHANCE);
                            UIManager.Instance.UpdateStatusMsg(Constants.LAST_CHANCE);
                            break;
                    }
                    UIManager.Instance.Blink();
                }
                // From 10 seconds down, playstatus is cleared on every tick. The one-time lock and
                // bet send are tied to the tick that lands exactly on 10.
                if (this.gameTime <= 10)
                {
                    this.playstatus = false;

                    if (this.gameTime == 10)
                    {

                        DisableUI();

                        // RT2 sends bets with false whether or not betting is allowed or any bet
                        // exists. Every other type sends with true only when betting is allowed
                        // and a seat or group bet is pending, and then disables BET and CLEAR.
                        switch (UIManager.Instance.gameType)
                        {
                            case UIManager.GameType.RT2:
                                {
                                    SendAllBetRequest(false);
                                }
                                break;

                            default:
                                if (this.allowBetting)
                                {
                                    if (seatBetDict.Count > 0 || groupBetDict.Count > 0)
                                    {
                                        SendAllBetRequest(true);

                                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.BET, false);
                                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, false);
                                    }
                                }
                                break;
                        }
                    }
                }

                // On the final tick, timed buttons are disabled, hideTimer follows whether an
                // unclaimed amount remains, and clearing gameStarted makes the next loop check
                // exit.
                if (this.gameTime <= 0)
                {
                    UIManager.Instance.EnableTimedButtons(false);
                    if (this.unClaimedAmount > 0)
                    {
                        this.hideTimer = true;
                    }
                    else
                    {
                        this.hideTimer = false;
                    }

                    this.gameStarted = false;

                }
            }
            yield break;
        }

        /// <summary>
        /// Performs the same teardown as the over-5-second branch of OnPingPong, but without any
        /// lag check, so other code can trigger it directly.
        /// </summary>
        public void SlowConnStopGame()
        {
            Debug.Log("Slow Connection Stop Game");
            RemoveListener();
            ClearHistory();
            Clear(false, false);
            StopGame();
            StopAllCoroutines();
            Reset();
            SFSConnect.Instance.CancelInvoke();
            UIManager.Instance.EnableHeader(false);
            UIManager.Instance.RestLoginAndLobby(true, false);
            UIManager.Instance.frontPanel.SetActive(true);
            UIManager.Instance.retryConPanel.SetActive(true);
            UIManager.Instance.alertDialog.GetComponent<AlertDialog>().SetText("Unable to connect server...");
            UIManager.Instance.alertDialog.GetComponent<AlertDialog>().ButtonEnable(true);
            UIManager.Instance.alertDialog.SetActive(true);
        }

        /// <summary>
        /// Subtracts under lock_ so the coroutine and the ping callback cannot interleave their
        /// updates, then clamps the result. Example: gameTime 2 with seconds 3 gives -1, which is
        /// stored as 0.
        /// </summary>
        public void UpdateGameTimer(int seconds)
        {
            lock (this.lock_)
            {
                this.gameTime -= seconds;
                if (this.gameTime < 0)
                {
                    this.gameTime = 0;
                }
            }
        }

        /// <summary>
        /// Closes betting for the current game type. With notification true it shows the message
        /// through GameUI.UpdateMsg with playstatus (already false); with false it raises the
        /// blocker instead. When UIManager has no game object, only playstatus is cleared. Game
        /// types not listed in the switch get only the message or blocker.
        /// </summary>
        void DisableUI(bool notification = true)
        {
            this.playstatus = false;

            GameObject uiGame = UIManager.Instance.game;
            if (uiGame != null)
            {
                if (notification)
                {
                    GameUI.Instance.UpdateMsg(playstatus);
                }
                else
                {

                    GameUI.Instance.EnableBlocker(true);
                }

                switch (UIManager.Instance.gameType)
                {
                    // JEETO plays the no-more-bets sound, turns the left text red, and closes the
                    // info dialog. It also blocks the header buttons and disables the play
                    // buttons, the close-game button and the info animation.
                    case UIManager.GameType.JEETO:
                        AudioManager.Instance.PlayEffects(AudioManager.Effects.NO_MORE_BET);
                        UIManager.Instance.UpdateTxtColor(uiGame.GetComponent<Game>().leftTxt, new Color32(255, 0, 0, 255));
                        UIManager.Instance.OnCloseInfoDialog();
                        UIManager.Instance.header.GetComponent<Header>().headerButtonBlocker.SetActive(true);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.INFO, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.BET, false);
                        UIManager.Instance.header.GetComponent<Header>().EnableCloseGameBtn(false);
                        UIManager.Instance.EnableInfoAnimation(false);
                        break;

                    // Both S2W variants skip the sound. On top of the common play buttons they
                    // also disable ODDS, EVENS, LOWER and HIGHER.
                    case UIManager.GameType.GameS2W_P:
                    case UIManager.GameType.GameS2W2_P:
                        UIManager.Instance.OnCloseInfoDialog();
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.INFO, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.ODDS, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.EVENS, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.BET, false);
                        UIManager.Instance.header.GetComponent<Header>().EnableCloseGameBtn(false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.LOWER, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.HIGHER, false);
                        break;

                    // DOUBLE_CHANCE_P follows the same steps as JEETO, using GameDC's left text,
                    // but does not block the header buttons.
                    case UIManager.GameType.DOUBLE_CHANCE_P:
                        AudioManager.Instance.PlayEffects(AudioManager.Effects.NO_MORE_BET);
                        UIManager.Instance.UpdateTxtColor(uiGame.GetComponent<GameDC>().leftTxt, new Color32(255, 0, 0, 255));
                        UIManager.Instance.OnCloseInfoDialog();
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.INFO, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.BET, false);
                        UIManager.Instance.header.GetComponent<Header>().EnableCloseGameBtn(false);
                        UIManager.Instance.EnableInfoAnimation(false);
                        break;

                    // GameJJ stops play through gameMan, switches the game sprite away from the
                    // play/win state and hides the win label. The gameMan used here is the one
                    // resolved in Start.
                    case UIManager.GameType.GameJJ:
                        AudioManager.Instance.PlayEffects(AudioManager.Effects.NO_MORE_BET);
                        UIManager.Instance.OnCloseInfoDialog();
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.INFO, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.BET, false);
                        UIManager.Instance.header.GetComponent<Header>().EnableCloseGameBtn(false);
                        gameMan.DisablePlay(true);
                        uiGame.GetComponent<GameJoker>().SwitchSpritePlayWin(false);
                        UIManager.Instance.EnableWinLabel(false);
                        
                        break;

                    // RT1 slides the win image tray to local Y -250 over one second, clears the
                    // win number and resets the wheel. It hides the power-spin image by setting
                    // its alpha to 0. BET is not disabled in this branch.
                    case UIManager.GameType.RT1:                        
                        LeanTween.moveLocalY(UIManager.Instance.GetWinImageTray, -250.0f, 1.0f);

                        uiGame.GetComponent<GameR>().WinNumber.text = string.Empty;

                        UIManager.Instance.wheel.GetComponent<WheelR1>().Reset();
                        uiGame.GetComponent<GameR>().powerspinImage.color = new Color(255, 255, 255, 0);
                        uiGame.GetComponent<GameR>().infoPanel.GetComponent<InfoPanel>().OnCloseInfoDialog();
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.INFO, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, false);
                        break;

                    // RT2 disables its exit button and plays its own no-more-bets sound. It does
                    // not move the win tray or clear a win number.
                    case UIManager.GameType.RT2:


                        uiGame.GetComponent<GameR2>().EnableExitButton(false);

                        AudioManager.Instance.PlayEffects(AudioManager.Effects.NO_MORE_BET_2);

                        uiGame.GetComponent<GameR2>().powerspinImage.color = new Color(255, 255, 255, 0);

                        UIManager.Instance.wheel.GetComponent<WheelR2>().Reset();

                        uiGame.GetComponent<GameR2>().infoPanel.GetComponent<InfoPanel>().OnCloseInfoDialog();
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.INFO, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, false);
                        break;

                    // RT3 does the same as RT1 and also stops the bet button animation and the
                    // winning button glow.
                    case UIManager.GameType.RT3:

                        UIManager.Instance.game.GetComponent<GameR3>().DisableBetButtonAnim();
                        LeanTween.moveLocalY(UIManager.Instance.GetWinImageTray, -250.0f, 1.0f);

                        uiGame.GetComponent<GameR3>().WinNumber.text = string.Empty;

                        uiGame.GetComponent<GameR3>().powerspinImage.color = new Color(255, 255, 255, 0);

                        UIManager.Instance.wheel.GetComponent<WheelR3>().Reset();

                        uiGame.GetComponent<GameR3>().DisableWinButtonGlow();

                        uiGame.GetComponent<GameR3>().infoPanel.GetComponent<InfoPanel>().OnCloseInfoDialog();
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.INFO, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, false);
                        break;


                    // LC12 repeats the GameJJ steps against GameLC12 but plays no sound.
                    case UIManager.GameType.LC12:
                        UIManager.Instance.OnCloseInfoDialog();
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.INFO, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.BET, false);
                        UIManager.Instance.header.GetComponent<Header>().EnableCloseGameBtn(false);
                        gameMan.DisablePlay(true);
                        uiGame.GetComponent<GameLC12>().SwitchSpritePlayWin(false);
                        UIManager.Instance.EnableWinLabel(false);
                        break;
                }
            }
        }

        #endregion


    }

}
