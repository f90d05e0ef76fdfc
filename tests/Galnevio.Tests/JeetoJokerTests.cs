using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Galnevio.Tests
{
    /// <summary>
    /// Jeeto Joker (JJ1) from the lobby: a round on the stand-in server's clock, and the card groups.
    /// </summary>
    [Collection("engine")]
    public class JeetoJokerTests : ProgramTest
    {
        const string Game = "Canvas/GameJJ_PS/";

        static void OpenRound()
        {
            LogIn("joker", "joker123");
            UntilShown("\"Welcome, JOKER\"");
            Run("click JJ1");
            UntilShown(Game + "MsgTxt: \"Place your chips\"", 40, Game + "MsgTxt");
        }

        // The card that an object's Rank and Suit images show, as "rc" ("" while it shows none).
        static string Card(string path)
        {
            // A missing Rank object gives "". When Rank is there, Suit is expected to be there
            // too.
            Image rank = GameObject.Find(path + "/Rank")?.GetComponent<Image>(), suit = GameObject.Find(path + "/Suit")?.GetComponent<Image>();
            // Both sprite names carry a four-character prefix before the rank or suit code.
            return rank != null && rank.enabled && suit.enabled ? rank.sprite.name.Substring(4) + suit.sprite.name.Substring(4) : "";
        }

        [Fact]
        public void ARoundTakesTheTicketAndShowsTheResultCardTheWinAndTheStrip()
        {
            OpenRound();
            int balance = Number(Balance);
            Run("click Chip10");
            Run("click " + Game + "Cards/00");
            Run("click " + Game + "Cards/13");
            Run("click Chip5");
            Run("click AH");
            Run("click AK");
            Run("rclick " + Game + "Cards/13");
            Run("click DoubleBtn");
            // Chip10 goes on 00 and 13; Chip5 on the hearts group (00, 10, 20) and the kings group
            // (20, 21, 22, 23); the rclick takes 13's 10 back. That leaves 15 + 5 + 10 + 5 + 5 + 5
            // = 45, which DOUBLE makes 90.
            Assert.Equal(90, Number(Game + "InPlayTxt"));
            Run("click BetBtn");
            UntilShown("YOUR BET HAS BEEN ACCEPTED WITH ID: ", 5, Game + "MsgTxt");
            Assert.Equal(balance - 90, Number(Balance));

            // the last card goes as the wheel turns, the drawn card shows 8 s into the spin; it pays 10 times its stake
            RunUntil(() => Card(Game + "Result") == "", 20, "no spin");
            RunUntil(() => Card(Game + "Result") != "", 30, "no result card");
            string result = Card(Game + "Result");
            // The doubled stakes left on the board after the bet.
            Dictionary<string, int> stakes = new Dictionary<string, int> { { "00", 30 }, { "10", 10 }, { "20", 20 }, { "21", 10 }, { "22", 10 }, { "23", 10 } };
            // A card without a stake gives a win of 0.
            UntilShown(Game + "WinTxt: \"" + (stakes.GetValueOrDefault(result) * 10) + "\"", 5, Game + "WinTxt");
            Assert.Equal(result, Card(Game + "ResultStrip/Result0"));
        }

        [Fact]
        public void AGroupStakesEachOfItsCardsAndTakesItsLastChipsBack()
        {
            OpenRound();
            Run("click Chip5");
            Run("click AH");
            Run("click AH");
            Run("click AK");
            string cards = Shown(Game + "Cards");
            Assert.Contains("00/Chip/Text: \"10\"", cards);
            // Two hearts chips plus one kings chip on the king of hearts: 5 + 5 + 5 = 15.
            Assert.Contains("20/Chip/Text: \"15\"", cards);
            Assert.Contains("23/Chip/Text: \"5\"", cards);
            Assert.Contains("01/Chip/Text: \"Play\"", cards);
            Assert.Contains("AH/Chip/Text: \"10\"", Shown(Game + "Groups"));

            // the hearts' last chips come back from their three cards, the king of hearts keeps the kings' chip
            Run("rclick AH");
            cards = Shown(Game + "Cards");
            Assert.Contains("00/Chip/Text: \"5\"", cards);
            Assert.Contains("10/Chip/Text: \"5\"", cards);
            Assert.Contains("20/Chip/Text: \"10\"", cards);
            Assert.Contains("AH/Chip/Text: \"5\"", Shown(Game + "Groups"));
            // Before the rclick, 00, 10 and 20 held 10, 10 and 15, and 21, 22 and 23 held 5 each,
            // 50 in all. Taking 5 from each of the three hearts gives 35.
            Assert.Equal(35, Number(Game + "InPlayTxt"));

            // DOUBLE leaves a card that would pass 10000 as it is and charges the others' doubling
            Run("click Chip1000");
            for (int i = 0; i < 6; i++)
            {
                Run("click " + Game + "Cards/13");
            }
            Run("click DoubleBtn");
            Assert.Contains("13/Chip/Text: \"6000\"", Shown(Game + "Cards"));
            // Doubling 13's 6000 would give 12000, over 10000, so it stays. The other 35 doubles
            // to 70, making 6070.
            Assert.Equal(6070, Number(Game + "InPlayTxt"));
        }
    }
}
