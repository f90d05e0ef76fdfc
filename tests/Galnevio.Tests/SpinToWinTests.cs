using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Galnevio.Tests
{
    /// <summary>
    /// Spin2Win (STW1) and Spin2Win 2 (STW2) from the lobby: a round each, STW1's TAKE of a win, STW2's ticket slip
    /// and auto-claimed win, and its results in INFO.
    /// </summary>
    [Collection("engine")]
    public class SpinToWinTests : ProgramTest
    {
        const string Stw1 = "Canvas/GameS2WPrint/", Stw2 = "Canvas/GameS2W2Print/";

        static void Enter(string name, string password, string room)
        {
            LogIn(name, password);
            UntilShown("\"Welcome, " + name.ToUpper() + "\"");
            Run("click " + room);
        }

        [Fact]
        public void Stw1TakesAWonTicketAndBettingReopens()
        {
            Enter("spinner", "spinner123", "STW1");
            // the next round opens after the last spin's stakes are cleared: chips placed at once stay
            RunUntil(() => Shown(Stw1 + "MsgTxt").Contains("Your Minimum Bet is 1"), 45, "no round");
            int balance = Number(Balance);
            Run("click Chip1");
            // Odd and Even each put the chip on five numbers: 10 × 1 plus 100 on 3 makes 110.
            Run("click OddBtn");
            Run("click EvenBtn");
            Run("click Chip100");
            Run("click " + Stw1 + "BetContainer/3");
            Run("wait 1.5");
            Assert.Equal(110, Number(Stw1 + "InPlayTxt"));
            Run("click BetBtn");
            UntilShown("Your Bet has been Accepted", 5, Stw1 + "MsgTxt");
            Assert.Equal(balance - 110, Number(Balance));

            // every number holds a chip: the spin wins and TAKE claims the win
            RunUntil(() => GameObject.Find("TakeBtn").GetComponent<Button>().interactable, 25, "no TAKE");
            string result = Regex.Match(Shown(Stw1 + "ResultTxt"), "\"(\\d)\"").Groups[1].Value;
            Assert.Contains("Result0: \"" + result + "\"", Shown(Stw1 + "ResultStrip"));
            Run("click TakeBtn");
            UntilShown("This is Bet Time", 5, Stw1 + "MsgTxt");
            // A win pays 9 times the stake on the drawn number: 9 × 101 = 909 on 3, otherwise 9 ×
            // 1 = 9.
            Assert.Equal(balance - 110 + (result == "3" ? 909 : 9), Number(Balance));
            Assert.Equal(0, Number(Stw1 + "InPlayTxt"));

            // the next round takes chips again
            string spin = Shown(Stw1 + "RoomIDTxt");
            // RoomIDTxt changes when the next round starts.
            RunUntil(() => Shown(Stw1 + "RoomIDTxt") != spin, 10, "no next round");
            Run("click Chip5");
            Run("click " + Stw1 + "BetContainer/4");
            // Only the new 5 is in play, so the previous stakes were cleared.
            Assert.Equal(5, Number(Stw1 + "InPlayTxt"));
        }

        [Fact]
        public void Stw2PrintsTheTicketSlipAndCreditsAnAutoClaimedWin()
        {
            string printed = Path.Combine(Path.GetTempPath(), "galnevio-slips-" + Guid.NewGuid());
            Environment.SetEnvironmentVariable("GALNEVIO_PRINTER_DIR", printed);
            try
            {
                Enter("spintwo", "spintwo123", "STW2");
                // This waits until the next spin's time is filled in, which marks the room as
                // initialised.
                RunUntil(() => Shown(Stw2 + "NextSpinTxt").Contains("M\""), 5, "no init");
                // the server answers each change of the auto-claim checkbox
                Run("toggle AutoClaim");
                UntilShown("AUTO CLAIM ENABLED", 5, Stw2 + "MsgTxt");
                Run("toggle AutoClaim");
                UntilShown("AUTO CLAIM DISABLED", 5, Stw2 + "MsgTxt");
                Run("toggle AutoClaim");
                UntilShown("AUTO CLAIM ENABLED", 5, Stw2 + "MsgTxt");

                UntilShown("Place your chips", 40, Stw2 + "MsgTxt");
                int balance = Number(Balance);
                // a number takes up to 5000
                Run("click Chip1000");
                // Five clicks make 5000. The sixth would make 6000 and is refused.
                for (int i = 0; i < 6; i++)
                {
                    Run("click " + Stw2 + "BetContainer/3");
                }
                Assert.Contains("Maximum bet limit reached", Shown(Stw2 + "MsgTxt"));
                // The refused stakes are cleared before the real bet.
                Run("click ClearBtn");
                Run("click Chip10");
                Run("click OddBtn");
                Run("click EvenBtn");
                // 10 on each of the ten numbers makes the slip's Play Point of 100.
                Run("click BetBtn");
                UntilShown("YOUR BET HAS BEEN ACCEPTED WITH ID: ", 5, Stw2 + "MsgTxt");
                string id = Regex.Match(Shown(Stw2 + "MsgTxt"), "ID: (\\d+)").Groups[1].Value;
                string slip = File.ReadAllText(Assert.Single(Directory.GetFiles(printed)));
                Assert.Contains("Ticket ID : " + id, slip);
                Assert.Contains("Single 3 : 10", slip);
                Assert.Contains("Play Point : 100", slip);

                // every number holds a chip: the win (90) is credited when it is drawn
                UntilShown("BalChipTxt: \"" + (balance - 10) + "\"", 30, "Canvas/Header/Balance");

                // INFO lists the room's results, and the same by date
                RunUntil(() => GameObject.Find("InfoBtn").GetComponent<Button>().interactable, 15, "no INFO");
                Run("click InfoBtn");
                UntilShown("0R/Result: \"", 5, Stw2 + "InfoPanel/ResultTab");
                string results = Shown(Stw2 + "InfoPanel/ResultTab");
                Run("click " + Stw2 + "InfoPanel/ResultTab/ViewBtn");
                RunUntil(() => !Shown(Stw2 + "InfoPanel/ResultTab").Contains("Loading..."), 5, "results not loaded");
                // The list by date must match the room's list.
                Assert.Equal(results, Shown(Stw2 + "InfoPanel/ResultTab"));
            }
            finally
            {
                Environment.SetEnvironmentVariable("GALNEVIO_PRINTER_DIR", null);
                if (Directory.Exists(printed))
                {
                    Directory.Delete(printed, true);
                }
            }
        }
    }
}
