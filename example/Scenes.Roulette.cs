// The roulette scenes (rooms RT1, RT2, RT3; scenes "GameR", "GameR2", "GameR3"): the GameR screen with the numbers
// 0-36 and 00 (seat "37"), the group bets of the table, chips, the wheel with its ball, and what the scripts look up.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        static void BuildGameR()
        {
            // GameR needs nothing beyond the shared table, so only the fill step follows.
            RouletteOf<GameR, WheelR1>("GameR");
            FillUnassigned("GameR");
        }

        // RT2: GameController turns the number ring itself (spinScriptCS) and a second ring to the same number.
        static void BuildGameR2()
        {
            GameR2 game = RouletteOf<GameR2, WheelR2>("GameR2");
            // The exit button goes under the BET button's parent, which is the ButtonPanel built
            // in RouletteOf.
            game.exitBtn = Btn(game.betBtn.transform.parent.gameObject, "ExitGameBtn", "EXIT", null);
            // spinScriptCS and the WheelR2's numberWheel are the same ring object, made by Ring in
            // RouletteOf.
            game.spinScriptCS = game.wheel.GetComponent<WheelR2>().numberWheel;
            // The second ring is made with 38 pockets, like the number ring, under the same wheel
            // object.
            game.secondSpinWheel = Ring(game.wheel, "SecondRing", 38).gameObject.AddComponent<SecondSpinWheel>();
            FillUnassigned("GameR2");
        }

        static void BuildGameR3()
        {
            // GameR3 is built from the shared table with no additions.
            RouletteOf<GameR3, WheelR3>("GameR3");
            FillUnassigned("GameR3");
        }

        // The table of a roulette screen: numbers in three rows of twelve (n at column (n-1)/3, row (n-1)%3) with 0 and
        // 00 beside them; each group a ButtonConnecter named after its bet and covering its numbers.
        static T RouletteOf<T, W>(string scene) where T : GameR where W : WheelR1
        {
            GameObject root = GameRoot(scene, out GameObject prefabs);
            // The constraints give every table's T the GameR fields and every W the numberWheel
            // and ball fields that are set below.
            T game = root.AddComponent<T>();

            game.buttonContainer = Child(root, "Numbers").transform;
            // Thirty-eight buttons are named "0" to "37", so BetButtons[n] is number n and index
            // 37 is captioned "00".
            game.BetButtons = Enumerable.Range(0, 38).Select(n =>
            {
                Button number = Btn(game.buttonContainer.gameObject, n.ToString(), n == 37 ? "00" : n.ToString(), null);
                // Each column is 40 apart and each row 40 up: 1 sits at (0,0), 3 at (0,80), 4 at
                // (40,0) and 36 at (440,80); 0 and 00 sit at x -40 with y 20 and 60.
                number.transform.localPosition = n is 0 or 37 ? new Vector3(-40, n == 0 ? 20 : 60) : new Vector3((n - 1) / 3 * 40, (n - 1) % 3 * 40);
                number.gameObject.AddComponent<BetButton>();
                return number.gameObject;
            }).ToArray();
            game.midButtonContainer = Child(root, "Inside").transform;
            game.leftButtonContainer = Child(root, "Dozens").transform;
            game.rightButtonContainer = Child(root, "EvenMoney").transform;
            // all is a lazy range, so each Where, Skip and Take below walks 1 to 36 afresh.
            IEnumerable<int> all = Enumerable.Range(1, 36);
            foreach (int n in all)
            {
                if (n <= 33)
                {
                    // The bound n <= 33 keeps n+3 within 36, giving 33 splits between neighbouring
                    // columns, from 1-4 to 33-36.
                    Group(game.midButtonContainer, "Split" + n + "-" + (n + 3), 0, n, n + 3);
                }
                // Numbers divisible by 3 are in the top row, where n+1 would wrap into the next
                // column, so 3-4 is skipped; that leaves 24 splits.
                if (n % 3 != 0)
                {
                    Group(game.midButtonContainer, "Split" + n + "-" + (n + 1), 0, n, n + 1);
                }
                if (n % 3 != 0 && n <= 32)
                {
                    // The corners need both bounds; for n = 32 the group is 32, 33, 35, 36, and 22
                    // corners result.
                    Group(game.midButtonContainer, "Corner" + n + "-" + (n + 4), 0, n, n + 1, n + 3, n + 4);
                }
                if (n % 3 == 1)
                {
                    // Streets start at 1, 4, up to 34, and each takes one column's three numbers:
                    // 12 in all.
                    Group(game.midButtonContainer, "Street" + n + "-" + (n + 2), 0, n, n + 1, n + 2);
                }
                if (n % 3 == 1 && n <= 31)
                {
                    // A line is two columns' six numbers; n <= 31 stops at 31-36, giving 11 lines.
                    Group(game.midButtonContainer, "Line" + n + "-" + (n + 5), 0, Enumerable.Range(n, 6).ToArray());
                }
            }
            // Inside bets all pass 0, which C# converts to the enum implicitly; TopLine covers 0,
            // 00 (37), 1, 2 and 3.
            Group(game.midButtonContainer, "TopLine", 0, 0, 37, 1, 2, 3);
            for (int k = 0; k < 3; k++)
            {
                // C1 + k and R1 + k rely on enum arithmetic, so each set needs consecutive
                // members. Column k takes the row where (n-1)%3 == k, so k = 0 gives 1, 4, up to
                // 34, and Dozen k takes 12k+1 to 12k+12.
                Group(game.leftButtonContainer, "Column" + (k + 1), ButtonConnecter.GroupBetType.C1 + k, all.Where(n => (n - 1) % 3 == k).ToArray());
                Group(game.leftButtonContainer, "Dozen" + (k + 1), ButtonConnecter.GroupBetType.R1 + k, all.Skip(12 * k).Take(12).ToArray());
            }
            Group(game.rightButtonContainer, "1to18", ButtonConnecter.GroupBetType.FH, all.Take(18).ToArray());
            Group(game.rightButtonContainer, "19to36", ButtonConnecter.GroupBetType.SH, all.Skip(18).ToArray());
            // The red and black numbers come from the game's own string arrays, parsed with
            // int.Parse, which throws on a non-numeric entry.
            Group(game.rightButtonContainer, "Red", ButtonConnecter.GroupBetType.RED, game.redButtonID.Select(int.Parse).ToArray());
            Group(game.rightButtonContainer, "Black", ButtonConnecter.GroupBetType.BLACK, game.blackButtonID.Select(int.Parse).ToArray());
            Group(game.rightButtonContainer, "Odd", ButtonConnecter.GroupBetType.ODD, all.Where(n => n % 2 == 1).ToArray());
            Group(game.rightButtonContainer, "Even", ButtonConnecter.GroupBetType.EVEN, all.Where(n => n % 2 == 0).ToArray());

            GameObject panel = Child(root, "ButtonPanel");
            // This table adds a 5000 chip, eight denominations in all.
            game.selectedChip = Chips(panel, 1, 5, 10, 50, 100, 500, 1000, 5000);
            game.chipHightLight = Img(panel, "ChipHighlight").transform;
            game.clearBtn = Btn(panel, "ClearBtn", "CLEAR", null);
            game.rebetBtn = Btn(panel, "RepeatBtn", "REPEAT", null);
            game.doubleUpBtn = Btn(panel, "DoubleBtn", "DOUBLE", null);
            game.infoBtn = Btn(panel, "InfoBtn", "INFO", null);
            game.betBtn = Btn(panel, "BetBtn", "BET", null);
            game.takeBtn = Btn(panel, "TakeBtn", "TAKE", null);
            game.ButtonBlocker = Img(root, "ButtonBlocker", false);

            // The chained assignment stores the wheel on the game and keeps it locally, so the
            // wheel component and the ring are built inside it.
            GameObject wheel = game.wheel = Child(root, "Wheel");
            W wheelR = wheel.AddComponent<W>();
            wheelR.numberWheel = Ring(wheel, "NumberRing", 38);     // 00 is pocket 37
            // The Ball component goes on the Ball image's own object.
            wheelR.ball = Img(wheel, "Ball").gameObject.AddComponent<Ball>();
            game.pillerAnim = Anim(root, "Piller");
            game.winMarker = Img(root, "WinMarker", false).gameObject;
            GameObject tray = Child(root, "WinTray");
            game.winNumberI = Img(tray, "WinNumberImg");
            game.WinNumber = Label(tray, "WinNumber", "");
            game.powerspinImage = Img(root, "PowerSpin");
            // The bet chip prefab is built under prefabs with an empty Text child for its amount.
            game.betChipPrefab = Img(prefabs, "BetChip").gameObject;
            Label(game.betChipPrefab, "Text", "");

            game.TimerTxt = Label(root, "TimerTxt", "");
            game.TimerImage = Img(root, "TimerImage");
            game.txtRoomID = Label(root, "RoomIDTxt", "");
            game.txtInPlay = Label(root, "InPlayTxt", "");
            game.txtBalance = Label(root, "BalanceTxt", "");
            game.txtMsg = Label(root, "MsgTxt", "");
            game.winText = Label(root, "WinTxt", "");
            game.Result = Label(root, "ResultTxt", "");
            game.splitIndicatorTxt = Label(root, "SplitTxt", "");
            // The roulette strip holds fifteen result labels.
            game.gamePlayHis = Labels(Child(root, "ResultStrip"), "Result", 15);
            game.infoPanel = InfoPanelOf(root).gameObject;
            // Returning the game lets each scene add its own fields before it calls
            // FillUnassigned.
            return game;
        }

        static void Group(Transform parent, string name, ButtonConnecter.GroupBetType type, params int[] numbers)
        {
            // The group's name doubles as its caption, and ConnectButtons holds the number
            // buttons' names, so TopLine yields "0", "37", "1", "2" and "3".
            ButtonConnecter group = Btn(parent.gameObject, name, name, null).gameObject.AddComponent<ButtonConnecter>();
            group.ConnectButtons = Array.ConvertAll(numbers, n => n.ToString());
            group._groupBetTypes = type;
        }
    }
}
