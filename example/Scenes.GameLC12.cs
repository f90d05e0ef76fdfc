// The Lucky 3 min scene (room LC12_1, "GameLC12"): the GameLC12 screen with what its scripts look up or reference.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        static void BuildGameLC12()
        {
            GameObject root = GameRoot("GameLC12", out GameObject prefabs);
            // The number buttons read betButtonKeys and call getCurrentIndex on this freshly added
            // component, so the seat names and captions come from GameLC12 itself.
            GameLC12 game = root.AddComponent<GameLC12>();

            // the twelve numbers in a grid of three rows, each named by its seat key and showing its chips in
            // child(1).child(0); first, so that GameObject.Find finds seat "10" before random button "10"
            GameObject numbers = Child(root, "Numbers");
            // The GridLayoutGroup lays out the numbers, so no button positions are set here.
            numbers.AddComponent<GridLayoutGroup>();
            game.betButtonContainer = numbers.transform;
            // One button is made per key, in the array's order, so betButtons[i] belongs to
            // betButtonKeys[i].
            game.betButtons = Array.ConvertAll(game.betButtonKeys, key =>
            {
                // The button's name is its key, and its caption is the key's index plus one: a key
                // at index 0 reads "1", one at index 11 reads "12".
                Button number = Btn(numbers, key, (game.getCurrentIndex(key) + 1).ToString(), null);
                // The Chips child with its empty Text is where that seat's staked amount is shown.
                Label(Child(number.gameObject, "Chips"), "Text", "");
                number.gameObject.AddComponent<ButtonLC12>();
                return number;
            });
            GameObject rows = Child(root, "Rows");
            for (int r = 0; r < 3; r++)
            {
                // Row r+1 covers the four seats r0 to r3; for r = 1, R2 connects "10", "11", "12"
                // and "13".
                GroupBtnLC group = Img(rows, "R" + (r + 1)).gameObject.AddComponent<GroupBtnLC>();
                group.ConnectButtons = new[] { r + "0", r + "1", r + "2", r + "3" };
                Label(group.gameObject, "Text", "ROW " + (r + 1));
                Label(Child(group.gameObject, "Chips"), "Text", "");
            }

            GameObject panel = Child(root, "ButtonPanel");
            game.selectedChip = Chips(panel, 1, 5, 10, 50, 100, 500, 1000);
            game.redButton = Btn(panel, "RedBtn", "RED", null);
            game.blackButton = Btn(panel, "BlackBtn", "BLACK", null);
            game.oddButton = Btn(panel, "OddBtn", "ODD", null);
            game.evenButton = Btn(panel, "EvenBtn", "EVEN", null);
            // The four random buttons carry plain numeric names, which is why the seats are built
            // first.
            game.secLeftRandom = Btns(Child(panel, "Random"), "4", "6", "8", "10");
            game.clearBtn = Btn(panel, "ClearBtn", "CLEAR", null);
            game.rebetBtn = Btn(panel, "RepeatBtn", "REPEAT", null);
            game.doubleUpBtn = Btn(panel, "DoubleBtn", "DOUBLE", null);
            game.infoBtn = Btn(panel, "InfoBtn", "INFO", null);
            game.infoBtn.gameObject.AddComponent<Animator>();
            game.betButton = Btn(panel, "BetBtn", "BET", null);
            game.autoClaim = Child(panel, "AutoClaim").AddComponent<Toggle>();
            Label(game.autoClaim.gameObject, "Label", "AUTO CLAIM");
            // isOn is set before the listener is added, so building the scene does not call
            // AutoClaimToggle.
            game.autoClaim.isOn = true;
            // The listener ignores the new bool and calls AutoClaimToggle on every change.
            game.autoClaim.onValueChanged.AddListener(on => game.AutoClaimToggle());
            // The print toggle gets a label but no listener here, and its isOn is left as the
            // component's default.
            game.printToggle = Child(panel, "PrintToggle").AddComponent<Toggle>();
            Label(game.printToggle.gameObject, "Label", "PRINT");
            game.ButtonBlocker = Img(root, "ButtonBlocker", false);
            game.buttonBlocker2 = Img(root, "ButtonBlocker2", false);

            // the result: the spin over the twelve cards, the drawn number and the strip of the last ten
            game.wheelSpinpanel = Img(root, "SpinPanel").gameObject;
            // SpinPanelLC sits on the spin panel object itself, and the twelve cards below are its
            // grandchildren.
            game.wheelSpinpanel.AddComponent<SpinPanelLC>();
            GameObject cards = Child(game.wheelSpinpanel, "Cards");
            cards.AddComponent<GridLayoutGroup>();
            // The cards are named Card1 to Card12, counted from one, unlike the seat keys.
            for (int i = 1; i <= 12; i++)
            {
                Img(cards, "Card" + i);
            }
            GameObject result = Child(root, "ResultPanel");
            game.ResultNumber = Img(result, "ResultNumber");
            game.ResultLogo = Img(result, "ResultLogo");
            game.powerSpinImage = Img(result, "PowerSpin");
            // There are twelve number sprites and twelve icons, one per card, but five power-value
            // sprites.
            game.numbersSprite = Sprites("Number", 12);
            game.numberIcons = Sprites("Icon", 12);
            game.powerValSprite = Sprites("PowerVal", 5);
            GameObject history = Child(root, "ResultStrip");
            game.gamePlayHis = new Transform[10];
            for (int i = 0; i < 10; i++)
            {
                GameObject item = Child(history, "Result" + i);
                Img(item, "Icon");
                // Each strip entry's Bonus image is built with the flag false, unlike its Icon.
                Img(item, "Bonus", false);
                Label(item, "Number", "");
                Label(item, "Time", "");
                // gamePlayHis keeps the item's Transform, and the Icon, Bonus, Number and Time
                // children are reached through it by name.
                game.gamePlayHis[i] = item.transform;
            }

            game.txtTimer = Label(root, "TimerTxt", "");
            game.txtRoomID = Label(root, "RoomIDTxt", "");
            game.drawTime = Label(root, "DrawTimeTxt", "");
            game.txtInPlay = Label(root, "InPlayTxt", "");
            game.winTxt = Label(root, "WinTxt", "");
            game.txtMsg = Label(root, "MsgTxt", "");
            game.currentDate = Label(root, "CurrentDate", "");
            game.instructionPanel = Child(root, "InstructionPanel").AddComponent<InstructionPanel>();
            // The status message label is a child of the instruction panel, not of the root.
            game.infoStatusMsg = Label(game.instructionPanel.gameObject, "InfoStatusMsg", "");

            GameObject info = game.infoPanel = InfoPanelOf(root).gameObject;
            // Only the version label is built inside the info panel here; the date label sits on
            // the root.
            game.gameVersion = Label(info, "GameVersion", "");

            // FillUnassigned runs after every field has been set.
            FillUnassigned("GameLC12");
        }
    }
}
