// The Double Chance scene (room DC1, "GameDC"): the GameDC screen with what its scripts look up or reference.
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>
        /// Every field assignment below lands on the one GameDC component added to the root, and
        /// the prefab fields are built under the prefabs object that GameRoot hands back.
        /// </summary>
        static void BuildGameDC()
        {
            GameObject root = GameRoot("GameDC", out GameObject prefabs);
            GameDC game = root.AddComponent<GameDC>();

            // The single and double seat prefabs differ here only in their names.
            game.singleBetSlotPrefab = SeatPrefab(prefabs, "SingleSeat");
            game.doubleBetSlotPrefab = SeatPrefab(prefabs, "DoubleSeat");
            // Each info prefab gets the label names passed after its own name, and each R variant
            // repeats its plain one's labels, so a label rename must be made in both.
            game.betSlotInfoPrefab = InfoPrefab(prefabs, "BetSlotInfo", "NumberTxt", "PlayForTxt", "WinTxt");
            game.betSlotInfoRPrefab = InfoPrefab(prefabs, "BetSlotInfoR", "NumberTxt", "PlayForTxt", "WinTxt");
            game.totalPlayInfoPrefab = InfoPrefab(prefabs, "TotalPlayInfo", "WinTxt");
            game.totalPlayInfoRPrefab = InfoPrefab(prefabs, "TotalPlayInfoR", "WinTxt");
            game.winDialogPrefab = WinDialogOf(prefabs);

            // the seats first, so that GameObject.Find finds seat "3" before line selector "3"
            game.singleBetContainer = Child(root, "Singles");
            game.doubleBetContainer = Child(root, "Doubles");
            // The line selectors come after both seat containers, for the Find order noted above;
            // 2 and 0 are passed through unchanged.
            LineSelectors(root, 2, 0);

            GameObject panel = Child(root, "ButtonPanel");
            // The seven denominations go to Chips in rising order, and its result becomes the
            // game's selectedChip.
            game.selectedChip = Chips(panel, 1, 5, 10, 50, 100, 500, 1000);
            game.chipHighLight = Img(panel, "ChipHighLight", false).gameObject;
            game.clearBtn = Btn(panel, "ClearBtn", "CLEAR", null);
            game.rebetBtn = Btn(panel, "RepeatBtn", "REPEAT", null);
            game.doubleUpBtn = Btn(panel, "DoubleBtn", "DOUBLE", null);
            game.infoBtn = Btn(panel, "InfoBtn", "INFO", null);
            // The Animator sits on the info button's own object, so a component lookup there finds
            // one.
            game.infoBtn.gameObject.AddComponent<Animator>();
            game.betBtn = Btn(panel, "BetBtn", "BET", null);
            // The seven random-pick buttons are named by their numbers and live under LeftRandom
            // in the button panel.
            game.secLeftRandom = Btns(Child(panel, "LeftRandom"), "5", "10", "15", "20", "25", "50", "75");
            game.ButtonBlocker = Img(root, "ButtonBlocker", false);
            game.buttonBlocker2 = Img(root, "ButtonBlocker2", false);

            game.betSlotInfoLayer = Child(root, "BetSlotInfoLayer");
            game.insuffBalanceBox = Img(game.betSlotInfoLayer, "InsuffBalanceBox", false).gameObject;
            // The insufficient-balance box carries one Text child named "Text", empty until the
            // game writes to it.
            Label(game.insuffBalanceBox, "Text", "");

            // Only the wheel's GameObject is kept on the game; WheelOf gets the two ring names.
            game.wheel = WheelOf(root, prefabs, "midWheel", "innerWheel").gameObject;
            Highlight highlight = HighlightOf(root);
            // As with the info button, the Animator goes on the highlight object, and the game
            // keeps that object rather than the Highlight component.
            highlight.gameObject.AddComponent<Animator>();
            game.highlight = highlight.gameObject;
            game.blinkAnimator = Anim(root, "Blink");

            game.txtTimer = Label(root, "TimerTxt", "");
            game.timerBg = Img(root, "TimerBar");
            game.txtRoomID = Label(root, "RoomIDTxt", "");
            game.nextSpin = Label(root, "NextSpinTxt", "");
            game.txtInPlay = Label(root, "InPlayTxt", "");
            game.winTxt = Label(root, "WinTxt", "");
            game.Result = Label(root, "ResultTxt", "");
            game.txtMsg = Label(root, "MsgTxt", "");
            game.leftTxt = Img(root, "LeftTxt");
            GameObject history = Child(root, "ResultStrip");
            // Results and times are two sets of twelve labels under the same strip, so
            // gamePlayHis[i] and spinTime[i] form one history entry.
            game.gamePlayHis = Labels(history, "Result", 12);
            game.spinTime = Labels(history, "Time", 12);

            // The chained assignment stores the info panel on the game and keeps it locally, so
            // the date, time and version labels are built inside it.
            GameObject info = game.infoPanel = InfoPanelOf(root).gameObject;
            game.currentDate = Label(info, "CurrentDate", "");
            game.currentTime = Label(info, "CurrentTime", "");
            game.gameVersion = Label(info, "GameVersion", "");

            // FillUnassigned comes last so that it runs after every field above has been set.
            FillUnassigned("GameDC");
        }
    }
}
