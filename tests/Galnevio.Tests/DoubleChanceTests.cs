/*
 * Plays one Double Chance round through the program's scripted commands. It logs in, opens DC1 and
 * waits for betting to open. It then stakes singles and a random pick, and places and removes a
 * column and a double. After doubling and betting, it checks the balance, the two highlighted
 * wheel digits, the win worked out from the stakes and the result strip.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Galnevio.Tests
{
    /// <summary>
    /// Double Chance (DC1) from the lobby: a round on the stand-in server's clock.
    /// </summary>
    [Collection("engine")]
    public class DoubleChanceTests : ProgramTest
    {
        const string Game = "Canvas/GameDC/";

        [Fact]
        public void ARoundTakesTheTicketAndShowsTheResultOnTheTwoWheelsAndTheWin()
        {
            LogIn("double", "double123");
            UntilShown("\"Welcome, DOUBLE\"");
            Run("click DC1");
            UntilShown(Game + "MsgTxt: \"Place your chips\"", 40, Game + "MsgTxt");
            int balance = Number(Balance);
            Run("click Chip10");
            for (int n = 0; n < 10; n++)
            {
                Run("click " + Game + "Singles/" + n);
            }
            // The ten singles at 10 make 100 and the column and double are right-clicked off
            // again, so the 150 asserted below leaves 50 to LeftRandom/5.
            Run("click LeftRandom/5");
            Run("click " + Game + "Doubles/42");
            Run("click " + Game + "Columns/4");
            Run("rclick " + Game + "Columns/4");
            Run("rclick " + Game + "Doubles/42");
            Assert.Equal(150, Number(Game + "InPlayTxt"));
            // The balance must fall by 300 after BET, twice the 150 in play, which is what
            // DoubleBtn is expected to do.
            Run("click DoubleBtn");
            Run("click BetBtn");
            UntilShown("YOUR BET HAS BEEN ACCEPTED WITH ID: ", 5, Game + "MsgTxt");
            Assert.Equal(balance - 300, Number(Balance));
            // The stakes are copied before the result arrives: each key is a bet's number as a
            // string, and each value is its chips.
            var stakes = GameController.Instance.previousBet.ToList();

            // the tens on the mid wheel, the units on the inner one; a single pays 9, a double 90
            UntilShown(Game + "WinTxt: \"", 25, Game + "WinTxt");
            string result = Regex.Match(Shown(Game + "ResultTxt"), "\"(\\d\\d)\"").Groups[1].Value;
            Assert.Contains("MidHighlight/Text: \"" + result[0] + "\"", Shown(Game + "Highlight"));
            Assert.Contains("InnerHighlight/Text: \"" + result[1] + "\"", Shown(Game + "Highlight"));
            // A stake wins when the two-digit result ends with its key. With result "47", a stake
            // of 10 on single "7" adds 90, 10 on double "47" adds 900, and 10 on "46" adds
            // nothing.
            int win = stakes.Where(s => result.EndsWith(s.Key)).Sum(s => s.Value * (s.Key.Length == 1 ? 9 : 90));
            Assert.Equal(win, Number(Game + "WinTxt"));
            // The newest result must be the strip's first entry, Result0.
            Assert.Contains("ResultStrip/Result0: \"" + result + "\"", Shown(Game + "ResultStrip"));
            UntilShown(Game + "MsgTxt: \"Place your chips\"", 25, Game + "MsgTxt");
        }
    }
}
