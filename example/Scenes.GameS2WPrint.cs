// The Spin2Win scene (room STW1, "GameS2WPrint"): the GameSpinPrint screen with what its scripts look up or reference.
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        static void BuildGameS2WPrint()
        {
            GameObject root = GameRoot("GameS2WPrint", out GameObject prefabs);
            // The fields here match the Spin2Win 2 builder, plus the random buttons, the take
            // button and a second blocker.
            GameSpinPrint game = root.AddComponent<GameSpinPrint>();
            game.winDialogPrefab = WinDialogOf(prefabs);
            // BetContainer's result is not stored on the game; the container only has to exist
            // under the root.
            BetContainer(root);

            GameObject panel = Child(root, "ButtonPanel");
            game.selectedChip = Chips(panel, 1, 5, 10, 50, 100, 500, 1000);
            game.lowBtn = Btn(panel, "LowBtn", "LOWER", null);
            game.highBtn = Btn(panel, "HighBtn", "HIGHER", null);
            game.oddBtn = Btn(panel, "OddBtn", "ODD", null);
            game.evenBtn = Btn(panel, "EvenBtn", "EVEN", null);
            // Five random buttons, named "1" to "5", are built under Random.
            game.secLeftRandom = Btns(Child(panel, "Random"), "1", "2", "3", "4", "5");
            game.clearBtn = Btn(panel, "ClearBtn", "CLEAR", null);
            // The repeat button keeps the name RepeatBtn but its caption reads "PREV BET".
            game.rebetBtn = Btn(panel, "RepeatBtn", "PREV BET", null);
            game.doubleUpBtn = Btn(panel, "DoubleBtn", "DOUBLE", null);
            game.infoBtn = Btn(panel, "InfoBtn", "INFO", null);
            game.betBtn = Btn(panel, "BetBtn", "BET", null);
            // TAKE is an extra button that the Spin2Win 2 screen does not build.
            game.takeBtn = Btn(panel, "TakeBtn", "TAKE", null);
            game.ButtonBlocker = Img(root, "ButtonBlocker", false);
            // Both blockers start with the flag false, as on the other screens.
            game.buttonBlocker2 = Img(root, "ButtonBlocker2", false);

            game.wheel = WheelSTWOf(root, prefabs).gameObject;
            Highlight highlight = HighlightOf(root);
            // The highlight's frame gets an Image here, which the Spin2Win 2 highlight does not.
            highlight.frame.AddComponent<Image>();
            game.highlight = highlight.gameObject;

            game.txtTimer = Label(root, "TimerTxt", "");
            game.timerBar = Img(root, "TimerBar");
            game.txtRoomID = Label(root, "RoomIDTxt", "");
            game.nextSpin = Label(root, "NextSpinTxt", "");
            game.txtInPlay = Label(root, "InPlayTxt", "");
            game.Balance = Label(root, "BalanceTxt", "");
            game.winTxt = Label(root, "WinTxt", "");
            game.Result = Label(root, "ResultTxt", "");
            game.txtMsg = Label(root, "MsgTxt", "");
            // Ten history labels, the same count as Spin2Win 2.
            game.gamePlayHis = Labels(Child(root, "ResultStrip"), "Result", 10);
            game.infoPanel = InfoPanelOf(root).gameObject;

            // FillUnassigned runs after every field above has been set.
            FillUnassigned("GameS2WPrint");
        }
    }
}
