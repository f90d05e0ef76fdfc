// The Spin2Win 2 scene (room STW2, "GameS2W2Print"): the GameSpin2 screen with what its scripts look up or reference.
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        static void BuildGameS2W2Print()
        {
            GameObject root = GameRoot("GameS2W2Print", out GameObject prefabs);
            // This builder sets the same kinds of fields as the Spin2Win builder, minus the random
            // buttons, the take button and the second blocker.
            GameSpin2 game = root.AddComponent<GameSpin2>();
            game.winDialogPrefab = WinDialogOf(prefabs);
            // The bet container is built under the root, but its result is not stored on the game.
            BetContainer(root);

            GameObject panel = Child(root, "ButtonPanel");
            game.selectedChip = Chips(panel, 1, 5, 10, 50, 100, 500, 1000);
            // Low, high, odd and even are separate group buttons, captioned in upper case.
            game.lowBtn = Btn(panel, "LowBtn", "LOWER", null);
            game.highBtn = Btn(panel, "HighBtn", "HIGHER", null);
            game.oddBtn = Btn(panel, "OddBtn", "ODD", null);
            game.evenBtn = Btn(panel, "EvenBtn", "EVEN", null);
            game.clearBtn = Btn(panel, "ClearBtn", "CLEAR", null);
            game.rebetBtn = Btn(panel, "RepeatBtn", "REPEAT", null);
            game.doubleUpBtn = Btn(panel, "DoubleBtn", "DOUBLE", null);
            game.infoBtn = Btn(panel, "InfoBtn", "INFO", null);
            game.betBtn = Btn(panel, "BetBtn", "BET", null);
            // Unlike the Lucky screen's auto claim, this toggle gets no listener and keeps its
            // default isOn.
            game.autoClaimCheckBox = Child(panel, "AutoClaim").AddComponent<Toggle>();
            Label(game.autoClaimCheckBox.gameObject, "Label", "Auto claim");
            // This screen has a single button blocker; no buttonBlocker2 is set.
            game.ButtonBlocker = Img(root, "ButtonBlocker", false);

            // The wheel comes from the same WheelSTWOf call the Spin2Win screen uses, and only its
            // GameObject is kept.
            game.wheel = WheelSTWOf(root, prefabs).gameObject;
            // The highlight is taken as built, with no Animator and no Image on its frame.
            game.highlight = HighlightOf(root).gameObject;

            game.txtTimer = Label(root, "TimerTxt", "");
            game.timerBar = Img(root, "TimerBar");
            game.txtRoomID = Label(root, "RoomIDTxt", "");
            game.nextSpin = Label(root, "NextSpinTxt", "");
            game.txtInPlay = Label(root, "InPlayTxt", "");
            game.Balance = Label(root, "BalanceTxt", "");
            game.winTxt = Label(root, "WinTxt", "");
            game.Result = Label(root, "ResultTxt", "");
            game.txtMsg = Label(root, "MsgTxt", "");
            // The strip holds ten result labels, Result0 style names under ResultStrip.
            game.gamePlayHis = Labels(Child(root, "ResultStrip"), "Result", 10);
            game.infoPanel = InfoPanelOf(root).gameObject;

            // FillUnassigned comes last so it runs after all the fields above have been set.
            FillUnassigned("GameS2W2Print");
        }
    }
}
