/*
 * Unit tests that build, without a server, the objects a joined game room needs, then drive a
 * Double Chance table and a Roulette table through pointer clicks, button handlers and server
 * commands fed straight into the connection's response handler. TableFixture builds the shared
 * shell in BuildShell, which each test class constructor calls first. The class then builds its
 * own game object asleep, fills its fields, shows it through UIManager and runs one frame, so
 * Awake and Start have run before any test. Every test starts from a balance of 100 and a chip of
 * 5, and checks the controller's bet dictionaries, the balance and the texts and sprites shown.
 */
using System.IO;
using System.Linq;
using Sfs2X.Entities.Data;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Galnevio.Tests
{
    /// <summary>
    /// What the program has once a game room is joined: SFSConnect, AudioManager, "Canvas" with GameManager,
    /// UIManager (showing the screen given to Join), "Main Camera" with GameController and GameUI.
    /// </summary>
    public abstract class TableFixture
    {
        /// <summary>
        /// Set by BuildShell; the tests read stakes, balance and limits from this controller.
        /// </summary>
        protected GameController gc;
        /// <summary>
        /// Kept inactive until a test's action opens it; refusals are checked through its
        /// activeSelf.
        /// </summary>
        protected AlertDialog alert;

        protected static GameObject Go(string name, GameObject parent = null)
        {
            var go = new GameObject(name);
            if (parent != null)
            {
                go.transform.SetParent(parent.transform);
            }
            return go;
        }

        protected static T Add<T>(string name, GameObject parent = null) where T : Component => Go(name, parent).AddComponent<T>();

        // Components whose Awake reads their fields are added to an inactive object and filled before it wakes.
        protected static T Sleeping<T>(string name, out GameObject go) where T : Component
        {
            // Deactivating the object before AddComponent is what holds back Awake; adding first
            // would run Awake with empty fields.
            go = Go(name);
            go.SetActive(false);
            return go.AddComponent<T>();
        }

        protected static Button PlayButton(string name, GameObject parent)
        {
            var button = Add<Button>(name, parent);
            button.gameObject.AddComponent<Image>();
            return button;
        }

        protected void BuildShell()
        {
            Engine.Reset();
            // PlayerPrefs is pointed at a file in the temp folder, and the tests' reads and writes
            // of preferences go there.
            PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "galnevio-seat-tests.json");
            Add<SFSConnect>("SFSConnect");
            Add<AssetLoader>("AssetLoader");

            // AudioManager and the managers below are built asleep, so their sources, alert box or
            // screens are in place when Awake runs on SetActive(true).
            var audio = Sleeping<AudioManager>("AudioManager", out var audioGo);
            audio.musicSource = audioGo.AddComponent<AudioSource>();
            audio.effectsSource = audioGo.AddComponent<AudioSource>();
            audioGo.SetActive(true);

            var gameMan = Sleeping<GameManager>("Canvas", out var canvas);
            gameMan.AlertBox = Go("AlertBox", canvas);
            canvas.SetActive(true);

            // UIManager is given every screen it refers to before it wakes; the alert dialog
            // starts inactive so a test can tell when the code opens it.
            var uim = Sleeping<UIManager>("UIManager", out var uimGo);
            var header = Sleeping<Header>("Header", out uim.header);
            header.closeGameBtn = Add<Button>("CloseGame");
            uim.passwordDialog = Go("PasswordDialog");
            uim.gameLoader = Go("GameLoader");
            uim.stwLoader = Go("StwLoader");
            uim.updateDialog = Go("UpdateDialog");
            uim.signupPanel = Go("Signup");
            uim.signupPanel.AddComponent<Signup>();
            uim.login = Go("Login");
            uim.login.AddComponent<Login>().rememberMe = Add<Toggle>("RememberMe");
            uim.rememberMeT = Add<Toggle>("RememberMeT");
            uim.winParticlePrefab = Go("WinPS");
            uim.printT = Add<Toggle>("PrintToggle");
            uim.gameVersion = new Text[0];
            alert = Add<AlertDialog>("AlertDialog");
            alert.messageTxt = Add<Text>("Message", alert.gameObject);
            alert.gameObject.SetActive(false);
            uim.alertDialog = alert.gameObject;
            uimGo.SetActive(true);

            // The controller lives on an object named Main Camera, as in the joined room, and its
            // wheel sound is its own AudioSource.
            gc = Sleeping<GameController>("Main Camera", out var cameraGo);
            gc.wheelSpinSound = cameraGo.AddComponent<AudioSource>();
            cameraGo.SetActive(true);

            Add<GameUI>("GameUI").txtBalance = Add<Text>("Balance");
        }

        /// <summary>
        /// Activating the object runs Awake of a game built asleep; UIManager is then told it is
        /// the current game and of which type.
        /// </summary>
        protected void Show(GameObject game, UIManager.GameType type)
        {
            game.SetActive(true);
            UIManager.Instance.game = game;
            UIManager.Instance.gameType = type;
        }

        // Betting is open between "reset" and T-10 s; the field has no other way in.
        protected void OpenBetting() =>
            typeof(GameController).GetField("playstatus", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(gc, true);

        /// <summary>
        /// Calls the handler directly with a new event that carries only the mouse button, so no
        /// raycast or input module is involved. In the tests below, Left places the current chip
        /// and Right takes the last one back.
        /// </summary>
        protected static void Click(IPointerClickHandler seat, PointerEventData.InputButton button) =>
            seat.OnPointerClick(new PointerEventData(EventSystem.current) { button = button });

        /// <summary>
        /// Hands the command and its data to SFSConnect's response handler as if a server reply had
        /// arrived, so no connection is needed.
        /// </summary>
        protected static void Send(string cmd, ISFSObject dt) => SFSConnect.Instance.onExtensionResponse(cmd, dt);
    }

    /// <summary>
    /// Double Chance table with two seats ("3" red, "42" green).
    /// </summary>
    [Collection("engine")]
    public class SeatAndRebetTests : TableFixture
    {
        /// <summary>
        /// The Double Chance game and its two seats, all built in the constructor.
        /// </summary>
        GameDC dc;
        UISetup seat3, seat42;

        /// <summary>
        /// Makes a seat under the game with its colour's plain sprite. redBtn tells the seat which
        /// plain and selected sprites are its own, and the Clear test expects a green seat showing
        /// wonImg to return to greenImg.
        /// </summary>
        UISetup Seat(string name, bool red)
        {
            var seat = Add<UISetup>(name, dc.gameObject);
            seat.gameObject.AddComponent<Image>().sprite = red ? dc.redImg : dc.greenImg;
            seat.redBtn = red;
            return seat;
        }

        public SeatAndRebetTests()
        {
            BuildShell();
            dc = Sleeping<GameDC>("GameDC", out var game);
            // Each sprite is a separate instance, because the tests tell seat states apart by
            // reference with Assert.Same.
            dc.redImg = new Sprite();
            dc.greenImg = new Sprite();
            dc.redSelectedImg = new Sprite();
            dc.greenSelectedImg = new Sprite();
            dc.wonImg = new Sprite();
            dc.clearBtn = PlayButton("Clear", game);
            dc.rebetBtn = PlayButton("Repeat", game);
            dc.infoBtn = PlayButton("Info", game);
            dc.doubleUpBtn = PlayButton("Double", game);
            dc.betBtn = PlayButton("Bet", game);
            dc.secLeftRandom = new Button[0];
            // Each Text field is set by name through reflection. A name that is not a public field
            // makes GetField return null, and SetValue then throws, failing every test here.
            foreach (var field in new[] { "winTxt", "txtInPlay", "txtTimer", "txtMsg", "txtRoomID", "nextSpin", "currentDate", "currentTime", "gameVersion" })
            {
                typeof(GameDC).GetField(field).SetValue(dc, Add<Text>(field, game));
            }
            // Twelve slots each for past results and their draw times; slot 0 holds the newest, as
            // the strip test checks.
            dc.gamePlayHis = Enumerable.Range(0, 12).Select(i => Add<Text>("His" + i, game)).ToArray();
            dc.spinTime = Enumerable.Range(0, 12).Select(i => Add<Text>("Time" + i, game)).ToArray();
            dc.timerBg = Add<Image>("TimerBg", game);
            dc.blinkAnimator = Add<Animator>("Blink", game);
            dc.infoPanel = Go("InfoPanel", game);
            dc.infoPanel.SetActive(false);
            // The wheel is built asleep with its center animator and coin particle prefab, then
            // made active under the still inactive game, so its Awake waits for Show.
            var wheel = Sleeping<Wheel>("Wheel", out var wheelGo);
            wheel.centerWheel = Go("Center", wheelGo);
            wheel.centerWheel.AddComponent<Animator>();
            wheel.coinPSPrefab = Go("Coins");
            wheel.coinPSPrefab.AddComponent<ParticleSystem>();
            wheelGo.transform.SetParent(game.transform);
            wheelGo.SetActive(true);
            dc.wheel = wheelGo;
            Show(game, UIManager.GameType.DOUBLE_CHANCE_P);

            // Seats are added after Show, as children of the now active game, so each one wakes at
            // once.
            seat3 = Seat("3", true);
            seat42 = Seat("42", false);
            // One 20 ms frame lets the Start methods run before the balance, chip and limits are
            // set.
            Engine.RunFrame(0.02f);

            // Base numbers for the tests' sums: 100 points, a 5-point chip and a limit of 50 for
            // each kind of seat.
            gc.balance = 100;
            gc.curChip = 5;
            gc.singleBetLimit = 50;
            gc.doubleBetLimit = 50;
            gc.AddListener();
        }

        [Fact]
        public void LeftClickPlacesTheChipAndRightClickTakesTheLastOneBack()
        {
            OpenBetting();
            // 5 then 2 on seat 42 gives a stake of 7 and a balance of 100 − 7 = 93. The history
            // keeps both chips in order, so Right can undo the 2 first.
            Click(seat42, PointerEventData.InputButton.Left);
            gc.curChip = 2;
            Click(seat42, PointerEventData.InputButton.Left);

            Assert.Equal(7, gc.seatBetDict["42"]);
            Assert.Equal(93, gc.balance);
            Assert.Equal("7", dc.txtInPlay.text);
            Assert.Equal(new[] { 5, 2 }, seat42.betHistory);
            Assert.Same(dc.greenSelectedImg, seat42.GetComponent<Image>().sprite);
            Assert.True(dc.betBtn.interactable);

            // Each right click gives back the last chip: the stake goes 7 → 5 and the balance 93 →
            // 95. After the second click nothing is staked, the balance is 100, the sprite is
            // plain green and Bet can no longer be clicked.
            Click(seat42, PointerEventData.InputButton.Right);
            Assert.Equal(5, gc.seatBetDict["42"]);
            Assert.Equal(95, gc.balance);
            Assert.Equal(new[] { 5 }, seat42.betHistory);

            Click(seat42, PointerEventData.InputButton.Right);
            Assert.False(gc.seatBetDict.ContainsKey("42"));
            Assert.Equal(100, gc.balance);
            Assert.Same(dc.greenImg, seat42.GetComponent<Image>().sprite);
            Assert.False(dc.betBtn.interactable);
        }

        [Fact]
        public void SeatOverItsLimitKeepsItsStake()
        {
            OpenBetting();
            // With the limit at 8, the first 5 is taken, but the second would make 10. It is
            // refused with the limit message, and the balance stays at 95.
            gc.singleBetLimit = 8;
            Click(seat3, PointerEventData.InputButton.Left);
            Click(seat3, PointerEventData.InputButton.Left);

            Assert.Equal(5, gc.seatBetDict["3"]);
            Assert.Equal(95, gc.balance);
            Assert.Equal(Constants.MAX_LIMIT_REACHED, dc.txtMsg.text);
        }

        [Fact]
        public void ClearRefundsAndResetsEverySeatIncludingAWonOne()
        {
            OpenBetting();
            Click(seat3, PointerEventData.InputButton.Left);
            Click(seat42, PointerEventData.InputButton.Left);
            // Seat 42 is made to show the won sprite, so the test checks that Clear puts back the
            // plain sprite of the seat's colour, not just the unselected one.
            seat42.GetComponent<Image>().sprite = dc.wonImg;

            dc.ClearBtnPressed();

            Assert.Empty(gc.seatBetDict);
            Assert.Equal(100, gc.balance);
            Assert.Empty(seat3.betHistory);
            Assert.Same(dc.redImg, seat3.GetComponent<Image>().sprite);
            Assert.Same(dc.greenImg, seat42.GetComponent<Image>().sprite);
        }

        [Fact]
        public void RepeatPlacesThePreviousTicketAgain()
        {
            OpenBetting();
            // The previous ticket is 10 on 3 and 20 on 42, placed on top of the 5 already on seat
            // 3. That gives stakes of 15 and 20, a balance of 100 − 5 − 30 = 65 and 35 in play,
            // and each repeated amount enters the seat history as one chip.
            gc.previousBet["3"] = 10;
            gc.previousBet["42"] = 20;
            Click(seat3, PointerEventData.InputButton.Left);

            dc.RepeatBtnPressed();

            Assert.Equal(15, gc.seatBetDict["3"]);
            Assert.Equal(20, gc.seatBetDict["42"]);
            Assert.Equal(65, gc.balance);
            Assert.Equal("35", dc.txtInPlay.text);
            Assert.Equal(new[] { 5, 10 }, seat3.betHistory);
            Assert.Equal(new[] { 20 }, seat42.betHistory);
        }

        [Fact]
        public void RepeatBeyondTheBalanceIsRefused()
        {
            OpenBetting();
            // 40 + 70 = 110 is more than the balance of 100. 70 is also over the limit of 50, yet
            // the points message is the one expected, the alert opens and nothing is placed.
            gc.previousBet["3"] = 40;
            gc.previousBet["42"] = 70;

            dc.RepeatBtnPressed();

            Assert.Empty(gc.seatBetDict);
            Assert.Equal(100, gc.balance);
            Assert.Equal(Constants.NOT_ENOUGH_POINTS, dc.txtMsg.text);
            Assert.True(alert.gameObject.activeSelf);
        }

        [Fact]
        public void RepeatOverASeatLimitPlacesNothing()
        {
            OpenBetting();
            // 10 + 60 = 70 fits the balance, but 60 exceeds the limit of 50 for seat 42. The whole
            // ticket is refused, seat 3's 10 included.
            gc.previousBet["3"] = 10;
            gc.previousBet["42"] = 60;

            dc.RepeatBtnPressed();

            Assert.Empty(gc.seatBetDict);
            Assert.Equal(100, gc.balance);
            Assert.Equal(Constants.MAX_LIMIT_REACHED, dc.txtMsg.text);
        }

        [Fact]
        public void InitStartsTheCountdownFromItsSeconds()
        {
            // 75 seconds shows as 01:15; after two frames of one second each, the countdown reads
            // 01:13.
            var init = new SFSObject();
            init.PutInt("sec", 75);
            init.PutBool("started", true);
            init.PutInt("balance", 500);
            init.PutText("next_spin", "10:30");
            Send("init", init);

            Assert.Equal("01:15", dc.txtTimer.text);
            Engine.RunFrame(1f);
            Engine.RunFrame(1f);
            Assert.Equal("01:13", dc.txtTimer.text);
            Assert.Equal(500, gc.balance);
        }

        [Fact]
        public void ResultsOfTheSpinsFillTheStripNewestFirst()
        {
            var time = new SFSObject();
            time.PutInt("sec", 60);
            Send("current_time", time);
            // For each spin, nextSpin holds the draw time shown beside the result, lucky carries
            // the result and reset ends the round. 17 at 10:00 comes before 42 at 10:03.
            foreach (var (tc, draw) in new[] { ("17", "10:00"), ("42", "10:03") })
            {
                gc.nextSpin = draw;
                var lucky = new SFSObject();
                lucky.PutText("tc", tc);
                lucky.PutInt("psv", 1);
                Send("lucky", lucky);
                Send("reset", new SFSObject());
            }
            // The strip is read only after a claim_today_tickets reply with claimed true and a
            // balance.
            var claimed = new SFSObject();
            claimed.PutBool("claimed", true);
            claimed.PutLong("balance", 100L);
            Send("claim_today_tickets", claimed);

            // The later spin takes slot 0, and the earlier one moves to slot 1.
            Assert.Equal("42", dc.gamePlayHis[0].text);
            Assert.Equal("10:03", dc.spinTime[0].text);
            Assert.Equal("17", dc.gamePlayHis[1].text);
            Assert.Equal("10:00", dc.spinTime[1].text);
        }
    }

    /// <summary>
    /// Roulette RT1 table with the number 17 (BetButton) and the split of 1 and 2 (ButtonConnecter).
    /// </summary>
    [Collection("engine")]
    public class RouletteSeatTests : TableFixture
    {
        GameR rt;
        BetButton number17;
        ButtonConnecter split;

        public RouletteSeatTests()
        {
            BuildShell();
            rt = Sleeping<GameR>("GameR", out var game);
            // Buttons and texts are set by field name, as for the Double Chance table.
            foreach (var field in new[] { "clearBtn", "rebetBtn", "doubleUpBtn", "infoBtn", "betBtn", "takeBtn" })
            {
                typeof(GameR).GetField(field).SetValue(rt, PlayButton(field, game));
            }
            foreach (var field in new[] { "TimerTxt", "txtInPlay", "txtRoomID", "txtMsg", "txtBalance" })
            {
                typeof(GameR).GetField(field).SetValue(rt, Add<Text>(field, game));
            }
            rt.TimerImage = Add<Image>("TimerImage", game);
            rt.ButtonBlocker = Add<Image>("Blocker", game);
            rt.winMarker = Go("WinMarker", game);
            // The chip prefab carries one Text child. Chip reads that label, so a seat shows its
            // stake only while a chip object sits under it.
            rt.betChipPrefab = Go("Chip");
            Add<Text>("Value", rt.betChipPrefab);
            number17 = Add<BetButton>("17", game);
            split = Add<ButtonConnecter>("Split1-2", game);
            // The split covers numbers 1 and 2; its object name, Split1-2, is its key in
            // groupBetDict.
            split.ConnectButtons = new[] { "1", "2" };
            // Only 17 is listed as a bet button; the split is a separate group seat.
            rt.BetButtons = new[] { number17.gameObject };
            Show(game, UIManager.GameType.RT1);
            Engine.RunFrame(0.02f);

            gc.balance = 100;
            gc.curChip = 5;
            gc.AddListener();
        }

        /// <summary>
        /// The first Text found under a seat is its chip's label; with no chip there is none, and
        /// ?. turns that into null.
        /// </summary>
        static string Chip(Component seat) => seat.GetComponentInChildren<Text>()?.text;

        /// <summary>
        /// Builds one entry of a last ticket, with group_id set to R_GRP plus the seat count. For
        /// example, Bet(20, "2", "1") gives R_GRP2 with seats 2 and 1 and a bet of 20.
        /// </summary>
        static ISFSObject Bet(int bet, params string[] seats)
        {
            var arr = new SFSArray();
            foreach (var seat in seats)
            {
                var s = new SFSObject();
                s.PutText("seat", seat);
                arr.AddSFSObject(s);
            }
            var o = new SFSObject();
            o.PutText("group_id", "R_GRP" + seats.Length);
            o.PutSFSArray("seats", arr);
            o.PutInt("bet", bet);
            return o;
        }

        [Fact]
        public void NumberAndGroupClicksPlaceChipsAndRightClickTakesThemBack()
        {
            OpenBetting();
            // 5 on 17 and two 5 chips on the split give stakes of 5 and 10, a balance of 100 − 15
            // = 85, and chip labels of 5 and 10.
            Click(number17, PointerEventData.InputButton.Left);
            Click(split, PointerEventData.InputButton.Left);
            Click(split, PointerEventData.InputButton.Left);

            Assert.Equal(5, gc.seatBetDict["17"]);
            Assert.Equal(10, gc.groupBetDict["Split1-2"]);
            Assert.Equal(85, gc.balance);
            Assert.Equal("5", Chip(number17));
            Assert.Equal("10", Chip(split));

            // Each right click takes one chip back. The split drops to 5, 17 loses its only chip
            // and its entry, and the balance returns to 95.
            Click(split, PointerEventData.InputButton.Right);
            Click(number17, PointerEventData.InputButton.Right);
            // A frame passes so that the removed chip object, whose destruction Unity defers to
            // the end of a frame, is gone before Chip looks for its label.
            Engine.RunFrame(0.02f);

            Assert.Equal(5, gc.groupBetDict["Split1-2"]);
            Assert.Equal("5", Chip(split));
            Assert.False(gc.seatBetDict.ContainsKey("17"));
            Assert.Null(Chip(number17));
            Assert.Equal(95, gc.balance);
        }

        [Fact]
        public void ReEnteringDuringTheSpinOfTheLastTicketShowsItsStakes()
        {
            // The ticket is 10 on 17 and 20 on the pair given as 2, 1, which the test expects on
            // Split1-2 even though the seats are in reverse order.
            var bets = new SFSArray();
            bets.AddSFSObject(Bet(10, "17"));
            bets.AddSFSObject(Bet(20, "2", "1"));
            var init = new SFSObject();
            init.PutInt("balance", 70);
            init.PutLong("last_game_id", 123456L);
            init.PutSFSArray("last_bets", bets);
            Send("init", init);
            var reset = new SFSObject();
            reset.PutInt("spin_no", 7);
            reset.PutLong("game_id", 123456L);
            reset.PutInt("sec", 60);
            // The reset carries the same game id as init's last_game_id, and the last ticket is
            // expected on the table for that round. That means 10 + 20 = 30 in play, the stakes
            // kept as previous bets, betting closed and no seat history.
            Send("reset", reset);

            Assert.Equal("10", Chip(number17));
            Assert.Equal("20", Chip(split));
            Assert.Equal("30", rt.txtInPlay.text);
            Assert.Equal(10, gc.previousBet["17"]);
            Assert.Equal(20, gc.previousGroupBet["Split1-2"]);
            Assert.False(gc.allowBetting);
            Assert.Empty(number17.betHistory);
        }
    }
}
