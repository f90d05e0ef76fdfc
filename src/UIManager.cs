/*
 * UIManager keeps the shell UI (login, lobby, header, loaders and dialogs) and passes
 * game-specific calls to whichever game object is loaded at the moment. The loaded object sits in
 * `game` and its kind in `gameType`. Almost every property and method switches on `gameType` and
 * calls GetComponent for the matching script; a type without a case yields null or does nothing.
 * Loading runs in a fixed order: SwitchGame destroys the old game, then WaitForSceneLoad waits on
 * AssetLoader. Next, OnDownloadSuccess (subscribed in Start) attaches, initialises and shows the
 * new game, then tells GameController to listen and spawn. The class also stores remembered login
 * and print settings in PlayerPrefs and sends ticket claims over a SmartFox extension request.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using Galnevio;

using Sfs2X.Entities.Data;

/// <summary>
/// Other scripts reach this component through the static Instance property rather than holding a
/// reference, so one UIManager per scene is assumed.
/// </summary>
public class UIManager : MonoBehaviour
{
    /// <summary>
    /// Matches the signature of the Win32 EnumWindows callback: the handle of each top-level window
    /// plus the caller's pass-through value; returning true continues the enumeration.
    /// </summary>
    private delegate bool EnumWindowsProc(IntPtr hWnd, IntPtr lParam);

    /// <summary>
    /// Win32 import that writes the id of the process owning the window into processId and returns
    /// the id of the thread that created it.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
    static extern int GetWindowThreadProcessId(HandleRef handle, out int processId);

    /// <summary>
    /// Win32 import that calls the callback once for each top-level window and hands extraData to
    /// every call.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
    private static extern bool EnumWindows(EnumWindowsProc callback, IntPtr extraData);

    /// <summary>
    /// Win32 import that changes the show state of a window; nCmdShow picks the state, for example
    /// minimised or restored.
    /// </summary>
    [DllImport("user32.dll")]
    private static extern bool ShowWindow(IntPtr hwnd, int nCmdShow);

    /// <summary>
    /// Win32 import that returns the active window attached to the calling thread's message queue,
    /// or a zero handle when there is none.
    /// </summary>
    [DllImport("user32.dll")]
    private static extern IntPtr GetActiveWindow();

    /// <summary>
    /// Button identifiers passed through EnablePlayButton to the game scripts, which decide what
    /// each one switches. The values are explicit, so reordering the members does not renumber
    /// them.
    /// </summary>
    public enum ButtonType
    {
        TAKE = 0,
        EXIT = 1,
        EVENS = 2,
        ODDS = 3,
        REMOVE = 4,
        BET = 5,
        CLEAR = 6,
        INFO = 7,
        REPEAT = 8,
        DOUBLE = 9,
        LOWER = 10,
        HIGHER = 11,
    }

    /// <summary>
    /// Selects which script every forwarding switch looks up on `game`. The gameType property
    /// starts at NO_GAME (0) until SwitchGame runs. With NO_GAME the null-guarded switches do
    /// nothing. Switches with a default branch (SwitchTab, GetResultTxt, HighlightLastWinNumber,
    /// OnHistoryPressed) still run that branch.
    /// </summary>
    public enum GameType
    {
        NO_GAME = 0,
        LC12 = 1,
        RT3 = 2,
        RT2 = 3,
        RT1 = 4,
        JEETO = 5,
        GameJJ = 6,
        GameS2W_P = 7,
        DOUBLE_CHANCE_P = 8,
        GameS2W2_P = 9,
    }

    /// <summary>
    /// Starts true and is set true again after each WaitForSceneLoad finishes its download
    /// coroutine.
    /// </summary>
    public bool firstRun = true;

    public bool calculateReportFromGameHistory = false;

    /// <summary>
    /// Only JEETO and DOUBLE_CHANCE_P provide this box; any other type, or no loaded game, gives
    /// null. The lookup runs on every read because `game` is replaced whenever the game changes.
    /// </summary>
    public GameObject insuffBalanceBox
    {
        get {
            GameObject temp = null;
            if (game != null)
            {
                switch (gameType)
                {
                    case GameType.JEETO:
                        temp = game.GetComponent<Game>().insuffBalanceBox;
                        break;
                    case GameType.DOUBLE_CHANCE_P:
                        temp = game.GetComponent<GameDC>().insuffBalanceBox;
                        break;
                }
            }
            return temp;
        }
    }

    /// <summary>
    /// Covers all nine game types, so only NO_GAME or a missing game yields null. `if (game)` uses
    /// Unity's object truth test, so a destroyed game counts as missing, just as `game != null`
    /// does elsewhere.
    /// </summary>
    public GameObject infoPanel
    {
        get {
            GameObject temp = null;
            if (game)
            {
               switch (gameType)
               {
                   case GameType.JEETO:
                        temp = game.GetComponent<Game>().infoPanel;
                   break;
                   case GameType.GameS2W_P:
                  
                        temp = game.GetComponent<GameSpinPrint>().infoPanel;
                   break;
                   case GameType.GameS2W2_P:
                       temp = game.GetComponent<GameSpin2>().infoPanel;
                   break;
                   case GameType.DOUBLE_CHANCE_P:
                       temp = game.GetComponent<GameDC>().infoPanel;
                   break;
                   case GameType.GameJJ:
                       temp = game.GetComponent<GameJoker>().infoPanel;
                   break;
                   case GameType.RT1:
                       temp = game.GetComponent<GameR>().infoPanel;
                   break;
                   case GameType.RT2:
                       temp = game.GetComponent<GameR2>().infoPanel;
                   break;
                   case GameType.RT3:
                       temp = game.GetComponent<GameR3>().infoPanel;
                   break;
                   case GameType.LC12:
                       temp = game.GetComponent<GameLC12>().infoPanel;

                   break;
               }
            }
            return temp;
           
        }
    }

    /// <summary>
    /// Second insufficient-balance box, again only for JEETO and DOUBLE_CHANCE_P.
    /// </summary>
    public GameObject insuffBalanceBoxR
    {
        get
        {
            GameObject temp = null;
            if (game != null)
            {
                switch (gameType)
                {
                    case GameType.JEETO:
                        temp = game.GetComponent<Game>().insuffBalanceBoxR;
                        break;
                    case GameType.DOUBLE_CHANCE_P:
                        temp = game.GetComponent<GameDC>().insuffBalanceBoxR;
                        break;
                }
            }
            return temp;
        }
    }

    /// <summary>
    /// Bet slot info object, provided only by the JEETO and DOUBLE_CHANCE_P scripts.
    /// </summary>
    public GameObject betSlotInfoUI
    {
        get
        {
            GameObject temp = null;
            if (game != null)
            {
                switch (gameType)
                {
                    case GameType.JEETO:
                        temp = game.GetComponent<Game>().betSlotInfoUI;
                        break;
                    case GameType.DOUBLE_CHANCE_P:
                        temp = game.GetComponent<GameDC>().betSlotInfoUI;
                        break;
                }
            }
            return temp;
        }
    }

    /// <summary>
    /// Returns straight from each case instead of using a temporary variable; the result is the
    /// same null for unsupported types.
    /// </summary>
    public GameObject betSlotInfoRUI
    {
        get
        {
            if (game != null)
            {
                switch (gameType)
                {
                    case GameType.JEETO:
                        return game.GetComponent<Game>().betSlotInfoRUI;
                    case GameType.DOUBLE_CHANCE_P:
                        return game.GetComponent<GameDC>().betSlotInfoRUI;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// This getter and the four sprite getters after it read the same-named field from Game or
    /// GameDC only; every other type returns null, so callers must expect a missing sprite.
    /// </summary>
    public Sprite redImg
    {
        get
        {
            if (game != null)
            {
                switch (gameType)
                {
                    case GameType.JEETO:
                        return game.GetComponent<Game>().redImg;
                    case GameType.DOUBLE_CHANCE_P:
                        return game.GetComponent<GameDC>().redImg;
                }
            }
            return null;
        }
    }

    public Sprite greenImg
    {
        get
        {
            if (game != null)
            {
                switch (gameType)
                {
                    case GameType.JEETO:
                        return game.GetComponent<Game>().greenImg;
                    case GameType.DOUBLE_CHANCE_P:
                        return game.GetComponent<GameDC>().greenImg;
                }
            }
            return null;
        }
    }

    public Sprite redSelectedImg
    {
        get
        {
            if (game != null)
            {
                switch (gameType)
                {
                    case GameType.JEETO:
                        return game.GetComponent<Game>().redSelectedImg;
                    case GameType.DOUBLE_CHANCE_P:
                        return game.GetComponent<GameDC>().redSelectedImg;
                }
            }
            return null;
        }
    }

    public Sprite greenSelectedImg
    {
        get
        {
            if (game != null)
            {
                switch (gameType)
                {
                    case GameType.JEETO:
                        return game.GetComponent<Game>().greenSelectedImg;
                    case GameType.DOUBLE_CHANCE_P:
                        return game.GetComponent<GameDC>().greenSelectedImg;
                }
            }
            return null;
        }
    }

    public Sprite wonImg
    {
        get
        {
            if (game != null)
            {
                switch (gameType)
                {
                    case GameType.JEETO:
                        return game.GetComponent<Game>().wonImg;
                    case GameType.DOUBLE_CHANCE_P:
                        return game.GetComponent<GameDC>().wonImg;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Total play info objects exist only on the JEETO and DOUBLE_CHANCE_P scripts.
    /// </summary>
    public GameObject totalPlayInfoUI
    {
        get
        {
            if (game != null)
            {
                switch (gameType)
                {
                    case GameType.JEETO:
                        return game.GetComponent<Game>().totalPlayInfoUI;
                    case GameType.DOUBLE_CHANCE_P:
                        return game.GetComponent<GameDC>().totalPlayInfoUI;
                }
            }
            return null;
        }
    }

    public GameObject totalPlayInfoRUI
    {
        get
        {
            if (game != null)
            {
                switch (gameType)
                {
                    case GameType.JEETO:
                        return game.GetComponent<Game>().totalPlayInfoRUI;
                    case GameType.DOUBLE_CHANCE_P:
                        return game.GetComponent<GameDC>().totalPlayInfoRUI;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// There is no LC12 case, so for LC12 this is null. The power-mode methods read this property
    /// and cast it to a wheel type per game, so they rely on it being set.
    /// </summary>
    public GameObject wheel
    {
        get
        {
            if (game != null)
            {
                switch (gameType)
                {
                    case GameType.JEETO:
                        return game.GetComponent<Game>().wheel;
                    case GameType.GameS2W_P:
                        return game.GetComponent<GameSpinPrint>().wheel;
                    case GameType.GameS2W2_P:
                        return game.GetComponent<GameSpin2>().wheel;
                    case GameType.DOUBLE_CHANCE_P:
                        return game.GetComponent<GameDC>().wheel;
                    case GameType.GameJJ:
                        return game.GetComponent<GameJoker>().wheel;
                    case GameType.RT1:
                        return game.GetComponent<GameR>().wheel;
                    case GameType.RT2:
                        return game.GetComponent<GameR2>().wheel;
                    case GameType.RT3:
                        return game.GetComponent<GameR3>().wheel;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Spin, JEETO, DOUBLE_CHANCE_P and GameJJ games format the amount in their own UpdateWonChips.
    /// The three roulette types instead get the raw string written straight into their winText
    /// label. LC12 has no case and is left unchanged.
    /// </summary>
    public void winTxt(string data){
        if (game != null)
        {
            switch (gameType)
            {
                case GameType.JEETO:
                    game.GetComponent<Game>().UpdateWonChips(data);
                    break;
                case GameType.GameS2W_P:
                    game.GetComponent<GameSpinPrint>().UpdateWonChips(data);
                break;
                case GameType.GameS2W2_P:
                    game.GetComponent<GameSpin2>().UpdateWonChips(data);
                break;
                case GameType.DOUBLE_CHANCE_P:
                    game.GetComponent<GameDC>().UpdateWonChips(data);
                break;
                case GameType.GameJJ:
                    game.GetComponent<GameJoker>().UpdateWonChips(data);
                break;
          
                case GameType.RT1:
                    game.GetComponent<GameR>().winText.text = data;
                    break;
                case GameType.RT2:
                    game.GetComponent<GameR2>().winText.text = data;
                    break;
                case GameType.RT3:
                    game.GetComponent<GameR3>().winText.text = data;
                    break;
            }
        }
    }

    /// <summary>
    /// Chip selection array; LC12 has no case and gives null.
    /// </summary>
    public GameObject[] selectedChip
    {
        get
        {
            GameObject[] temp = null;
            if (game != null)
            {
                switch (gameType)
                {
                    case GameType.JEETO:
                        temp = game.GetComponent<Game>().selectedChip;
                        break;
                    case GameType.GameS2W_P:
                        temp = game.GetComponent<GameSpinPrint>().selectedChip;
                        break;
                    case GameType.GameS2W2_P:
                        temp = game.GetComponent<GameSpin2>().selectedChip;
                        break;
                    case GameType.DOUBLE_CHANCE_P:
                        temp = game.GetComponent<GameDC>().selectedChip;
                        break;
                    case GameType.GameJJ:
                        temp = game.GetComponent<GameJoker>().selectedChip;
                        break;
          
                    case GameType.RT1:
                        temp = game.GetComponent<GameR>().selectedChip;
                        break;
                    case GameType.RT2:
                        temp = game.GetComponent<GameR2>().selectedChip;
                        break;
                    case GameType.RT3:
                        temp = game.GetComponent<GameR3>().selectedChip;
                        break;
                }
            }
            return temp;
        }
    }

    /// <summary>
    /// Only five types expose a highlight; for the roulette types and LC12 this is null.
    /// ResetHighlight and HighlightLastWinNumber dereference it, so they depend on one of these
    /// five being loaded.
    /// </summary>
    public GameObject highlight
    {
        get
        {

            GameObject temp = null;
            if (game != null)
            {
                switch (gameType)
                {
                    case GameType.JEETO:
                        temp = game.GetComponent<Game>().highlight;
                        break;
                    case GameType.GameS2W_P:
                        temp = game.GetComponent<GameSpinPrint>().highlight;
                        break;
                    case GameType.GameS2W2_P:
                        temp = game.GetComponent<GameSpin2>().highlight;
                        break;
                    case GameType.DOUBLE_CHANCE_P:
                        temp = game.GetComponent<GameDC>().highlight;
                        break;
                    case GameType.GameJJ:
                        temp = game.GetComponent<GameJoker>().highlight;
                        break;
       
                }
            }
            return temp;
        }
    }

    /// <summary>
    /// nCmdShow 2 is the Win32 show-minimised command, so the active window of this thread is
    /// minimised. This only works where user32.dll is present, that is, a Windows build.
    /// </summary>
    public void OnMinimizeButtonClick()
    {
        ShowWindow(GetActiveWindow(), 2);
    }

    /// <summary>
    /// On first use, and again whenever the cached reference tests as null (for example after
    /// destruction), it searches the scene with FindObjectOfType and caches the result. If no
    /// UIManager exists it returns null and searches again on the next access.
    /// </summary>
    public static UIManager Instance
    {

        get
        {
            if (uiManager == null)
            {
                uiManager = FindObjectOfType<UIManager>();
            }
            return uiManager;
        }

    }

    /// <summary>
    /// Only the three roulette scripts have a bet chip prefab. There is no null guard here, so
    /// `game` must be loaded whenever gameType is RT1, RT2 or RT3; other types return null without
    /// touching `game`.
    /// </summary>
    public GameObject betChipPrefab
    {
        get
        {
            GameObject temp = null;
            switch (gameType)
            {
                case GameType.RT1:
                    temp = game.GetComponent<GameR>().betChipPrefab;
                    break;
                case GameType.RT2:
                    temp = game.GetComponent<GameR2>().betChipPrefab;
                    break;
                case GameType.RT3:
                    temp = game.GetComponent<GameR3>().betChipPrefab;
                    break;
            }
            return temp;
        }
    }

    /// <summary>
    /// Reads and writes go straight to the roulette script's startG field. For non-roulette types
    /// the getter returns false and the setter does nothing.
    /// </summary>
    public bool startG
    {
        get
        {
            bool temp = false;
            switch (gameType)
            {
                case GameType.RT1:
                    temp = game.GetComponent<GameR>().startG;
                    break;
                case GameType.RT2:
                    temp = game.GetComponent<GameR2>().startG;
                    break;
                case GameType.RT3:
                    temp = game.GetComponent<GameR3>().startG;
                    break;
            }
            return temp;
        }
        set
        {
            switch (gameType)
            {
                case GameType.RT1:
                    game.GetComponent<GameR>().startG = value;
                    break;
                case GameType.RT2:
                    game.GetComponent<GameR2>().startG = value;
                    break;
                case GameType.RT3:
                    game.GetComponent<GameR3>().startG = value;
                    break;
            }
        }
    }

    /// <summary>
    /// This container getter and the left, middle and right ones below share one rule. They exist
    /// only for the roulette types, have no null guard on `game`, and return null for any other
    /// type.
    /// </summary>
    public Transform buttonContainer
    {
        get
        {
            Transform temp = null;
            switch (gameType)
            {
                case GameType.RT1:
                    temp = game.GetComponent<GameR>().buttonContainer;
                    break;
                case GameType.RT2:
                    temp = game.GetComponent<GameR2>().buttonContainer;
                    break;
                case GameType.RT3:
                    temp = game.GetComponent<GameR3>().buttonContainer;
                    break;
            }
            return temp;
        }
    }

    /// <summary>
    /// Left button container of the loaded roulette script.
    /// </summary>
    public Transform leftButtonContainer
    {
        get
        {
            Transform temp = null;
            switch (gameType)
            {
                case GameType.RT1:
                    temp = game.GetComponent<GameR>().leftButtonContainer;
                    break;
                case GameType.RT2:
                    temp = game.GetComponent<GameR2>().leftButtonContainer;
                    break;
                case GameType.RT3:
                    temp = game.GetComponent<GameR3>().leftButtonContainer;
                    break;
            }
            return temp;
        }
    }

    /// <summary>
    /// Only RT2 has timed buttons to switch; every other type ignores the call.
    /// </summary>
    public void EnableTimedButtons(bool b)
    {
        switch (gameType)
        {
            case GameType.RT2:
                game.GetComponent<GameR2>().EnableTimedButtons(b);
                break;
        }
    }

    /// <summary>
    /// Middle button container of the loaded roulette script.
    /// </summary>
    public Transform midButtonContainer
    {
        get
        {
            Transform temp = null;
            switch (gameType)
            {
                case GameType.RT1:
                    temp = game.GetComponent<GameR>().midButtonContainer;
                    break;
                case GameType.RT2:
                    temp = game.GetComponent<GameR2>().midButtonContainer;
                    break;
                case GameType.RT3:
                    temp = game.GetComponent<GameR3>().midButtonContainer;
                    break;
            }
            return temp;
        }
    }

    /// <summary>
    /// Right button container of the loaded roulette script.
    /// </summary>
    public Transform rightButtonContainer
    {
        get
        {
            Transform temp = null;
            switch (gameType)
            {
                case GameType.RT1:
                    temp = game.GetComponent<GameR>().rightButtonContainer;
                    break;
                case GameType.RT2:
                    temp = game.GetComponent<GameR2>().rightButtonContainer;
                    break;
                case GameType.RT3:
                    temp = game.GetComponent<GameR3>().rightButtonContainer;
                    break;
            }
            return temp;
        }
    }

    /// <summary>
    /// Winning-number marker, present only on the roulette scripts.
    /// </summary>
    public GameObject winMarker
    {
        get
        {
            GameObject temp = null;
            switch (gameType)
            {
                case GameType.RT1:
                    temp = game.GetComponent<GameR>().winMarker;
                    break;
                case GameType.RT2:
                    temp = game.GetComponent<GameR2>().winMarker;
                    break;
                case GameType.RT3:
                    temp = game.GetComponent<GameR3>().winMarker;
                    break;
            }
            return temp;
        }
    }

    /// <summary>
    /// Passes the split indicator text to the loaded roulette script and is ignored for other
    /// types.
    /// </summary>
    public void SplitIndicatorTxtUpdate(string split2)
    {
        switch (gameType)
        {
            case GameType.RT1:
                game.GetComponent<GameR>().SplitIndicatorTxtUpdate(split2);
                break;
            case GameType.RT2:
                game.GetComponent<GameR2>().SplitIndicatorTxtUpdate(split2);
                break;
            case GameType.RT3:
                game.GetComponent<GameR3>().SplitIndicatorTxtUpdate(split2);
                break;
        }
    }

    /// <summary>
    /// Backing cache for Instance; it is filled lazily and never assigned in Awake.
    /// </summary>
    private static UIManager uiManager;

    public GameObject frontPanel;
    public GameObject header;

    public GameObject login; //login panel
    public GameObject lobby; //lobby panel

    /// <summary>
    /// Hidden in Init. Update drives its GenericLoader progress while a scene load is pending, and
    /// OnDownloadSuccess hides it again once the game is attached.
    /// </summary>
    public GameObject gameLoader; //loader panel
    /// <summary>
    /// Hidden in Init; nothing else in this class shows it.
    /// </summary>
    public GameObject stwLoader;

    public GameObject passwordDialog;

    public GameObject lobbyTab;
    public Text lobbyText;
    public GameObject tripleChanceTab;
    public Text GameNameTxt;


    public Sprite tabEnableSprite;
    public Sprite tabDisableSprite;

    public Sprite pwdDisable;
    public Sprite pwdEnable;

    public GameObject keyBtn;

    public GameObject retryConPanel;

    public GameObject networkErrorPanel;

    public GameObject signupPanel;

    /// <summary>
    /// Cloned three times in Init so that each bet section has its own particle effect.
    /// </summary>
    public GameObject winParticlePrefab;

    /// <summary>
    /// This field and the two after it are created in Init and start inactive. PlayWinPS moves one
    /// of them to a target and plays it. They are hidden from the Inspector because they are only
    /// assigned at runtime.
    /// </summary>
    [HideInInspector]
    public GameObject section1WinPS;

    [HideInInspector]
    public GameObject section2WinPS;

    [HideInInspector]
    public GameObject section3WinPS;

    public Texture2D cursor;

    /// <summary>
    /// The root of the currently loaded game. OnDownloadSuccess assigns it and SwitchGame destroys
    /// it; every forwarding member reads its components from here.
    /// </summary>
    [HideInInspector]
    public GameObject game;

    public GameObject gameR1;

    /// <summary>
    /// Flipped by RemeberToggle and reset to false in Init. SaveUser writes the password only while
    /// this is true.
    /// </summary>
    public bool rememberMe;

    /// <summary>
    /// Every label in this array gets the version string in Start.
    /// </summary>
    public Text[] gameVersion;

    public PrinterJob printJob;

    /// <summary>
    /// An auto-property, so Unity does not serialise it and it starts at NO_GAME. SwitchGame sets
    /// it before the download begins, which means forwarding calls see the new type before the new
    /// `game` arrives.
    /// </summary>
    [HideInInspector]
    public GameType gameType {
        get;
        set;
    }

    // Use this for initialization
    void Awake()
    {
        // Application.dataPath differs by platform, so the full path depends on where the build
        // runs.
        dataPath = Application.dataPath + "/Data.json";
        // Awake runs before any Start in the scene, so panels are hidden and saved login data is
        // loaded before other scripts begin.
        Init();
    }

    /// <summary>
    /// Resets the shell to its startup state: panels hidden, signup prepared, remember-me cleared.
    /// It then loads any saved user, builds the three hidden win particle instances, and finally
    /// reads the print settings.
    /// </summary>
    public void Init(){
        header.SetActive(false);
         passwordDialog.SetActive(false);
         gameLoader.SetActive(false);
         stwLoader.SetActive(false);
         // Lets the signup panel prepare itself while it is still part of the startup reset.
         signupPanel.GetComponent<Signup>().Init();
         updateDialog.SetActive(false);
         // The Login toggle and the rememberMe field are both cleared here so they agree before
         // LoadUser may turn on the separate rememberMeT toggle.
         login.GetComponent<Login>().rememberMe.isOn = false;
        rememberMe = false;
        LoadUser();
        // The instances are created at the scene root with no parent, and each section gets its
        // own so that several effects can play at the same time.
        section1WinPS = Instantiate(winParticlePrefab);
        section2WinPS = Instantiate(winParticlePrefab);
        section3WinPS = Instantiate(winParticlePrefab);

        section1WinPS.SetActive(false);
        section2WinPS.SetActive(false);
        section3WinPS.SetActive(false);

        // LoadGameDetails must come after LoadUser. LoadUser may call PlayerPrefs.DeleteAll, and
        // this then writes the print keys back with their defaults.
        LoadGameDetails();

    }

    /// <summary>
    /// Reads three integer flags from PlayerPrefs: 0 means off and any other value means on. A
    /// missing key is written as 1 and the flag set on, so a fresh install starts with all three
    /// enabled. For example, a stored PJPGDP of 0 turns printT off and sets Print false.
    /// </summary>
    public  void LoadGameDetails()
    {
        // print claimPrint
        if (PlayerPrefs.HasKey("PJPGDcl"))
        {
            if (PlayerPrefs.GetInt("PJPGDcl") == 0)
            {
                claimPrint = false;
            }
            else
            {
                claimPrint = true;
            }
        }
        else
        {
            // Saving the default makes the next launch take the stored-value branch.
            PlayerPrefs.SetInt("PJPGDcl", 1);
            claimPrint = true;

        }

        //  cancelPrint
        if (PlayerPrefs.HasKey("PJPGDccl"))
        {
            if (PlayerPrefs.GetInt("PJPGDccl") == 0)
            {
                cancelPrint = false;
            }
            else
            {
                cancelPrint = true;
            }
        }
        else
        {
            PlayerPrefs.SetInt("PJPGDccl", 1);
            cancelPrint = true;

        }

        //print Print
        if (PlayerPrefs.HasKey("PJPGDP"))
        {
            // Only this flag also updates a toggle; the claim and cancel flags have no UI bound
            // here.
            if (PlayerPrefs.GetInt("PJPGDP") == 0)
            {
                printT.isOn = false;
                Print = false;
            }
            else
            {
                printT.isOn = true;
                Print = true;
            }
        }
        else
        {
            // When the key is missing, printT is left as it was set up in the scene while Print
            // becomes true.
            PlayerPrefs.SetInt("PJPGDP", 1);
            Print = true;

        }

    }

    /// <summary>
    /// Prefixes the application version with "V ", so version 1.4 shows as "V 1.4" on every label
    /// in gameVersion.
    /// </summary>
    private void UpdateGameVersion()
    {
        foreach (Text txt in gameVersion)
        {
            txt.text = "V " + Application.version;
        }
    }

    private void Start()
    {
       
        UpdateGameVersion();
        // The subscription is made in Start, so a download that completed before Start would not
        // reach OnDownloadSuccess.
        AssetLoader.Instance.onDownloadSuccess += OnDownloadSuccess;
        
    }

    /// <summary>
    /// Saves credentials as one comma-joined string under a key built from the application
    /// identifier and version, so a new version starts with no saved login. With rememberMe on,
    /// name user1 and password p,1 become "user1,p,1,1". With it off, the result is "user1,,0".
    /// </summary>
    public void SaveUser()
    {

        // Relies on an object named exactly "Main Camera" carrying LoginController; if it is
        // missing, Find returns null and the next access throws.
        LoginController loginController = GameObject.Find("Main Camera").GetComponent<LoginController>();

        String credentials = loginController.nameInput.text + "," + ((rememberMe==true)?loginController.passInput.text:"") + "," + ((rememberMe==true)?"1":"0");
        Debug.Log("Saving Data : " + loginController.nameInput.text);
        PlayerPrefs.SetString(Application.identifier + "" + Application.version, credentials);
    }

    /// <summary>
    /// Restores what SaveUser wrote. The last comma field is the remember flag and the first is the
    /// name; everything between them is joined back with commas, so a password containing commas
    /// survives. Example: "user1,p,1,1" splits into four parts, the flag is "1", and the password
    /// becomes the two middle parts joined, "p,1".
    /// </summary>
    public void LoadUser(){


        Debug.Log(Application.identifier + "" + Application.version);
        if (PlayerPrefs.HasKey(Application.identifier + "" + Application.version))
        {
            

            String userData = PlayerPrefs.GetString(Application.identifier + "" + Application.version);


            LoginController loginController = GameObject.Find("Main Camera").GetComponent<LoginController>();

            string[] tmpStr = userData.Split(',');

            Debug.Log(tmpStr[0]);

            // A saved "user1,,0" splits into three parts ending in "0", so the fields are cleared
            // instead of filled.
            bool store = (tmpStr[tmpStr.Length - 1] == "1");

            if (store)
            {
                loginController.nameInput.text = tmpStr[0];
                // Takes Length minus 2 parts starting at index 1, which is every part except the
                // name and the flag; an empty saved password gives one empty part and therefore an
                // empty string.
                loginController.passInput.text = string.Join(",", tmpStr, 1, tmpStr.Length - 2);
                rememberMeT.isOn = true;
            }
            else
            {
                loginController.nameInput.text = string.Empty;
                loginController.passInput.text = string.Empty;
                rememberMeT.isOn = false;
            }
        }
        else
        {
            rememberMeT.isOn = false;
            // With no saved user for this version, every PlayerPrefs key is wiped, including print
            // settings; Init then rebuilds the print keys with their defaults.
            PlayerPrefs.DeleteAll();
        }
            

    }

    /// <summary>
    /// Remember-me toggle that LoadUser sets from the saved flag; it is separate from the Login
    /// component's rememberMe toggle, which RemeberToggle drives.
    /// </summary>
    public Toggle rememberMeT;
    /// <summary>
    /// Flips the rememberMe field and mirrors it onto the Login toggle. Nothing is saved here;
    /// SaveUser reads the field at the moment it runs.
    /// </summary>
    public void RemeberToggle()
    {
        if (rememberMe)
        {
            login.GetComponent<Login>().rememberMe.isOn = false;
            rememberMe = false;
        }
        else
        {
            login.GetComponent<Login>().rememberMe.isOn = true;

            rememberMe = true;
        }

    }

    /// <summary>
    /// The roulette types have no case and do not receive next-spin text.
    /// </summary>
    public void UpdateNextSpinTxt(string nextSpin)
    {
        if (game)
        {
            switch (gameType)
            {
                case GameType.JEETO:
                    game.GetComponent<Game>().UpdateNextSpinTxt(nextSpin);
                    break;
                case GameType.GameS2W_P:
                    game.GetComponent<GameSpinPrint>().UpdateNextSpinTxt(nextSpin);
                    break;
                case GameType.GameS2W2_P:
                    game.GetComponent<GameSpin2>().UpdateNextSpinTxt(nextSpin);
                    break;
                case GameType.DOUBLE_CHANCE_P:
                    game.GetComponent<GameDC>().UpdateNextSpinTxt(nextSpin);
                    break;
                case GameType.GameJJ:
                    game.GetComponent<GameJoker>().UpdateNextSpinTxt(nextSpin);
                    break;
                case GameType.LC12:
                    game.GetComponent<GameLC12>().UpdateNextSpinTxt(nextSpin);
                    break;
            }

        }
    }
    /// <summary>
    /// Print toggle kept in step with the Print flag by LoadGameDetails and printToggle.
    /// </summary>
    public Toggle printT;

    /// <summary>
    /// Flips Print and the toggle together and stores 1 or 0 under the same key LoadGameDetails
    /// reads, so the choice persists across launches.
    /// </summary>
    public void printToggle()
    {

        if (Print)
        {
            printT.isOn = false;
            Print = false;
            PlayerPrefs.SetInt("PJPGDP", 0);
        }
        else
        {
            printT.isOn = true;
            Print = true;
            PlayerPrefs.SetInt("PJPGDP", 1);
        }

    }

    /// <summary>
    /// cancelPrint and claimPrint are loaded from PlayerPrefs in LoadGameDetails; AutoClaim has no
    /// stored value here.
    /// </summary>
    public bool cancelPrint = false;
    public bool claimPrint = false;
    public bool AutoClaim = false;

    public bool Print = true;

    // Update is called once per frame
    void Update()
    {
        // The key is deleted on every frame while both C and L are held down.
        if (Input.GetKey(KeyCode.C) && Input.GetKey(KeyCode.L))
        {
            PlayerPrefs.DeleteKey("PJP" + Application.version);
        }

        // Unity's AsyncOperation.progress stops at 0.9 until the scene activates, so dividing by
        // 0.9 and clamping maps loading onto 0 to 1; for example, 0.45 shows as 0.5.
        if (sceneLoadAsync != null && !sceneLoadAsync.isDone)
        {
            float progress = Mathf.Clamp01(sceneLoadAsync.progress / .9f);
            gameLoader.GetComponent<GenericLoader>().SetProgress(progress);
        }
    }

    /// <summary>
    /// Slot info setup exists only for JEETO and DOUBLE_CHANCE_P.
    /// </summary>
    void InitSlotInfo()
    {
        if (game != null)
        {
            switch (gameType)
            {
                case GameType.JEETO:
                    game.GetComponent<Game>().InitSlotInfo();
                    break;
                case GameType.DOUBLE_CHANCE_P:
                    game.GetComponent<GameDC>().InitSlotInfo();
                    break;

            }
        }
    }
    /// <summary>
    /// Wires each random-bet button to RandBet with its own chip value. secRandBetChips must be at
    /// least as long as randButtons. Listeners are added rather than replaced, so a second call
    /// gives every button two handlers.
    /// </summary>
    void initRandomBetUI(Button[] randButtons, int[] secRandBetChips, int section)
    {
        for (int i = 0; i < randButtons.Length; i++)
        {
            // Copying into locals inside the loop gives each lambda its own chip and button;
            // capturing the loop's shared i would make every button use the final index.
            int randomChip = secRandBetChips[i];
            Button randButton = randButtons[i];
            randButtons[i].onClick.AddListener(() => RandBet(section, randomChip, randButton));
        }

    }

    
    /// <summary>
    /// Random bets are forwarded only for JEETO, both spin types and DOUBLE_CHANCE_P; other types
    /// ignore the click.
    /// </summary>
    private void RandBet(int section, int randomChip, Button button)
    {
        if (game != null)
        {
            switch (gameType)
            {
                case GameType.JEETO:
                    game.GetComponent<Game>().RandBet(section, randomChip, button);
                    break;
                case GameType.GameS2W_P:
                    game.GetComponent<GameSpinPrint>().RandBet(section, randomChip, button);
                    break;
                case GameType.GameS2W2_P:
                    game.GetComponent<GameSpin2>().RandBet(section, randomChip, button);
                    break;
                case GameType.DOUBLE_CHANCE_P:
                    game.GetComponent<GameDC>().RandBet(section, randomChip, button);
                    break;


            }
        }
    }
	
	/// <summary>
	/// Left-side random clear reaches four game types, including GameJJ and GameS2W_P.
	/// </summary>
	public void OnClearLeftRandom()
    {
        if (game != null)
        {
            switch (gameType)
            {
                case GameType.JEETO:
                    game.GetComponent<Game>().OnClearLeftRandom();
                break;
                case GameType.DOUBLE_CHANCE_P:
                    game.GetComponent<GameDC>().OnClearLeftRandom();
                break;
                case GameType.GameS2W_P:
                    game.GetComponent<GameSpinPrint>().OnClearLeftRandom();
                    break;
                case GameType.GameJJ:
                    game.GetComponent<GameJoker>().OnClearLeftRandom();
                    break;
            }
        }
    }

    /// <summary>
    /// Right-side random clear exists only for JEETO and DOUBLE_CHANCE_P.
    /// </summary>
    public void OnClearRightRandom()
    {
        if (game != null)
        {
            switch (gameType)
            {
                case GameType.JEETO:
                    game.GetComponent<Game>().OnClearRightRandom();
                break;
                case GameType.DOUBLE_CHANCE_P:
                    game.GetComponent<GameDC>().OnClearRightRandom();
                break;
            }
        }
    }

	

    /// <summary>
    /// Shows or hides the two panels and sets the Login button-holder background to match the login
    /// state.
    /// </summary>
    public void RestLoginAndLobby(bool enableLogin, bool enableLobby)
    {
        EnableLogin(enableLogin);
        EnableLobby(enableLobby);
        Instance.login.GetComponent<Login>().EnableBtnHolderBg(enableLogin);
    }

    public void EnableLogin(bool enable)
    {
        login.SetActive(enable);
    }

    public void EnableLobby(bool enable)
    {
        lobby.SetActive(enable);
    }

    public void EnableHeader(bool enable)
    {
        header.SetActive(enable);
    }

    /// <summary>
    /// Title shown on the game tab. Both spin types share one name and the three roulette types
    /// share another; NO_GAME returns an empty string.
    /// </summary>
    string GameName()
    {
        string name = string.Empty;
        switch (gameType)
        {
            case GameType.GameS2W_P:
            case GameType.GameS2W2_P:
                name = "SPIN2WIN";
	                break;
            case GameType.JEETO:
                name = "TRIPLE CHANCE TIMER";  
                break;
            case GameType.DOUBLE_CHANCE_P:
                name = "DOUBLE CHANCE TIMER";
                break;
            case GameType.GameJJ:
                name = "JEETO JOKER";
                break;
            case GameType.RT1:
            case GameType.RT2:
            case GameType.RT3:
                name = "ROULETTE";
                break;
            case GameType.LC12:
                name = "LUCKY 3 MIN";
                break;
        }
        return name;
    }

    /// <summary>
    /// Has no type check, so it requires the loaded game to carry a GameLC12 component; any other
    /// game makes the call throw.
    /// </summary>
    public void StartLCSPin(string luckyNo, int totalWon, int powerSpinValue)
    {
        game.GetComponent<GameLC12>().StartLCSpin(luckyNo, totalWon, powerSpinValue);
    }
    /// <summary>
    /// With lobby true it shows the lobby state; with false it shows the game tab. The game-tab
    /// branches disable the lobby tab's button, set the title from GameName and call
    /// Header.SwitchGame with the current type. The password button is enabled only in the lobby,
    /// and frontPanel follows the lobby flag for every type.
    /// </summary>
    public void SwitchTab(bool lobby)
    {
        switch (Instance.gameType)
        {
            // The default branch handles JEETO and also NO_GAME. Its game-tab path reads the Game
            // component, so that path needs a loaded Game.
            default:
                if (lobby)
                {
                    bulletinBoard.GetComponent<BulletinBoard>().Enable(true);
                    header.GetComponent<Header>().ClaimPopup.gameObject.SetActive(false);
                    SwapLobbyTabSprite(true);
                    SwapTCTabSprite(false);
                    lobbyTab.SetActive(true);
                    header.GetComponent<Header>().ToggleLoobyFontOpacity(false);
                    EnableWinLabel(false);

                    // Lobby and game states use two different text colours, given as 0 to 255 RGBA
                    // channels.
                    lobbyText.color = new Color32(73, 29, 1, 255);
                    EnablePasswordButton(true);
                }
                else
                {
                    bulletinBoard.GetComponent<BulletinBoard>().Enable(false);
                    header.GetComponent<Header>().ClaimPopup.gameObject.SetActive(true);
                    lobbyTab.GetComponent<Button>().interactable = false;
                    lobbyText.color = new Color32(68, 48, 11, 255);
                    SwapLobbyTabSprite(false);
                    SwapTCTabSprite(true);
                    lobbyTab.SetActive(true);
                    tripleChanceTab.SetActive(true);

                    // Each time the game tab opens, the right panel switch goes back to index 0.
                    game.GetComponent<Game>().rightPanel.GetComponent<tripleNumberPanelSwitch>().Switch(0);
                    header.GetComponent<Header>().ToggleLoobyFontOpacity(true);
                    GameNameTxt.text = GameName();
                    EnablePasswordButton(false);
                    header.GetComponent<Header>().SwitchGame(gameType);
                        
                }
                break;
            // Spin games use two header children: child 0 is shown in both states, while child 1
            // is shown only on the game tab.
            case GameType.GameS2W_P:
            case GameType.GameS2W2_P:
                if (lobby)
                {
                    bulletinBoard.GetComponent<BulletinBoard>().Enable(true);
                    SwapLobbyTabSprite(true);
                    SwapTCTabSprite(false);
                    header.transform.GetChild(0).gameObject.SetActive(true);
                    header.transform.GetChild(1).gameObject.SetActive(false);
                    EnableWinLabel(false);
                    
                    lobbyText.gameObject.SetActive(true);
                    lobbyText.gameObject.SetActive(false);

                    EnablePasswordButton(true);
                }
                else
                {
                    // Clears the previous result text as the spin game tab opens; GetResultTxt
                    // picks the spin script's Result label.
                    GetResultTxt().text = String.Empty;
                    header.transform.GetChild(0).gameObject.SetActive(true);
                    header.transform.GetChild(1).gameObject.SetActive(true);
                    bulletinBoard.GetComponent<BulletinBoard>().Enable(false);
                    lobbyTab.GetComponent<Button>().interactable = false;
                    lobbyText.gameObject.SetActive(false);
                    lobbyText.gameObject.SetActive(true);
                    SwapLobbyTabSprite(false);
                    SwapTCTabSprite(true);
                    lobbyTab.SetActive(true);
                    tripleChanceTab.SetActive(true);
                    GameNameTxt.text = GameName();
                    EnablePasswordButton(false);
                    header.GetComponent<Header>().SwitchGame(gameType);
                }
                break;
            // DOUBLE_CHANCE_P shows the lobby label only on the game tab and hides it in the
            // lobby.
            case GameType.DOUBLE_CHANCE_P:
                if (lobby)
                {
                    bulletinBoard.GetComponent<BulletinBoard>().Enable(true);
                    SwapLobbyTabSprite(true);
                    SwapTCTabSprite(false);
                    lobbyTab.SetActive(true);
                    EnableWinLabel(false);

                    lobbyText.gameObject.SetActive(false);
                    EnablePasswordButton(true);
                }
                else
                {
                    bulletinBoard.GetComponent<BulletinBoard>().Enable(false);
                    lobbyTab.GetComponent<Button>().interactable = false;
                    lobbyText.gameObject.SetActive(true);
                    SwapLobbyTabSprite(false);
                    SwapTCTabSprite(true);
                    lobbyTab.SetActive(true);
                    tripleChanceTab.SetActive(true);
                    GameNameTxt.text = GameName();
                    EnablePasswordButton(false);
                    header.GetComponent<Header>().SwitchGame(gameType);
                }
                break;
            // In the lobby state GameJJ leaves the bulletin board and lobby tab untouched and only
            // swaps sprites, hides the win label and enables the password button.
            case GameType.GameJJ:
                if (lobby)
                {
                    SwapLobbyTabSprite(true);
                    SwapTCTabSprite(false);
                    EnableWinLabel(false);
                    EnableWinLabel(false);
                    EnablePasswordButton(true);
                }
                else
                {
                    EnablePasswordButton(false);
                    bulletinBoard.GetComponent<BulletinBoard>().Enable(false);
                    lobbyTab.GetComponent<Button>().interactable = false;
                    SwapLobbyTabSprite(false);
                    SwapTCTabSprite(true);
                    lobbyTab.SetActive(true);
                    tripleChanceTab.SetActive(true);
                    GameNameTxt.text = GameName();
                    header.GetComponent<Header>().SwitchGame(gameType);
                }
                break;
            // All three roulette types share this branch, and the lobby label stays visible in
            // both states.
            case GameType.RT3:
            case GameType.RT2:
            case GameType.RT1:
                if (lobby){
                    SwapLobbyTabSprite(true);
                    SwapTCTabSprite(false);
                    EnableWinLabel(false);

                    lobbyText.gameObject.SetActive(true);
                    EnablePasswordButton(true);
                }
                else
                {
                    EnablePasswordButton(false);
                    bulletinBoard.GetComponent<BulletinBoard>().Enable(false);
                    lobbyTab.GetComponent<Button>().interactable = false;
                    lobbyText.gameObject.SetActive(true);
                    SwapLobbyTabSprite(false);
                    SwapTCTabSprite(true);
                    lobbyTab.SetActive(true);
                    tripleChanceTab.SetActive(true);
                    GameNameTxt.text = GameName();
                    header.GetComponent<Header>().SwitchGame(gameType);
                }
                break;
            // LC12 follows the same steps as GameJJ in both states.
            case GameType.LC12:
                if (lobby)
                {
                    SwapLobbyTabSprite(true);
                    SwapTCTabSprite(false);
                    EnableWinLabel(false);
                    EnableWinLabel(false);
                    EnablePasswordButton(true);
                }
                else
                {
                    EnablePasswordButton(false);
                    bulletinBoard.GetComponent<BulletinBoard>().Enable(false);
                    lobbyTab.GetComponent<Button>().interactable = false;
                    SwapLobbyTabSprite(false);
                    SwapTCTabSprite(true);
                    lobbyTab.SetActive(true);
                    tripleChanceTab.SetActive(true);
                    GameNameTxt.text = GameName();
                    header.GetComponent<Header>().SwitchGame(gameType);
                }
                break;
        }
        frontPanel.SetActive(lobby);
    }

    /// <summary>
    /// The lobby tab and the game tab share the same two sprites, so one tab is shown enabled while
    /// the other is shown disabled.
    /// </summary>
    public void SwapLobbyTabSprite(bool enable)
    {
        if (enable)
        {
            lobbyTab.GetComponent<Image>().sprite = tabEnableSprite;
        }
        else
        {
            lobbyTab.GetComponent<Image>().sprite = tabDisableSprite;
        }
    }

    public void SwapTCTabSprite(bool enable)
    {
        if (enable)
        {
            tripleChanceTab.GetComponent<Image>().sprite = tabEnableSprite;
        }
        else
        {
            tripleChanceTab.GetComponent<Image>().sprite = tabDisableSprite;
        }
    }

    /// <summary>
    /// Always goes through the Game component's info panel whatever the type, so a game without a
    /// Game component makes this throw.
    /// </summary>
    public void OnRulesPressed()
    {
        if (game != null)
        {
            game.GetComponent<Game>().infoPanel.GetComponent<InfoPanel>().OnRulesPressed();
        }
    }

    public void OnPayCheckPressed()
    {
        if (game != null)
        {
            game.GetComponent<Game>().infoPanel.GetComponent<InfoPanel>().OnPayCheckPressed();
        }
    }

    /// <summary>
    /// Both branches call the same method on infoPanel, which already resolves the panel for the
    /// current type; useDate is passed through unchanged.
    /// </summary>
    public void OnHistoryPressed(bool useDate = false)
    {
        if (game != null)
        {
            switch (gameType)
            {
                default:
                    infoPanel.GetComponent<InfoPanel>().OnHistoryPressed(useDate);
                    break;
                case GameType.RT3:
                case GameType.RT2:
                case GameType.RT1:
                    infoPanel.GetComponent<InfoPanel>().OnHistoryPressed(useDate);
                    break;
            }
        }
    }

    /// <summary>
    /// As with history, every type reaches the same InfoPanel call through the per-type infoPanel
    /// property.
    /// </summary>
    public void OnInfoPressed()
    {
        if (game != null)
        {
            switch (gameType)
            {
                default:
                infoPanel.GetComponent<InfoPanel>().OnInfoPressed();
                    break;
                case GameType.RT3:
                case GameType.RT2:
                case GameType.RT1:
                    infoPanel.GetComponent<InfoPanel>().OnInfoPressed();
                    break;
            }
            
        }
    }

    /// <summary>
    /// If infoPanel resolves to null for the current type, the GetComponent call throws.
    /// </summary>
    public void OnCloseInfoDialog()
    {
        if (game != null)
        {
            infoPanel.GetComponent<InfoPanel>().OnCloseInfoDialog();
        }
    }
	
	/// <summary>
	/// Single bet container setup exists only for JEETO and DOUBLE_CHANCE_P.
	/// </summary>
	void InitSingleBetContainer()
    {
        if (game != null)
        {
            switch (gameType)
            {
                case GameType.JEETO:
                    game.GetComponent<Game>().InitSingleBetContainer();
                    break;
                case GameType.DOUBLE_CHANCE_P:
                    game.GetComponent<GameDC>().InitSingleBetContainer();
                    break;

            }
        }
    }

    /// <summary>
    /// Double bet container setup for the same two types.
    /// </summary>
    void InitDoubleBetContainer()
    {
        if (game != null)
        {
            switch (gameType)
            {
                case GameType.JEETO:
                    game.GetComponent<Game>().InitDoubleBetContainer();
                    break;
                case GameType.DOUBLE_CHANCE_P:
                    game.GetComponent<GameDC>().InitDoubleBetContainer();
                    break;
            }
        }
    }

    /// <summary>
    /// Triple bet setup has no type switch and always reads the Game component.
    /// </summary>
    void InitTripleBetContainer()
    {
        if (game != null)
        {
            game.GetComponent<Game>().InitTripleBetContainer();
        }
    }
	

    /// <summary>
    /// Seat lookup is forwarded only for JEETO and DOUBLE_CHANCE_P; every other type, or no game,
    /// gives null.
    /// </summary>
    public GameObject GetSeatBySeatNo(string seatNo)
    {
        GameObject temp = null;
        if (game != null)
        {
            switch (gameType)
            {
                case GameType.JEETO:
                    temp = game.GetComponent<Game>().GetSeatBySeatNo(seatNo);
                    break;
                case GameType.DOUBLE_CHANCE_P:
                    temp = game.GetComponent<GameDC>().GetSeatBySeatNo(seatNo);
                    break;
            }
        }
        return temp;
    }

    /// <summary>
    /// Enabled in lobby states and disabled on game tabs by SwitchTab.
    /// </summary>
    public GameObject bulletinBoard;

    public GameObject popUpMsg;

    /// <summary>
    /// Writes the message into the first child's Text and hides the popup 2 seconds later. Each
    /// call schedules its own hide: a second message shown 1 second after the first disappears
    /// after 1 second, when the first timer fires.
    /// </summary>
    public void ShowMsgPopUp(string data)
    {
        popUpMsg.SetActive(true);
        popUpMsg.transform.GetChild(0).GetComponent<Text>().text = data;
        // Invoke finds the target by its name string, so renaming hideMsgPopUp would stop the
        // popup from hiding without any compiler error.
        Invoke("hideMsgPopUp", 2);
    }

    private void hideMsgPopUp() {
        popUpMsg.SetActive(false);
    }

    public void PopulatePaySlip(ISFSArray betPaySlips, int section)
    {
    }


    /// <summary>
    /// Argument order differs by script. JEETO gets t, d, s reversed, so s=1, d=2, t=3 reaches Game
    /// as 3, 2, 1. The roulette scripts get s, d, t in order. Spin, DOUBLE_CHANCE_P and GameJJ take
    /// only the number and total, and LC12 has no case.
    /// </summary>
    public void HighlightWonNumber(String number, int totalWon, int s, int d, int t)
    {
        if (game != null)
        {
            switch (Instance.gameType)
            {
                case GameType.JEETO:
                    game.GetComponent<Game>().HighlightWonNumber(number, totalWon, t,d,s);
                    break;
                case GameType.GameS2W_P:
                    game.GetComponent<GameSpinPrint>().HighlightWonNumber(number, totalWon);
                    break;
                case GameType.GameS2W2_P:
                    game.GetComponent<GameSpin2>().HighlightWonNumber(number, totalWon);
                    break;
                case GameType.DOUBLE_CHANCE_P:
                    game.GetComponent<GameDC>().HighlightWonNumber(number, totalWon);
                    break;
                case GameType.GameJJ:
                    game.GetComponent<GameJoker>().HighlightWonNumber(number, totalWon);
                    break;
                case GameType.RT1:
                    game.GetComponent<GameR>().HighLightWonNumber(number, totalWon, s, d, t);
                    break;
               case GameType.RT2:
                    game.GetComponent<GameR2>().HighLightWonNumber(number, totalWon, s, d, t);
                    break;
                case GameType.RT3:
                    game.GetComponent<GameR3>().HighLightWonNumber(number, totalWon, s, d, t);
                    break;
            }


        }
    }

    /// <summary>
    /// The sprite and the Button's interactable state both follow the same flag, so the key always
    /// looks the way it behaves.
    /// </summary>
    public void EnablePasswordButton(bool enable)
    {
        if (enable)
        {
            keyBtn.GetComponent<Image>().sprite = pwdEnable;
        }
        else
        {
            keyBtn.GetComponent<Image>().sprite = pwdDisable;
        }

        keyBtn.GetComponent<Button>().interactable = enable;

    }

    /// <summary>
    /// Only GameS2W_P and RT3 have a bet switch; every other type ignores the call.
    /// </summary>
    public void SwitchBet(bool enable)
    {
        if (game != null)
        {
            switch (gameType)
            {
                case GameType.GameS2W_P:
                    game.GetComponent<GameSpinPrint>().SwitchBet(enable);
                    break;
                case GameType.RT3:
                    game.GetComponent<GameR3>().SwitchBet(enable);
                    break;
            }
        }
    }
    /// <summary>
    /// All nine game types take the button id and flag; this is one of the few forwarders with a
    /// case for every type.
    /// </summary>
    public void EnablePlayButton(ButtonType bttonType, bool enable)
    {
        if (game != null)
        {
            switch (Instance.gameType)
            {
                case GameType.JEETO:
                    game.GetComponent<Game>().EnablePlayButton(bttonType, enable);
                    break;
                case GameType.GameS2W_P:
                    game.GetComponent<GameSpinPrint>().EnablePlayButton(bttonType, enable);
                    break;
                case GameType.GameS2W2_P:
                    game.GetComponent<GameSpin2>().EnablePlayButton(bttonType, enable);
                    break;
                case GameType.DOUBLE_CHANCE_P:
                    game.GetComponent<GameDC>().EnablePlayButton(bttonType, enable);
                    break;
                case GameType.GameJJ:
                    game.GetComponent<GameJoker>().EnablePlayButton(bttonType, enable);
                    break;
                case GameType.RT1:
                    game.GetComponent<GameR>().EnablePlayButton(bttonType, enable);
                    break;
                case GameType.RT2:
                    game.GetComponent<GameR2>().EnablePlayButton(bttonType, enable);
                    break;
                case GameType.RT3:
                    game.GetComponent<GameR3>().EnablePlayButton(bttonType, enable);
                    break;
                case GameType.LC12:
                    game.GetComponent<GameLC12>().EnablePlayButton(bttonType, enable);
                    break;
            }
        }
    }

    /// <summary>
    /// Only JEETO has a double button, and it is reached through SwitchDoubleBtn.
    /// </summary>
    public void SwitchDouble(bool s)
    {
        if (game != null)
        {
            switch (Instance.gameType)
            {
                case GameType.JEETO:
                    game.GetComponent<Game>().SwitchDoubleBtn(s);
                    break;
            }
        }
    }

    /// <summary>
    /// The info animation exists only on the JEETO and DOUBLE_CHANCE_P scripts.
    /// </summary>
    public void EnableInfoAnimation(bool enable)
    {
        if (game != null)
        {
            switch (Instance.gameType)
            {
                case GameType.JEETO:
                    game.GetComponent<Game>().EnableInfoAnimation(enable);
                    break;
                case GameType.DOUBLE_CHANCE_P:
                    game.GetComponent<GameDC>().EnableInfoAnimation(enable);
                    break;
            }
        }
    }

    /// <summary>
    /// RT1 and RT3 have cases that do nothing, so of the roulette types only RT2 receives the flag.
    /// </summary>
    public void EnableWinLabel(bool enable)
    {
        if (game != null)
        {
            switch (Instance.gameType)
            {
                case GameType.JEETO:
                    game.GetComponent<Game>().EnableWinLabel(enable);
                    break;
                case GameType.GameS2W_P:
                    game.GetComponent<GameSpinPrint>().EnableWinLabel(enable);
                    break;
                case GameType.GameS2W2_P:
                    game.GetComponent<GameSpin2>().EnableWinLabel(enable);
                    break;
                case GameType.DOUBLE_CHANCE_P:
                    game.GetComponent<GameDC>().EnableWinLabel(enable);
                    break;
                case GameType.GameJJ:
                    game.GetComponent<GameJoker>().EnableWinLabel(enable);
                    break;
                case GameType.RT1:
        
                    break;
                case GameType.RT2:
                    game.GetComponent<GameR2>().EnableWinLabel(enable);
                    break;
                case GameType.RT3:
        
                    break;
                case GameType.LC12:
                    game.GetComponent<GameLC12>().EnableWinLabel(enable);
                    break;
            }
        }
    }

    /// <summary>
    /// bonus reaches only GameJJ and LC12, and time reaches every non-roulette script. The roulette
    /// scripts always get an empty string instead of the time. Defaults are a bonus of 1 and an
    /// empty time.
    /// </summary>
    public void UpdateGamePlayHistory(int index,string data,int bonus=1,string time="")
    {
        if (game != null)
        {
            switch (Instance.gameType)
            {
                case GameType.JEETO:
                    game.GetComponent<Game>().UpdateGamePlayHistory(index,data,time);
                    break; 
                    case GameType.GameS2W_P:
                    game.GetComponent<GameSpinPrint>().UpdateGamePlayHistory(index,data,time);
                break;
                    case GameType.GameS2W2_P:
                    game.GetComponent<GameSpin2>().UpdateGamePlayHistory(index,data,time);
                break;
                case GameType.DOUBLE_CHANCE_P:
                    game.GetComponent<GameDC>().UpdateGamePlayHistory(index,data,time);
                break;
                case GameType.GameJJ:
                    game.GetComponent<GameJoker>().UpdateGamePlayHistory(index,data,bonus,time);
                break;
                case GameType.RT1:
                    game.GetComponent<GameR>().UpdateGamePlayHistory(index, data,string.Empty);
                    break;
                case GameType.RT2:
                    game.GetComponent<GameR2>().UpdateGamePlayHistory(index, data, string.Empty);
                    break;
                case GameType.RT3:
                    game.GetComponent<GameR3>().UpdateGamePlayHistory(index, data, string.Empty);
                    break;
                case GameType.LC12:
                    game.GetComponent<GameLC12>().UpdateGamePlayHistory(index, data,bonus, time);
                    break;
            }
        }
    }

    /// <summary>
    /// Unity's Destroy takes effect at the end of the frame and the field is not cleared. After
    /// that frame the reference compares equal to null, so null-guarded forwarders do nothing until
    /// OnDownloadSuccess assigns the new game. The `this.` prefix is needed because the parameter
    /// shadows the property.
    /// </summary>
    public void SwitchGame(GameType gameType)
    {
        // destroy current game 
        if(game!=null)
            Destroy(game);
        this.gameType = gameType;

        StartCoroutine(WaitForSceneLoad(gameType));

    }

    /// <summary>
    /// Receives the loaded game from AssetLoader. When the Game90 scene is loaded, the first child
    /// of each root Canvas replaces it, and the last matching Canvas wins. The object is then
    /// attached to the shell Canvas, stretched, initialised, shown and placed first. After that,
    /// highlights are reset, the game tab is opened and GameController is told to listen and
    /// request a spawn.
    /// </summary>
    public void OnDownloadSuccess(GameObject game)
    {

        Debug.Log("OnDownloadSuccess: " + game);
        this.game = game;
        
        Scene scene = SceneManager.GetSceneByName("Game90");
        if (scene.isLoaded)
        {

            GameObject[] objs = scene.GetRootGameObjects();

            foreach (GameObject obj in objs)
            {

                // check if current game object is canvas
                Canvas canv = obj.GetComponent<Canvas>();

                if (canv != null && obj.transform.childCount > 0)
                {
                    
                    this.game = obj.transform.GetChild(0).gameObject;
                    
                }
            }

        }
        // GameObject.Find returns an active object named "Canvas". SetParent keeps the world
        // position by default, which is why the layout is reset right after.
        this.game.transform.SetParent(GameObject.Find("Canvas").transform);

    
        // Zero offsets stretch the game to fill its anchors in the new parent, and scale 1 undoes
        // any scale carried over from the old hierarchy.
        this.game.transform.GetComponent<RectTransform>().offsetMin = new Vector2(0,0);   
        this.game.transform.GetComponent<RectTransform>().offsetMax = new Vector2(0,0);   
        this.game.transform.GetComponent<RectTransform>().transform.position = new Vector3(0,0,0);
        this.game.GetComponent<RectTransform>().localScale = new Vector3(1,1,1);   

        // Moving the world position also moves the anchored position and so changes the offsets;
        // zeroing them again after the move restores the full-stretch layout.
        this.game.transform.GetComponent<RectTransform>().offsetMin = new Vector2(0,0);   
        this.game.transform.GetComponent<RectTransform>().offsetMax = new Vector2(0,0);   

        // Init runs after `game` and gameType are both set and before the object is activated and
        // shown.
        InitGame();

         this.game.SetActive(true);

         // The first sibling is drawn first under the Canvas, so shell UI added later stays on top
         // of the game.
         this.game.transform.SetAsFirstSibling();
        
        
        // Needs `game` to be assigned already, because the highlight property reads it.
        ResetHighlight();

        GameController controller = GameObject.Find("Main Camera").GetComponent<GameController>();
        // SwitchTab(false) reads GameName and may read the Game component, so it has to follow
        // InitGame.
        UIManager.Instance.SwitchTab(false);
        // Listeners are added before the spawn request, so a reply to the request finds its
        // handlers in place.
        controller.AddListener();
        controller.SendSpawnRequest();
        
        GameActive = true;
            
        gameLoader.SetActive(false);
        Debug.Log("Game Loaded");
       
    }

    /// <summary>
    /// Set true once a game has finished loading.
    /// </summary>
    bool GameActive = false;

    /// <summary>
    /// Calls the loaded script's Init; only the JEETO script receives the game type.
    /// </summary>
    private void InitGame()
    {
        switch (gameType)
        {
            case GameType.JEETO:
                game.GetComponent<Game>().Init(gameType);
                break;
            case GameType.GameS2W_P:
                game.GetComponent<GameSpinPrint>().Init();
            break;
            case GameType.GameS2W2_P:
                game.GetComponent<GameSpin2>().Init();
            break;
            case GameType.DOUBLE_CHANCE_P:
                game.GetComponent<GameDC>().Init();
                break;
            case GameType.GameJJ:
                game.GetComponent<GameJoker>().Init();
                break;
           case GameType.RT1:
                game.GetComponent<GameR>().Init();
                break;
            case GameType.RT2:
                game.GetComponent<GameR2>().Init();
                break;
            case GameType.RT3:
                game.GetComponent<GameR3>().Init();
                break;
            case GameType.LC12:
                game.GetComponent<GameLC12>().Init();
                break;
        }

    }

    

    /// <summary>
    /// Highlight and HighLightJJ are different components, so GameJJ is handled separately.
    /// GameS2W2_P, the roulette types and LC12 have no reset here.
    /// </summary>
    public void ResetHighlight()
    {
        switch (gameType)
        {
            case GameType.JEETO:
            case GameType.GameS2W_P:
            case GameType.DOUBLE_CHANCE_P:
                Instance.highlight.GetComponent<Highlight>().Reset();
                break;
            case GameType.GameJJ:
                Instance.highlight.GetComponent<HighLightJJ>().Reset();
                break;
     
        }
     
    }

    /// <summary>
    /// Update reads this to drive the loader's progress; it is only used while set and not yet
    /// done.
    /// </summary>
    AsyncOperation sceneLoadAsync;

    /// <summary>
    /// Maps the type to an asset bundle name and a scene name and picks the wheel spin clip. It
    /// then waits frame by frame until AssetLoader reports its bundles ready and runs DownloadAsset
    /// as a nested coroutine. firstRun is set only after that coroutine ends.
    /// </summary>
    IEnumerator WaitForSceneLoad(GameType gameType)
    {
        string sceneName = string.Empty;
        string assetBundleName = string.Empty;
        switch (gameType)
        {
            case GameType.GameS2W_P:
            assetBundleName = "stw1";
            sceneName = "GameS2WPrint";
            // Each case also chooses the spin sound; GameS2W2_P, JEETO and DOUBLE_CHANCE_P share
            // one clip.
            GameController.Instance.wheelSpinSound.clip = AudioManager.Instance.wheelFD;
            break;
            case GameType.GameS2W2_P:
            assetBundleName = "stw2";
            sceneName = "GameS2W2Print";
            GameController.Instance.wheelSpinSound.clip = AudioManager.Instance.wheelSoundClipTC;
            break;
            case GameType.JEETO:
            assetBundleName = "tc1";
            sceneName = "Game90";
            GameController.Instance.wheelSpinSound.clip = AudioManager.Instance.wheelSoundClipTC;
            break;
            case GameType.DOUBLE_CHANCE_P:
            assetBundleName = "dc1";
            GameController.Instance.wheelSpinSound.clip = AudioManager.Instance.wheelSoundClipTC;
            sceneName = "GameDC";
            break;
            case GameType.GameJJ:
            assetBundleName = "jj1";
            sceneName = "GameJJ_PS";
            GameController.Instance.wheelSpinSound.clip = AudioManager.Instance.wheelSoundClipJJ;
            break;
            case GameType.RT1:
            assetBundleName = "rt1";
            sceneName = "GameR";
            GameController.Instance.wheelSpinSound.clip = AudioManager.Instance.wheelR;
            break;
            case GameType.RT2:
            assetBundleName = "rt2";
            sceneName = "GameR2";
            GameController.Instance.wheelSpinSound.clip = AudioManager.Instance.wheelR2;

            break;
            case GameType.RT3:
            assetBundleName = "rt3";
            sceneName = "GameR3";
            GameController.Instance.wheelSpinSound.clip = AudioManager.Instance.wheelR3;

            break;
            case GameType.LC12:
                      GameController.Instance.wheelSpinSound.clip = AudioManager.Instance.spinLC12;

            sceneName = "GameLC12";
            assetBundleName = "lc12_1";

            break;
        }


        GameController gameController = GameObject.Find("Main Camera").GetComponent<GameController>();


        // Assigns the parameter to the property again, which keeps the two in step even if the
        // property changed while the coroutine was starting.
        this.gameType = gameType;
        while (AssetLoader.Instance.assetBundleReady==false) yield return null;
        yield return StartCoroutine(AssetLoader.Instance.DownloadAsset(assetBundleName, sceneName));

        firstRun = true;
        
    }

    /// <summary>
    /// Does nothing if the scene is not loaded. Otherwise `game` is moved under the scene's root
    /// Canvas, and the last one wins when there are several. It then belongs to that scene and goes
    /// when UnloadSceneAsync removes the scene's objects. `game` must be set whenever such a Canvas
    /// exists.
    /// </summary>
    public void UnloadGameScene(string sceneName)
    {
        Scene scene = SceneManager.GetSceneByName(sceneName);
        if (scene.isLoaded)
        {

            GameObject[] objs = scene.GetRootGameObjects();

            foreach (GameObject obj in objs)
            {

                // check if current game object is canvas
                Canvas canv = obj.GetComponent<Canvas>();

                if (canv != null)
                {
                    game.transform.SetParent(canv.transform);
                    
                }
            }
            SceneManager.UnloadSceneAsync(scene);
        }
    }

    public void AutoClaimT()
    {
    }

    public void SendAutoClaimRequest()
    {
    }

    /// <summary>
    /// Status text reaches all nine game types and is guarded against a missing game.
    /// </summary>
    public void UpdateStatusMsg(String msg)
    {
        if (game != null)
        {
            switch (gameType)
            {
                case GameType.JEETO:
                    game.GetComponent<Game>().UpdateStatusMsg(msg);
                    break;
                case GameType.GameS2W_P:
                    game.GetComponent<GameSpinPrint>().UpdateStatusMsg(msg);
                    break;
                case GameType.GameS2W2_P:
                    game.GetComponent<GameSpin2>().UpdateStatusMsg(msg);
                    break;
                case GameType.DOUBLE_CHANCE_P:
                    game.GetComponent<GameDC>().UpdateStatusMsg(msg);
                    break;
                case GameType.GameJJ:
                    game.GetComponent<GameJoker>().UpdateStatusMsg(msg);
                    break;
                case GameType.RT1:
                    game.GetComponent<GameR>().UpdateStatusMsg(msg);
                    break;
                case GameType.RT2:
                    game.GetComponent<GameR2>().UpdateStatusMsg(msg);
                    break;
                case GameType.RT3:
                    game.GetComponent<GameR3>().UpdateStatusMsg(msg);
                    break;
                case GameType.LC12:
                    game.GetComponent<GameLC12>().UpdateStatusMsg(msg);
                    break;
            }
        }
    }

    /// <summary>
    /// No null guard, so `game` must be loaded for the five covered types. GameS2W2_P and the
    /// roulette types are ignored.
    /// </summary>
    public void UpdateHID(String id)
    {

        switch (gameType)
        {
            case GameType.JEETO:
                game.GetComponent<Game>().txtRoomID.text = id;
                break;
            case GameType.DOUBLE_CHANCE_P:
                game.GetComponent<GameDC>().txtRoomID.text = id;
                break;
            case GameType.GameS2W_P:
                game.GetComponent<GameSpinPrint>().txtRoomID.text = id;
                break;
            case GameType.GameJJ:
                game.GetComponent<GameJoker>().txtRoomID.text = id;
                break;
            case GameType.LC12:
                game.GetComponent<GameLC12>().txtRoomID.text = id;
                break;
        }
    
    }

    /// <summary>
    /// Play-for amount exists only for JEETO and DOUBLE_CHANCE_P, and there is no null guard.
    /// </summary>
    public void UpdatePlayForChips(String chips)
    {
        switch (gameType)
        {
            case GameType.JEETO:
                game.GetComponent<Game>().UpdatePlayForChips(chips);
                break;
            case GameType.DOUBLE_CHANCE_P:
                game.GetComponent<GameDC>().UpdatePlayForChips(chips);
                break;
        }
    }

    /// <summary>
    /// Requires a GameJoker component on the loaded game; it is not checked against gameType.
    /// </summary>
    public void GetJokerResult(String number)
    {
        game.GetComponent<GameJoker>().UpdateResult(number);
    }
        
    /// <summary>
    /// Unlike winTxt, this covers LC12 but not GameS2W2_P or the roulette types, and has no null
    /// guard.
    /// </summary>
    public void UpdateWonChips(String chips)
    {
        switch (gameType)
        {
            case GameType.JEETO:
                game.GetComponent<Game>().UpdateWonChips(chips);
                break;
            case GameType.GameS2W_P:
                game.GetComponent<GameSpinPrint>().UpdateWonChips(chips);
                break;
            case GameType.DOUBLE_CHANCE_P:
                game.GetComponent<GameDC>().UpdateWonChips(chips);
                break;
            case GameType.GameJJ:
                game.GetComponent<GameJoker>().UpdateWonChips(chips);
                break;
            case GameType.LC12:
                game.GetComponent<GameLC12>().UpdateWonChips(chips);
                break;
        }
    }

    /// <summary>
    /// For RT1 and RT3 it returns the parent object of the winning-number image. RT2 has a case
    /// that leaves the result null.
    /// </summary>
    public GameObject GetWinImageTray
    {
        get {
            GameObject temp = null;
            switch (gameType)
            {
                case GameType.RT1:
                    temp = game.GetComponent<GameR>().winNumberI.transform.parent.gameObject;
                break;
                case GameType.RT2:
                break;
                case GameType.RT3:
                    temp = game.GetComponent<GameR3>().winNumberI.transform.parent.gameObject;
                break;
            }
            return temp;
        }
    }	

    /// <summary>
    /// The default branch covers JEETO, GameJJ, LC12 and NO_GAME and reads the Game component, so
    /// those types need a loaded Game. There is no null guard on `game`.
    /// </summary>
    public Text GetResultTxt()
    {
        Text temp = null;
        switch (gameType)
        {
            default:
                temp = game.GetComponent<Game>().Result;
                break;
            case GameType.GameS2W_P:
                temp = game.GetComponent<GameSpinPrint>().Result;
                break;
            case GameType.GameS2W2_P:
                temp = game.GetComponent<GameSpin2>().Result;
                break;
            case GameType.DOUBLE_CHANCE_P:
                temp = game.GetComponent<GameDC>().Result;
                break;
            case GameType.RT1:
                temp = game.GetComponent<GameR>().Result;
                break;
            case GameType.RT2:
                temp = game.GetComponent<GameR2>().Result;
                break;
            case GameType.RT3:
                temp = game.GetComponent<GameR3>().Result;
                break;

        }
        return temp;
    }

    public GameObject alertDialog;

    /// <summary>
    /// The text is set before activation, so the dialog never shows an old message.
    /// </summary>
    public void ShowAlertDialog(String message)
    {
        alertDialog.GetComponent<AlertDialog>().SetText(message);
        alertDialog.SetActive(true);
    }

    string dataPath;

    /// <summary>
    /// Parses the input as a long; surrounding whitespace and a sign are accepted. For example,
    /// "12345" sends ticket_id 12345 with cmd claim_ticket as the PRINTER_CLAIM_TICKET extension
    /// request. Input such as "12a", an empty string or a value above long.MaxValue shows
    /// INVALID_CLAIM in the status message instead.
    /// </summary>
    public  void ClaimTicket(String data)
    {

        if (long.TryParse(data, out long ticketId))
        {


            UnityEngine.Debug.Log("Ticket claim request sent");

            SFSObject sfso = new SFSObject();

            sfso.PutLong("ticket_id", ticketId);

            sfso.PutUtfString("cmd", "claim_ticket");

            SFSConnect.Instance.SendExtensionRequest("PRINTER_CLAIM_TICKET", sfso);
        }
        else
        {
            Instance.UpdateStatusMsg(Constants.INVALID_CLAIM);
        }
        
    }
    /// <summary>
    /// The default branch covers JEETO, GameJJ, the roulette types, LC12 and NO_GAME, and fills
    /// outer, middle and inner with their texts. It needs the highlight property to return an
    /// object with a Highlight component. Spin games only show the highlight background, and
    /// DOUBLE_CHANCE_P fills middle and inner and ignores the outer text.
    /// </summary>
    public void HighlightLastWinNumber(string outer, string mid, string inner)
    {
        switch (gameType)
        {
            default:
                highlight.SetActive(true);
                highlight.GetComponent<Highlight>().outerHighlight.SetActive(true);
                highlight.GetComponent<Highlight>().outerHighlight.transform.GetChild(0).GetComponent<Text>().text = outer;
                highlight.GetComponent<Highlight>().midHighlight.SetActive(true);
                highlight.GetComponent<Highlight>().midHighlight.transform.GetChild(0).GetComponent<Text>().text = mid;
                highlight.GetComponent<Highlight>().innerHighlight.SetActive(true);
                highlight.GetComponent<Highlight>().innerHighlight.transform.GetChild(0).GetComponent<Text>().text = inner;
                highlight.GetComponent<Highlight>().frame.SetActive(true);
                break;
            case GameType.GameS2W_P:
                highlight.GetComponent<Highlight>().HighLightBG.SetActive(true);
                break;
            case GameType.GameS2W2_P:
                highlight.GetComponent<Highlight>().HighLightBG.SetActive(true);
                break;
            case GameType.DOUBLE_CHANCE_P:
                highlight.SetActive(true);
                highlight.GetComponent<Highlight>().midHighlight.SetActive(true);
                highlight.GetComponent<Highlight>().midHighlight.transform.GetChild(0).GetComponent<Text>().text = mid;
                highlight.GetComponent<Highlight>().innerHighlight.SetActive(true);
                highlight.GetComponent<Highlight>().innerHighlight.transform.GetChild(0).GetComponent<Text>().text = inner;
                highlight.GetComponent<Highlight>().frame.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// The animator's object is activated before Play, because an Animator on an inactive object
    /// does not play. Only the JEETO branch checks for a missing game.
    /// </summary>
    public void Blink()
    {
        switch (gameType)
        {
            case GameType.JEETO:
                if (game != null)
                {
                    game.GetComponent<Game>().blinkAnimator.gameObject.SetActive(true);
                    game.GetComponent<Game>().blinkAnimator.Play("blinkanim");
                }
                break;
            case GameType.DOUBLE_CHANCE_P:
                game.GetComponent<GameDC>().blinkAnimator.gameObject.SetActive(true);
                game.GetComponent<GameDC>().blinkAnimator.Play("blinkanim");
            break;
        }
    }

    /// <summary>
    /// Moves the particle instance for section 1, 2 or 3 to the parent's world position and plays
    /// it; any other index does nothing.
    /// </summary>
    public void PlayWinPS(Transform parent, int index)
    {
        switch (index)
        {
            case 1:
                section1WinPS.SetActive(true);
                section1WinPS.transform.position = parent.transform.position;
                section1WinPS.GetComponent<ParticleSystem>().Play();
            break;
            case 2:
                section2WinPS.SetActive(true);
                section2WinPS.transform.position = parent.transform.position;
                section2WinPS.GetComponent<ParticleSystem>().Play();
             break;
            case 3:
                section3WinPS.SetActive(true);
                section3WinPS.transform.position = parent.transform.position;
                section3WinPS.GetComponent<ParticleSystem>().Play();
             break;
        }
    }

    /// <summary>
    /// Always uses the Game component, so only a loaded JEETO-style game can show the win dialog.
    /// </summary>
    public void ShowWinDialog()
    {
        if (game != null)
        {
            game.GetComponent<Game>().ShowWinDialog();
        }
    }

    /// <summary>
    /// Closing is forwarded for JEETO, both spin types and DOUBLE_CHANCE_P; other types ignore it.
    /// </summary>
    public void CloseWinDialog()
    {
        if (game != null)
        {
            switch (gameType)
            {
                case GameType.JEETO:
                    game.GetComponent<Game>().CloseWinDialog();
                break;
                case GameType.GameS2W_P:
                    game.GetComponent<GameSpinPrint>().CloseWinDialog();
                break;
                case GameType.GameS2W2_P:
                    game.GetComponent<GameSpin2>().CloseWinDialog();
                break;
                case GameType.DOUBLE_CHANCE_P:
                    game.GetComponent<GameDC>().CloseWinDialog();
                break;
            }
        }
    }

    /// <summary>
    /// LeanTween fades the Image's colour to the target over 0.3 seconds through its RectTransform;
    /// a null image is ignored.
    /// </summary>
    public void UpdateTxtColor(Image text, Color32 color)
    {
        if (text != null)
        {
            LeanTween.color(text.GetComponent<RectTransform>(),color, 0.3f);
            //https://github.com/dentedpixel/LeanTween

        }
    }

    /// <summary>
    /// The wheel component differs by type. JEETO and DOUBLE_CHANCE_P use Wheel with the game type,
    /// both spin types use WheelSTW without it, and GameJJ uses WheelJJ. All of them take the value
    /// before the mode, the reverse of this method's parameters.
    /// </summary>
    public void UpdatePowerModeBeforeSpin(bool powerSpinMode, int powerSpinValue)
    {
        if (game != null)
        {
            switch (gameType)
            {
                case GameType.JEETO:
                    wheel.GetComponent<Wheel>().ShowPowerModeBeforeSpin(powerSpinValue, powerSpinMode, gameType);
                    break;
                case GameType.GameS2W_P: case GameType.GameS2W2_P:
                    wheel.GetComponent<WheelSTW>().ShowPowerModeBeforeSpin(powerSpinValue, powerSpinMode);
                    break;
                case GameType.DOUBLE_CHANCE_P:
                    wheel.GetComponent<Wheel>().ShowPowerModeBeforeSpin(powerSpinValue, powerSpinMode, gameType);
                    break;
                case GameType.GameJJ:
                    wheel.GetComponent<WheelJJ>().ShowPowerModeBeforeSpin(powerSpinValue, powerSpinMode, gameType);
                    break;
            }
        }
    }

    /// <summary>
    /// Only GameS2W2_P of the spin types gets the after-spin update; GameS2W_P has no case here.
    /// </summary>
    public void UpdatePowerModeAfterSpin(bool powerSpinMode, int powerSpinValue)
    {
        if (game != null)
        {
            switch (gameType)
            {
                case GameType.JEETO:
                    wheel.GetComponent<Wheel>().ShowPowerModeAfterSpin(powerSpinValue, powerSpinMode, gameType);
                    break;
                case GameType.GameS2W2_P:
                    wheel.GetComponent<WheelSTW>().ShowPowerModeAfterSpin(powerSpinValue, powerSpinMode);
                    break;
                case GameType.DOUBLE_CHANCE_P:
                    wheel.GetComponent<Wheel>().ShowPowerModeAfterSpin(powerSpinValue, powerSpinMode, gameType);
                    break;
                case GameType.GameJJ:
                    wheel.GetComponent<WheelJJ>().ShowPowerModeAfterSpin(powerSpinValue, powerSpinMode, gameType);
                    break;
            }
        }
    }
    
    /// <summary>
    /// Forwards to each wheel's ShowPowerModeOnReset, with the same type-to-component mapping as
    /// the before-spin update.
    /// </summary>
    public void UpdatePowerModeOnRest(bool powerSpinMode, int powerSpinValue)
    {
        if (game != null)
        {
            switch (Instance.gameType)
            {
                case GameType.JEETO:
                    wheel.GetComponent<Wheel>().ShowPowerModeOnReset(powerSpinValue, powerSpinMode, gameType);
                    break;
                case GameType.GameS2W_P:
                case GameType.GameS2W2_P:
                    wheel.GetComponent<WheelSTW>().ShowPowerModeOnReset(powerSpinValue, powerSpinMode);
                    break;
                case GameType.DOUBLE_CHANCE_P:
                    wheel.GetComponent<Wheel>().ShowPowerModeOnReset(powerSpinValue, powerSpinMode, gameType);
                    break;
                case GameType.GameJJ:
                    wheel.GetComponent<WheelJJ>().ShowPowerModeOnReset(powerSpinValue, powerSpinMode, gameType);
                    break;
            }
        }
    }

    /// <summary>
    /// This method takes the value before the mode. Wheel receives the type first, while WheelJJ
    /// receives the type last, so argument order must follow each component.
    /// </summary>
    public void UpdatePowerModeOnSpin(int powerSpinValue, bool powerSpinMode)
    {
        if (game != null)
        {
            switch (Instance.gameType)
            {
                case GameType.JEETO:
                    wheel.GetComponent<Wheel>().ScalePowerModeOnSpin(gameType, powerSpinValue, powerSpinMode);
                    break;
                case GameType.GameS2W_P: case GameType.GameS2W2_P:
                    wheel.GetComponent<WheelSTW>().ScalePowerModeOnSpin( powerSpinValue, powerSpinMode);
                    break;
                case GameType.DOUBLE_CHANCE_P:
                    wheel.GetComponent<Wheel>().ScalePowerModeOnSpin(gameType, powerSpinValue, powerSpinMode);
                    break;
                case GameType.GameJJ:
                    wheel.GetComponent<WheelJJ>().ScalePowerModeOnSpin(powerSpinValue, powerSpinMode, gameType);
                break;
            }
        }
    }

    /// <summary>
    /// Fills the last-game panel and then shows it; only JEETO and DOUBLE_CHANCE_P have one.
    /// </summary>
    public void ShowPreviousGameHistory(string time, int betAmt, int winAmt, string spin)
    {
        if (game != null)
        {
            switch (Instance.gameType)
            {
                case GameType.JEETO:
                    game.GetComponent<Game>().lastGameHistory.GetComponent<LastGameHistory>().SetData(time, betAmt, winAmt, spin);
                    game.GetComponent<Game>().lastGameHistory.SetActive(true);
                    break;
                case GameType.DOUBLE_CHANCE_P:

                    game.GetComponent<GameDC>().lastGameHistory.GetComponent<LastGameHistory>().SetData(time, betAmt, winAmt, spin);
                    game.GetComponent<GameDC>().lastGameHistory.SetActive(true);
                break;
            }
        }
    }

    /// <summary>
    /// Hidden in Init and shown only through ShowUpdateDialog.
    /// </summary>
    public GameObject updateDialog;

    public void ShowUpdateDialog()
    {
        updateDialog.SetActive(true);
    }
}
