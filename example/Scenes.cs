// The shell scene as the Unity project holds it: the project's components on named objects, wired with the
// references and the button/toggle handlers that the scene's Inspector would set. Art and sound are blank.
using System;
using System.Reflection;
using Galnevio;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>
        /// This one constant is the scene name that Register pairs with BuildLogin and the name
        /// BuildLogin passes to FillUnassigned at its end, so both uses stay matched.
        /// </summary>
        public const string Login = "Login";

        /// <summary>Player settings and the scenes of the build.</summary>
        public static void Register()
        {
            // The player settings are set before any scene is registered. Each RegisterScene call
            // then pairs a scene name with the method that builds it. AssetLoader.DownloadAsset
            // loads game scenes additively by name, so a game is only reachable under the exact
            // string registered here.
            Application.productName = "Triple Chance";
            Application.identifier = "com.galnevio.triplechance";
            Application.version = "1.0";
            SceneManager.RegisterScene(Login, BuildLogin);
            SceneManager.RegisterScene("Game90", BuildGame90);
            SceneManager.RegisterScene("GameDC", BuildGameDC);
            SceneManager.RegisterScene("GameLC12", BuildGameLC12);
            SceneManager.RegisterScene("GameR", BuildGameR);
            SceneManager.RegisterScene("GameR2", BuildGameR2);
            SceneManager.RegisterScene("GameR3", BuildGameR3);
            SceneManager.RegisterScene("GameJJ_PS", BuildGameJJ_PS);
            SceneManager.RegisterScene("GameS2WPrint", BuildGameS2WPrint);
            SceneManager.RegisterScene("GameS2W2Print", BuildGameS2W2Print);
        }

        /// <summary>
        /// Builds the shell in dependency order: camera-held services and the audio and loader
        /// objects first, then the canvas with its three managers, then the login panel and lobby,
        /// the header and the dialogs. Each reference is assigned as soon as its object exists, and
        /// FillUnassigned runs last.
        /// </summary>
        static void BuildLogin()
        {
            GameObject camera = new GameObject("Main Camera");
            camera.AddComponent<SFSConnect>();
            // GameController's wheelSpinSound is its own AudioSource on the camera, apart from
            // AudioManager's two sources, so a wheel clip does not take over the music or effects
            // source.
            camera.AddComponent<GameController>().wheelSpinSound = camera.AddComponent<AudioSource>();
            LoginController lc = camera.AddComponent<LoginController>();
            // Unity UI delivers no pointer input without an EventSystem in the scene. The buttons
            // and toggles below, and pointer handlers such as ButtonConnecter, depend on it.
            new GameObject("EventSystem").AddComponent<EventSystem>();
            AudioManager audio = new GameObject("AudioManager").AddComponent<AudioManager>();
            // AudioManager.PlayMusic plays on musicSource, and PlayEffects and PlayNumberSounds
            // play on effectsSource. A button sound therefore does not replace a running effect
            // clip.
            audio.musicSource = audio.gameObject.AddComponent<AudioSource>();
            audio.effectsSource = audio.gameObject.AddComponent<AudioSource>();
            // AssetLoader's Awake sets its Instance and marks assetBundleReady, so game scenes can
            // be loaded as soon as this object exists.
            new GameObject("AssetLoader").AddComponent<AssetLoader>();

            GameObject canvas = new GameObject("Canvas");
            canvas.AddComponent<Canvas>();
            // GameManager, UIManager and GameUI share the canvas object. The handler lambdas below
            // reach them through gm and ui.
            GameManager gm = canvas.AddComponent<GameManager>();
            UIManager ui = canvas.AddComponent<UIManager>();
            GameUI gameUI = canvas.AddComponent<GameUI>();

            // Login panel and lobby
            ui.frontPanel = Child(canvas, "FrontPanel");
            ui.login = Child(ui.frontPanel, "Login");
            Login login = ui.login.AddComponent<Login>();
            lc.nameInput = Field(ui.login, "NameInput", 100);
            lc.passInput = Field(ui.login, "PasswordInput", 50);
            // One Toggle serves as both Login.rememberMe and UIManager.rememberMeT. Its listener
            // ignores the bool it receives and only calls ui.RemeberToggle.
            login.rememberMe = ui.rememberMeT = Child(ui.login, "RememberMe").AddComponent<Toggle>();
            Label(login.rememberMe.gameObject, "Label", "Remember me");
            login.rememberMe.onValueChanged.AddListener(on => ui.RemeberToggle());
            lc.loginButton = Btn(ui.login, "LoginButton", "LOGIN", lc.OnLoginButtonClick);
            // The lambda reads gm.AlertBox when clicked, not now, so it works although AlertBox is
            // only assigned near the end of this method. On that box, YES goes to
            // gm.closeGameRequest and NO hands the box to gm.closeGO.
            Btn(ui.login, "ExitButton", "EXIT", () => gm.AlertBox.SetActive(true));
            lc.loginErrorTxt = Label(ui.login, "LoginErrorTxt", "");
            login.loader = Child(ui.login, "Loader", false);
            Label(login.loader, "Text", Constants.SIGNUP_LOGGING_IN);
            login.btnHolderBg = Child(ui.login, "BtnHolderBg");
            login.btnHolderBg.AddComponent<Image>();
            ui.gameVersion = new[] { Label(ui.login, "Version", "") };

            ui.lobby = Child(ui.frontPanel, "Lobby");
            LobbyCS lobby = ui.lobby.AddComponent<LobbyCS>();
            // rooms and titles are parallel arrays: index i gives button i both its object name
            // and its caption, so they must keep the same length and order. No click handler is
            // attached here.
            string[] rooms = { "TC1", "DC1", "LC12_1", "JJ1", "STW1", "STW2", "RT1", "RT2", "RT3" };
            string[] titles = { "TRIPLE CHANCE", "DOUBLE CHANCE", "LUCKY 3 MIN", "JEETO JOKER", "SPIN2WIN", "SPIN2WIN 2", "ROULETTE 1", "ROULETTE 2", "ROULETTE 3" };
            lobby.gameButtons = new Button[rooms.Length];
            for (int i = 0; i < rooms.Length; i++)
            {
                lobby.gameButtons[i] = Btn(ui.lobby, rooms[i], titles[i], null);
            }
            ui.bulletinBoard = Child(ui.lobby, "BulletinBoard");
            ui.bulletinBoard.AddComponent<BulletinBoard>();
            Label(ui.bulletinBoard, "Text", "NOTICE");

            // Header
            ui.header = Child(canvas, "Header");
            Header header = ui.header.AddComponent<Header>();
            ui.header.AddComponent<CanvasGroup>();
            header.welcomeImg = Child(ui.header, "WelcomeImg").AddComponent<Image>();
            header.usernameTxt = Label(ui.header, "UsernameTxt", "");
            header.balance = Child(ui.header, "Balance");
            header.balance.AddComponent<Image>();
            header.game1BalTrans = header.balance.transform;
            header.balTxt = Label(header.balance, "BalTxt", "BALANCE");
            header.balChipTxt = Label(header.balance, "BalChipTxt", "");
            header.balChipTxt.gameObject.AddComponent<Shadow>();
            header.amuseTxt = Label(ui.header, "AmuseTxt", Constants.FOR_AMUSE_ONLY);
            header.lobbyTab = Btn(ui.header, "LobbyTab", "LOBBY", header.OnSelectLobby);
            ui.lobbyTab = header.lobbyTab.gameObject;
            // GetComponentInChildren picks up the caption Text of the button Btn made, so
            // UIManager can relabel the lobby tab.
            ui.lobbyText = header.lobbyTab.GetComponentInChildren<Text>();
            header.tcTab = Btn(ui.header, "TCTab", "", header.OnSelectTC);
            ui.tripleChanceTab = header.tcTab.gameObject;
            // The game tab's caption starts empty and is exposed as ui.GameNameTxt, so an opened
            // game's name can be written into it.
            ui.GameNameTxt = header.tcTab.GetComponentInChildren<Text>();
            ui.tripleChanceTab.SetActive(false);     // the game's tab, shown once a game opens (SwitchTab)
            header.closeGameBtn = Btn(ui.header, "CloseGameBtn", "CLOSE GAME", header.CloseTripleChance);
            header.keyBtn = Btn(ui.header, "KeyBtn", "PASSWORD", header.OnPasswordChange);
            ui.keyBtn = header.keyBtn.gameObject;
            header.exitBtn = Btn(ui.header, "ExitBtn", "EXIT", () => gm.AlertBox.SetActive(true));
            header.minBtn = Btn(ui.header, "MinBtn", "MIN", ui.OnMinimizeButtonClick);
            header.muteButton = Btn(ui.header, "MuteButton", "MUTE", null);
            header.ClaimPopup = Child(ui.header, "ClaimPopup");
            ClaimPopUp claim = header.ClaimPopup.AddComponent<ClaimPopUp>();
            claim.ticketID = Field(header.ClaimPopup, "TicketID", 0);
            Btn(header.ClaimPopup, "ClaimButton", "CLAIM", claim.Claim);
            ui.printT = ToggleOf(ui.header, "PrintCheckBox", "PRINT", true);
            ui.printT.onValueChanged.AddListener(on => ui.printToggle());
            header.printCheckBox = ui.printT.gameObject;
            // GameUI gets the header's own username and chip-balance labels, so GameUI and Header
            // write to the same two Text objects.
            gameUI.txtUserName = header.usernameTxt;
            gameUI.txtBalance = header.balChipTxt;

            // Dialogs and panels
            GameObject pwd = Child(canvas, "PasswordDialog");
            PasswordDialog dialog = pwd.AddComponent<PasswordDialog>();
            ui.passwordDialog = pwd;
            Label(pwd, "Title", "CHANGE PASSWORD");
            dialog.curPassword = Field(pwd, "CurPassword", 100);
            dialog.newPassword = Field(pwd, "NewPassword", 50);
            dialog.confirmPassword = Field(pwd, "ConfirmPassword", 0);
            dialog.ChangeButton = Btn(pwd, "ChangeButton", "CHANGE", dialog.OnChange).gameObject;
            // Change and Cancel sit on one row below the fields, 100 units apart.
            dialog.ChangeButton.transform.localPosition = new Vector3(0, -50);
            Btn(pwd, "CancelButton", "CANCEL", dialog.OnCancel).transform.localPosition = new Vector3(100, -50);

            // Alert returns the AlertDialog component, and UIManager keeps its GameObject. The
            // games fetch the component again with GetComponent<AlertDialog> when they show an
            // error.
            ui.alertDialog = Alert(canvas, "AlertDialog", "").gameObject;
            ui.popUpMsg = Child(canvas, "PopUpMsg", false);
            ui.popUpMsg.AddComponent<Popup>();
            Label(ui.popUpMsg, "Text", "");
            lc.msgBox = Child(canvas, "MsgBox", false);
            Popup msgBox = lc.msgBox.AddComponent<Popup>();
            lc.errorText = Label(lc.msgBox, "Text", "");
            // The OK button is wired to the message box's own Popup.OnClose.
            Btn(lc.msgBox, "CloseButton", "OK", msgBox.OnClose);
            ui.retryConPanel = Child(canvas, "RetryConnection", false);
            ui.retryConPanel.AddComponent<RetryConnection>();
            Label(ui.retryConPanel, "Text", "Connection lost. Reconnecting...");
            ui.networkErrorPanel = Child(canvas, "NetworkErrorPanel", false);
            // The network error panel carries its own AlertDialog with fixed text, separate from
            // ui.alertDialog above.
            ui.networkErrorPanel.AddComponent<NetworkErrorPanel>().alertDialog =
                Alert(ui.networkErrorPanel, "AlertDialog", "Unable to connect to the server. The application will close.");
            ui.updateDialog = Child(canvas, "UpdateDialog");
            UpdateDialog update = ui.updateDialog.AddComponent<UpdateDialog>();
            update.url = SFSConnect.ServerAddress("http://203.0.113.16:8088/calsara/download/TripleChance.exe");
            update.text = Label(ui.updateDialog, "Text", "");
            update.slider = Child(ui.updateDialog, "Slider").AddComponent<Slider>();
            Btn(ui.updateDialog, "CloseButton", "CANCEL", update.Close);
            ui.gameLoader = Loader(canvas, "GameLoader");
            ui.stwLoader = Loader(canvas, "StwLoader");
            ui.winParticlePrefab = Particles(canvas, "WinParticle", false);
            ui.signupPanel = Child(canvas, "SignupPanel");
            ui.signupPanel.AddComponent<Signup>();
            gm.AlertBox = Child(canvas, "AlertBox");
            Label(gm.AlertBox, "Text", "Do you want to exit?");
            Btn(gm.AlertBox, "YesButton", "YES", gm.closeGameRequest);
            Btn(gm.AlertBox, "NoButton", "NO", () => gm.closeGO(gm.AlertBox));

            // Runs after every explicit assignment in this method, so it sees the scene with all
            // wired fields already set.
            FillUnassigned(Login);
        }
    }
}
