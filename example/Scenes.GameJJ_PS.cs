// The Jeeto Joker scene (room JJ1, "GameJJ_PS"): the GameJoker screen with what its scripts look up or reference.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        static void BuildGameJJ_PS()
        {
            GameObject root = GameRoot("GameJJ_PS", out GameObject prefabs);
            GameJoker game = root.AddComponent<GameJoker>();
            game.winDialogPrefab = WinDialogOf(prefabs);

            // the twelve cards "rc" (r: J, Q, K; c: hearts, spades, diamonds, clubs); child 1 the face, child 3 the chip
            GameObject cards = Child(root, "Cards");
            for (int r = 0; r < 3; r++)
            {
                for (int c = 0; c < 4; c++)
                {
                    ButtonJJ card = ChipHolder(cards, r + "" + c).AddComponent<ButtonJJ>();
                    card.gameObject.AddComponent<Button>().onClick.AddListener(card.numberSelection);
                    card.transform.GetChild(1).gameObject.AddComponent<Animator>();
                    card.transform.GetChild(1).gameObject.AddComponent<SpriteChangeJJ>();
                }
            }
            // the groups: a suit's three cards (AH, AS, AD, AC) and a rank's four (AJ, AQ, AK)
            GameObject groups = Child(root, "Groups");
            string[] suits = { "AH", "AS", "AD", "AC" }, ranks = { "AJ", "AQ", "AK" };
            for (int c = 0; c < 4; c++)
            {
                Group(groups, suits[c], true, c, "0" + c, "1" + c, "2" + c);
            }
            for (int r = 0; r < 3; r++)
            {
                Group(groups, ranks[r], false, r, r + "0", r + "1", r + "2", r + "3");
            }

            GameObject panel = Child(root, "ButtonPanel");
            game.selectedChip = Chips(panel, 1, 5, 10, 50, 100, 500, 1000);
            game.clearBtn = Btn(panel, "ClearBtn", "CLEAR", null);
            game.rebetBtn = Btn(panel, "RepeatBtn", "REPEAT", null);
            game.doubleUpBtn = Btn(panel, "DoubleBtn", "DOUBLE", null);
            game.infoBtn = Btn(panel, "InfoBtn", "INFO", null);
            game.betBtn = Btn(panel, "BetBtn", "BET", null);
            game.ButtonBlocker = Img(root, "ButtonBlocker", false);
            game.buttonBlocker2 = Img(root, "ButtonBlocker2", false);

            WheelJJ wheel = Rings(root, "outerWheel", "innerWheel").AddComponent<WheelJJ>();
            wheel.centerWheel = Anim(wheel.gameObject, "CenterWheel").gameObject;
            wheel.coinPSPrefab = Particles(prefabs, "CoinPS");
            wheel.powerSpinImg = Img(wheel.gameObject, "PowerSpin");
            wheel.powerValSprite = Sprites("PowerVal", 5);
            game.wheel = wheel.gameObject;
            HighLightJJ highlight = Child(root, "Highlight").AddComponent<HighLightJJ>();
            highlight.frame = Anim(highlight.gameObject, "Frame").gameObject;
            game.highlight = highlight.gameObject;

            // the result card and the strip of the last ten: rank and suit images (and the strip's power spin)
            game.rankSprites = Sprites("Rank", 3);
            game.suitSprites = Sprites("Suit", 4);
            game.powerValSprite = Sprites("PowerVal", 4);
            game.Result = Child(root, "Result").transform;
            Img(game.Result.gameObject, "Rank");
            Img(game.Result.gameObject, "Suit");
            GameObject strip = Child(root, "ResultStrip");
            game.gamePlayHis = new Transform[10];
            for (int i = 0; i < 10; i++)
            {
                game.gamePlayHis[i] = Child(strip, "Result" + i).transform;
                Array.ForEach(new[] { "Rank", "Suit", "Bonus" }, image => Img(game.gamePlayHis[i].gameObject, image));
            }

            game.txtTimer = Label(root, "TimerTxt", "");
            game.txtRoomID = Label(root, "RoomIDTxt", "");
            game.nextSpin = Label(root, "NextSpinTxt", "");
            game.txtInPlay = Label(root, "InPlayTxt", "");
            game.Balance = Label(root, "BalanceTxt", "");
            game.winTxt = Label(root, "WinTxt", "");
            game.txtMsg = Label(root, "MsgTxt", "");
            game.infoPanel = InfoPanelOf(root).gameObject;

            FillUnassigned("GameJJ_PS");
        }

        // A card or group button: its image, child 1 the face, child 3 the chip with its amount.
        static GameObject ChipHolder(GameObject parent, string name)
        {
            GameObject go = Img(parent, name).gameObject;
            Img(go, "Back");
            Img(go, "Face");
            Img(go, "Glow");
            Label(Img(go, "Chip").gameObject, "Text", "");
            return go;
        }

        // A group of cards: a left click stakes the chip on each card, a right click takes the group's last chips back.
        static void Group(GameObject parent, string name, bool suit, int tab, params string[] cards)
        {
            GroupButtonJJ group = ChipHolder(parent, name).AddComponent<GroupButtonJJ>();
            group._groupBetTypes = Enum.Parse<GroupButtonJJ.GroupBetType>(name);
            group.row = suit;
            group.tab = tab;
            group.ConnectButtons = cards;
        }
    }
}
