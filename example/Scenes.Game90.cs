// The Triple Chance scene (room TC1, "Game90"): the Game screen with what its scripts look up or reference.
using Galnevio;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        static void BuildGame90()
        {
            // The root comes back inactive and named "Game90". The prefabs holder is an inactive
            // child of the GameCanvas object.
            GameObject root = GameRoot("Game90", out GameObject prefabs);
            // in this scene the game is the canvas's first child, where UIManager.OnDownloadSuccess takes it from
            root.transform.SetParent(prefabs.transform.parent);
            // SetParent appends the root after Prefabs, so without this step Prefabs would stay
            // child 0 of the canvas.
            root.transform.SetAsFirstSibling();
            Game game = root.AddComponent<Game>();

            // The three seat prefabs are alike: an image with UISetup whose child 0 is an outlined
            // Text for the seat's number.
            game.singleBetSlotPrefab = SeatPrefab(prefabs, "SingleSeat");
            game.doubleBetSlotPrefab = SeatPrefab(prefabs, "DoubleSeat");
            game.tripleBetSlotPrefab = SeatPrefab(prefabs, "TripleSeat");
            // The Number, PlayFor and Win texts are children found by name, so renaming them here
            // breaks the lookups.
            game.betSlotInfoPrefab = InfoPrefab(prefabs, "BetSlotInfo", "NumberTxt", "PlayForTxt", "WinTxt");
            game.betSlotInfoRPrefab = InfoPrefab(prefabs, "BetSlotInfoR", "NumberTxt", "PlayForTxt", "WinTxt");
            game.totalPlayInfoPrefab = InfoPrefab(prefabs, "TotalPlayInfo", "WinTxt");
            game.totalPlayInfoRPrefab = InfoPrefab(prefabs, "TotalPlayInfoR", "WinTxt");
            game.winDialogPrefab = WinDialogOf(prefabs);
            game.lastGameHistoryPrefab = Child(prefabs, "LastGameHistory");
            game.lastGameHistoryPrefab.AddComponent<LastGameHistory>();

            // the seats: singles and doubles first, so that GameObject.Find finds seat "3" before line selector "3"
            game.singleBetContainer = Child(root, "Singles");
            game.doubleBetContainer = Child(root, "Doubles");
            // One object serves as both the triple container and the right panel that switches the
            // pages of triples.
            game.tripleBetContainer = game.rightPanel = Child(root, "RightPanel");
            tripleNumberPanelSwitch pages = game.rightPanel.AddComponent<tripleNumberPanelSwitch>();
            // Both arrays hold one entry per page of 100 triples and are filled by index k in the
            // loop below.
            pages.tripleNumberPan = new GameObject[10];
            pages.tripleBetTabHeader = new Button[10];
            GameObject tabs = Child(game.rightPanel, "Tabs");
            for (int k = 0; k < 10; k++)
            {
                // The lambda captures this per-iteration copy, because the loop variable k is
                // shared across iterations and would read 10 after the loop ends.
                int page = k;
                // For k = 3 this gives "300", so the page is named "300Pan", the tab "Tab300" and
                // its label "300-399". D3 keeps k = 0 as "000".
                string name = (k * 100).ToString("D3");
                pages.tripleNumberPan[k] = Child(game.rightPanel, name + "Pan");
                Child(pages.tripleNumberPan[k], "InnerFrame");
                // Each triple page gets its own Rows and Columns selectors, with tab set to the
                // page index.
                LineSelectors(pages.tripleNumberPan[k], 3, k);
                pages.tripleBetTabHeader[k] = Btn(tabs, "Tab" + name, name + "-" + (k * 100 + 99), () => pages.panSwitcher(page));
                pages.tripleBetTabHeader[k].gameObject.AddComponent<Tab>();
            }
            // The doubles' selectors sit directly under the root as section 2, and are added after
            // the Singles, Doubles and RightPanel children.
            LineSelectors(root, 2, 0);

            GameObject panel = Child(root, "ButtonPanel");
            // This makes seven chips named Chip1 to Chip1000, each carrying its value in
            // HoverButton.
            game.selectedChip = Chips(panel, 1, 5, 10, 50, 100, 500, 1000);
            // A null handler means no listener is added to these buttons.
            game.clearBtn = Btn(panel, "ClearBtn", "CLEAR", null);
            game.rebetBtn = Btn(panel, "RepeatBtn", "REPEAT", null);
            game.doubleUpBtn = Btn(panel, "DoubleBtn", "DOUBLE", null);
            game.infoBtn = Btn(panel, "InfoBtn", "INFO", null);
            game.infoBtn.gameObject.AddComponent<Animator>();
            game.betBtn = Btn(panel, "BetBtn", "BET", null);
            // Each random button is named and labelled by its count, seven per side.
            game.secLeftRandom = Btns(Child(panel, "LeftRandom"), "5", "10", "15", "20", "25", "50", "75");
            game.secRightRandom = Btns(Child(panel, "RightRandom"), "5", "10", "15", "20", "25", "50", "100");
            game.randSpritesDisabled = Sprites("RandDisabled", 8);
            game.randSpritesEnabled = Sprites("RandEnabled", 8);
            game.ButtonBlocker = Img(root, "ButtonBlocker", false);
            game.buttonBlocker2 = Img(root, "ButtonBlocker2", false);

            game.betSlotInfoLayer = Child(root, "BetSlotInfoLayer");
            game.insuffBalanceBox = Img(game.betSlotInfoLayer, "InsuffBalanceBox", false).gameObject;
            Label(game.insuffBalanceBox, "Text", "");
            game.insuffBalanceBoxR = Img(game.betSlotInfoLayer, "InsuffBalanceBoxR", false).gameObject;
            Label(game.insuffBalanceBoxR, "Text", "");

            // There are three rings of ten pockets each, with number n at pocket n.
            game.wheel = WheelOf(root, prefabs, "outerWheel", "midWheel", "innerWheel").gameObject;
            game.highlight = HighlightOf(root).gameObject;
            game.frameSparkle = Anim(root, "FrameSparkle");
            game.highSparkle = Anim(root, "HighSparkle");
            game.blinkAnimator = Anim(root, "Blink");

            game.txtTimer = Label(root, "TimerTxt", "");
            game.txtRoomID = Label(root, "RoomIDTxt", "");
            game.nextSpin = Label(root, "NextSpinTxt", "");
            game.txtInPlay = Label(root, "InPlayTxt", "");
            game.winTxt = Label(root, "WinTxt", "");
            game.Result = Label(root, "ResultTxt", "");
            game.txtMsg = Label(root, "MsgTxt", "");
            game.leftTxt = Img(root, "LeftTxt");
            GameObject history = Child(root, "ResultStrip");
            // The strip holds 15 past results, Result0 to Result14, each paired with Time0 to
            // Time14.
            game.gamePlayHis = Labels(history, "Result", 15);
            game.spinTime = Labels(history, "Time", 15);

            // The root is named "Game90", not a JJ or LC12 scene, so the bet details row's Seat is
            // a Text label rather than an image.
            GameObject info = game.infoPanel = InfoPanelOf(root).gameObject;
            game.infoTextMsg = Label(info, "InfoTextMsg", "");
            game.currentDate = Label(info, "CurrentDate", "");
            game.currentTime = Label(info, "CurrentTime", "");
            game.gameVersion = Label(info, "GameVersion", "");

            // This walks every component under the scene's root objects, inactive ones included,
            // which reaches this root through GameCanvas.
            FillUnassigned("Game90");
        }

        // The line selectors of a section (2 the doubles, 3 a page of triples): "0".."9" under Rows (seats n0..n9)
        // and under Columns (seats 0n..9n); a left click bets the line, a right click takes its last chips back.
        static void LineSelectors(GameObject parent, int section, int tab)
        {
            // Rows are built first, then Columns.
            foreach (bool row in new[] { true, false })
            {
                GameObject lines = Child(parent, row ? "Rows" : "Columns");
                for (int n = 0; n < 10; n++)
                {
                    // For n = 4, a row is labelled "40-49" and a column "04-94".
                    Button button = Btn(lines, n.ToString(), row ? n + "0-" + n + "9" : "0" + n + "-9" + n, null);
                    GroupBtnScript selector = button.gameObject.AddComponent<GroupBtnScript>();
                    selector.section = section;
                    selector.row = row;
                    selector.tab = tab;
                    // The left click on the button goes to the selector's btnClick, which reads
                    // the section, row and tab set just above.
                    button.onClick.AddListener(selector.btnClick);
                }
            }
        }
    }
}
