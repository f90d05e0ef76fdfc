using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Galnevio.Tests
{
    /// <summary>
    /// Lucky 3 min (LC12_1) from the lobby: a round on the stand-in server's clock, and the rules it rests on.
    /// </summary>
    [Collection("engine")]
    public class LuckyTwelveTests : ProgramTest
    {
        const string Game = "Canvas/GameLC12/";

        static void EnterGame(string name, string password)
        {
            LogIn(name, password);
            UntilShown("\"Welcome, " + name.ToUpper() + "\"");
            Run("click LC12_1");
            // This waits only until the game's timer is shown at all.
            UntilShown(Game + "TimerTxt", 5, Game + "TimerTxt");
        }

        // The next round's betting: the result's pause ("00:00"), then the new countdown.
        static void OpenRound()
        {
            UntilShown(Game + "TimerTxt: \"00:00\"", 20, Game + "TimerTxt");
            // "00:1" matches the first seconds of the new countdown.
            UntilShown(Game + "TimerTxt: \"00:1", 20, Game + "TimerTxt");
        }

        // Every number once (odd and even) at 10: one of them wins 11 a chip.
        static int BetEveryNumber()
        {
            int balance = Number(Balance);
            Run("click Chip10");
            Run("click OddBtn");
            Run("click EvenBtn");
            Run("click " + Game + "Numbers/00");
            Run("rclick " + Game + "Numbers/00");
            // ODD and EVEN at 10 cover all twelve numbers, 120. The click and rclick on 00 leave
            // it unchanged.
            Assert.Equal(120, Number(Game + "InPlayTxt"));
            Run("click BetBtn");
            UntilShown("YOUR BET HAS BEEN ACCEPTED WITH ID: ", 5, Game + "MsgTxt");
            Assert.Equal(balance - 120, Number(Balance));
            return balance - 120;
        }

        [Fact]
        public void ARoundTakesTheTicketAndShowsTheResultAndTheWin()
        {
            EnterGame("lucky", "lucky123");
            OpenRound();
            BetEveryNumber();

            // the drawn number on the result panel and in the strip (shown 1..12), and the win
            UntilShown(Game + "WinTxt: \"110\"", 25, Game + "WinTxt");
            int shown = Number(Game + "ResultStrip/Result0/Number");
            // The strip counts from 1 and the sprite names from 0, so a shown 5 means "Number4".
            Assert.Equal("Number" + (shown - 1), GameObject.Find("ResultNumber").GetComponent<Image>().sprite.name);
        }

        [Fact]
        public void ARowTakesBackOnlyItsOwnChipsASeatStopsAt10000AndAGroupAtTheBalance()
        {
            EnterGame("lucky", "lucky123");
            OpenRound();
            Run("click Chip10");
            Run("click R2");
            Run("click R2");
            Assert.Contains("R2/Chips/Text: \"20\"", Shown(Game + "Rows"));
            Run("rclick " + Game + "Numbers/10");
            // The rclick on number 10 took back one of the row's chips on it, leaving the row at
            // 10.
            Assert.Contains("R2/Chips/Text: \"10\"", Shown(Game + "Rows"));
            // a chip of the number itself is taken back without touching the row's
            Run("click " + Game + "Numbers/10");
            Run("rclick " + Game + "Numbers/10");
            Assert.Contains("R2/Chips/Text: \"10\"", Shown(Game + "Rows"));
            Run("rclick R2");
            string numbers = Shown(Game + "Numbers");
            Assert.Contains("10/Chips/Text: \"\"", numbers);
            Assert.Contains("11/Chips/Text: \"10\"", numbers);
            Assert.Contains("13/Chips/Text: \"10\"", numbers);
            Assert.Contains("R2/Chips/Text: \"\"", Shown(Game + "Rows"));
            // Seat 10 is now empty, and the row's other seats keep 10 each: 30.
            Assert.Equal(30, Number(Game + "InPlayTxt"));
            Run("click ClearBtn");
            Assert.Equal(0, Number(Game + "InPlayTxt"));

            Run("click Chip1000");
            for (int i = 0; i < 11; i++)
            {
                Run("click " + Game + "Numbers/23");
            }
            // The eleventh 1000 would take seat 23 to 11000, so it is refused and 10000 stays in
            // play.
            Assert.Contains("Maximum bet limit reached", Shown(Game + "MsgTxt"));
            Assert.Equal(10000, Number(Game + "InPlayTxt"));
            // BLACK is refused too: 12 (seat 23) is one of its numbers
            Run("click BlackBtn");
            Assert.Equal(10000, Number(Game + "InPlayTxt"));

            // RED stakes its six numbers: at 1000 it needs 6000, more than the 5000..5999 left
            while (Number(Balance) >= 6000)
            {
                Run("click " + Game + "Numbers/00");
            }
            int balance = Number(Balance);
            Run("click RedBtn");
            Assert.Contains("NOT ENOUGH POINTS AND TOP UP YOUR ACCOUNT", Shown(Game + "MsgTxt"));
            // A refused bet leaves the balance untouched.
            Assert.Equal(balance, Number(Balance));
        }

        [Fact]
        public void AutoClaimCreditsTheWinAtTheResultAndPrintingIsKeptForTheNextStart()
        {
            EnterGame("claimer", "claimer123");
            // Printing starts on for this account.
            Assert.Contains("PrintToggle: toggle on", Shown(Game + "ButtonPanel"));
            UntilShown("AUTO CLAIM DISABLED", 5, Game + "MsgTxt");
            Run("toggle AutoClaim");
            UntilShown("AUTO CLAIM ENABLED", 5, Game + "MsgTxt");
            OpenRound();
            int balance = BetEveryNumber();

            // the win is credited at the result: "lucky" carries the new balance
            UntilShown("BalChipTxt: \"" + (balance + 110) + "\"", 40, "Canvas/Header/Balance");
            Run("toggle AutoClaim");
            UntilShown("AUTO CLAIM DISABLED", 5, Game + "MsgTxt");

            Run("toggle PrintToggle");
            // The print setting just turned off must still be off after the restart.
            StartProgram();
            EnterGame("claimer", "claimer123");
            Assert.Contains("PrintToggle: toggle off", Shown(Game + "ButtonPanel"));
        }
    }
}
