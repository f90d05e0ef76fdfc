using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Galnevio.Tests
{
    /// <summary>
    /// The roulettes RT1, RT2 and RT3 from the lobby: a round of each on the stand-in server's clock, with the rules
    /// they rest on (the group ids and what each pays, RT2's stakes sent at 10 s, the take flow).
    /// </summary>
    [Collection("engine")]
    public class RouletteTests : ProgramTest
    {

        // Logs in, enters the room and waits for the next round to open (the timer back at its seconds after a result).
        // The stand-in reads GALNEVIO_ROUND_SECONDS as each round opens: a round longer than the tests' 13 s is asked
        // until this one opens (a room that opens one meanwhile has it too, and is done with it before this round is).
        static void OpenRound(string room, string game, string name, int seconds = 13)
        {
            LogIn(name, name + "123");
            UntilShown("\"Welcome, " + name.ToUpper() + "\"");
            Run("click " + room);
            UntilShown("0\"", 40, game + "TimerTxt");
            string roundSeconds = Environment.GetEnvironmentVariable("GALNEVIO_ROUND_SECONDS");
            // This is set only while this round is awaited. The finally puts back the earlier
            // value even if the wait fails, and a null value removes the variable.
            Environment.SetEnvironmentVariable("GALNEVIO_ROUND_SECONDS", seconds.ToString());
            try
            {
                // With seconds = 25 this waits for a timer text ending in "25\"".
                UntilShown(seconds + "\"", 30, game + "TimerTxt");
            }
            finally
            {
                Environment.SetEnvironmentVariable("GALNEVIO_ROUND_SECONDS", roundSeconds);
            }
        }

        // The stakes as the table pays them: a chip on n numbers returns 36 / n chips (the top line of five, 7).
        static int Win(string game, int chip, params int[][] stakes)
        {
            string shown = Regex.Match(Shown(game + "ResultTxt"), "\"(\\d+)\"").Groups[1].Value;
            // "00" is number 37 in the stake lists, as the seat Numbers/37 is.
            int result = shown == "00" ? 37 : int.Parse(shown);
            // The result must also head the strip, which shows that the strip took it.
            Assert.Contains("ResultStrip/Result0: \"" + shown + "\"", Shown(game + "ResultStrip"));
            return stakes.Where(s => s.Contains(result)).Sum(s => chip * (s.Length == 5 ? 7 : 36 / s.Length));
        }

        static int[] Numbers(int from, int count, int step = 1)
        {
            return Enumerable.Range(0, count).Select(i => from + i * step).ToArray();
        }

        static readonly int[] Red = { 1, 3, 5, 7, 9, 12, 14, 16, 18, 19, 21, 23, 25, 27, 30, 32, 34, 36 };

        [Fact]
        public void ARoundOfRT1SendsEachGroupAndItsWinIsTaken()
        {
            const string Game = "Canvas/GameR/";
            // all up to the draw below needs the round's betting time, which closes at 10 s: 15 s of it
            OpenRound("RT1", Game, "roulette1", 25);
            int balance = Number(Balance);
            var stakes = new (string seat, int[] numbers)[]
            {
                (Game + "Numbers/17", new[] { 17 }), (Game + "Numbers/37", new[] { 37 }), ("Split17-20", new[] { 17, 20 }),
                ("Street13-15", Numbers(13, 3)), ("Corner17-21", new[] { 17, 18, 20, 21 }), ("TopLine", new[] { 0, 37, 1, 2, 3 }),
                ("Line31-36", Numbers(31, 6)), ("Column2", Numbers(2, 12, 3)), ("Dozen2", Numbers(13, 12)), ("1to18", Numbers(1, 18)),
                ("19to36", Numbers(19, 18)), ("Red", Red), ("Black", Numbers(1, 36).Except(Red).ToArray()),
                ("Odd", Numbers(1, 18, 2)), ("Even", Numbers(2, 18, 2)),
            };
            Run("click Chip10");
            foreach (var stake in stakes)
            {
                Run("click " + stake.seat);
            }
            // A chip on 0 is taken back by the right click. DoubleBtn then turns the fifteen
            // stakes of 10 into 20 each: 15 * 20 = 300.
            Run("click " + Game + "Numbers/0");
            Run("rclick " + Game + "Numbers/0");
            Run("click DoubleBtn");
            Assert.Equal(300, Number(Game + "InPlayTxt"));
            Run("click BetBtn");
            UntilShown("\"Your Bet has been Accepted\"", 5, Game + "MsgTxt");
            Assert.Equal(balance - 300, Number(Balance));
            Run("click " + Game + "Numbers/0");
            Run("click BetBtn");
            // 610 = 300 + 310. The second ticket holds the 300 still on the table plus 10 on 0.
            // Cancelling it below gives the 310 back.
            RunUntil(() => Number(Balance) == balance - 610, 5, "no second ticket");

            // before the draw the round's own ticket has its RT id, no win, result or status, and no place in the totals;
            // the second one is cancelled. INFO, off since the last round's betting closed, comes back with its result,
            // which shows half a second after the stand-in opens this round
            RunUntil(() => !Run("click InfoBtn").Contains("is not interactable"), 5, "INFO stays off");
            UntilShown("/GameIdTxt", 5, Game + "InfoPanel/HistoryTab");
            string open = Shown(Game + "InfoPanel/HistoryTab");
            // The largest Content index by string comparison is taken as the second ticket's row.
            Run("click Content/" + Regex.Matches(open, "Content/(\\d+)/TicketID").Max(m => m.Groups[1].Value));
            Run("click CancelBtn");
            RunUntil(() => Number(Balance) == balance - 300, 5, "not cancelled");
            Assert.Matches("/GameIdTxt: \"\\d+RT\\d+\"", open);
            Assert.Contains("/WonTxt: \"\"", open);
            Assert.Contains("/ClaimTxt: \"\"", open);
            Assert.Contains("/ResultTxt: \"\"", open);
            Assert.Contains("PlayTotal: \"0\"", open);
            Run("click " + Game + "InfoPanel/CloseButton");

            // every result wins something: the win waits for TAKE
            UntilShown("\"Congratulation!!! you Win.\"", 45, Game + "MsgTxt");
            // The chip is 20 because DOUBLE doubled every stake of 10.
            int win = Win(Game, 20, stakes.Select(s => s.numbers).ToArray());
            Assert.Contains("WinTxt: \"" + win + "\"", Shown(Game + "WinTxt"));
            Run("click TakeBtn");
            UntilShown("\"This is Bet Time\"", 5, Game + "MsgTxt");
            // Only the first ticket's 300 stays spent. The cancelled 310 came back.
            Assert.Equal(balance - 300 + win, Number(Balance));
            Assert.DoesNotContain("BetChip", Shown(Game + "Numbers"));
            Run("click InfoBtn");

            // the ticket's row: its win, result and status, and the totals (the cancelled ticket has no place in them);
            // the same by date, and the room's results
            UntilShown("/ClaimTxt: \"DONE\"", 5, Game + "InfoPanel/HistoryTab");
            string history = Shown(Game + "InfoPanel/HistoryTab");
            Assert.Contains("/WonTxt: \"" + win + "\"", history);
            Assert.Matches("/ResultTxt: \"\\d+ -N\"", history);
            Assert.Contains("PlayTotal: \"300\"", history);
            Assert.Contains("WonTotal: \"" + win + "\"", history);
            // The end total is played minus won, e.g. 300 - 360 = -60.
            Assert.Contains("EndPTotal: \"" + (300 - win) + "\"", history);
            Run("click " + Game + "InfoPanel/HistoryTab/ViewBtn");
            RunUntil(() => !Shown(Game + "InfoPanel/HistoryTab").Contains("Loading..."), 5, "history not loaded");
            // The by-date view must list exactly the rows shown before it.
            Assert.Equal(history, Shown(Game + "InfoPanel/HistoryTab"));
            Run("click " + Game + "InfoPanel/ResultBtn");
            // The result tab's first row shows the ticket's number followed by "-N".
            UntilShown("0R/Result: \"" + Regex.Match(history, "ResultTxt: \"(\\d+) -N").Groups[1].Value + "-N\"", 5, Game + "InfoPanel/ResultTab");
        }

        [Fact]
        public void RT2SendsItsStakesAt10SecondsAndPaysThemAtTheResult()
        {
            const string Game = "Canvas/GameR2/";
            OpenRound("RT2", Game, "roulette2");
            int balance = Number(Balance);
            Run("click Chip5000");
            // Eleven clicks of 5000 on 5 run into the seat's limit. After the right click takes
            // one back, 45000 stays on 5, as Win below counts it.
            for (int i = 0; i <= 10; i++)
            {
                Run("click " + Game + "Numbers/5");
            }
            Assert.Contains("\"Maximum bet limit reached\"", Shown(Game + "MsgTxt"));
            Run("rclick " + Game + "Numbers/5");
            Run("click Chip10");
            foreach (string group in new[] { "Split5-6", "Street4-6", "Column2", "Black", "Odd" })
            {
                Run("click " + group);
            }
            // 45050 = 45000 on 5 + five groups of 10.
            Assert.Equal(45050, Number(Game + "InPlayTxt"));

            // no BET: the stakes go at 10 s, and the result's balance holds them and their win
            UntilShown("WinTxt: \"", 25, Game + "WinTxt");
            int win = Win(Game, 45000, new[] { 5 }) + Win(Game, 10, new[] { 5, 6 }, Numbers(4, 3), Numbers(2, 12, 3),
                Numbers(1, 36).Except(Red).ToArray(), Numbers(1, 18, 2));
            Assert.Contains("WinTxt: \"" + win + "\"", Shown(Game + "WinTxt"));
            // The balance has paid the stakes and holds the win, with no TAKE.
            Assert.Equal(balance - 45050 + win, Number(Balance));
        }

        [Fact]
        public void RT3KeepsTheNextTicketUntilTheWinIsTakenAndReopensAfterALoss()
        {
            const string Game = "Canvas/GameR3/";
            OpenRound("RT3", Game, "roulette3");
            int balance = Number(Balance);
            Run("click Chip10");
            // Red, Black, 0 and 37 cover every result, so this ticket always wins. It is 40
            // staked.
            foreach (string seat in new[] { "Red", "Black", Game + "Numbers/0", Game + "Numbers/37" })
            {
                Run("click " + seat);
            }
            Run("click BetBtn");
            UntilShown("\"Your Bet has been Accepted\"", 5, Game + "MsgTxt");
            UntilShown("\"Congratulation!!! you Win.\"", 30, Game + "MsgTxt");
            int win = Win(Game, 10, Red, Numbers(1, 36).Except(Red).ToArray(), new[] { 0 }, new[] { 37 });

            // the next round opens: a ticket before TAKE is refused (not_claimed) and its chips come back
            Run("click " + Game + "Numbers/8");
            Assert.Contains("BetChip(Clone)/Text: \"10\"", Shown(Game + "Numbers/8"));
            Run("click BetBtn");
            RunUntil(() => !Shown(Game + "Numbers/8").Contains("BetChip"));
            // Only the first ticket's 40 is spent. The refused ticket's 10 came back.
            Assert.Equal(balance - 40, Number(Balance));
            Run("click TakeBtn");
            UntilShown("\"This is Bet Time\"", 5, Game + "MsgTxt");
            Assert.Equal(balance - 40 + win, Number(Balance));
            Run("click " + Game + "Numbers/8");
            Run("click BetBtn");
            UntilShown("\"Your Bet has been Accepted\"", 5, Game + "MsgTxt");

            RunUntil(() => Regex.IsMatch(Shown(Game + "MsgTxt"), "Game Over|Congratulation"), 20);
            // With its only stake on 8, a zero win means this round was lost. A won round is not
            // checked further.
            if (Win(Game, 10, new[] { 8 }) == 0)
            {
                Assert.Contains("\"Game Over Press Prev Bet Button Or Make Bet.\"", Shown(Game + "MsgTxt"));
                Assert.DoesNotContain("BetChip", Shown(Game + "Numbers"));
                Run("click RepeatBtn");
                Assert.Contains("BetChip(Clone)/Text: \"10\"", Shown(Game + "Numbers/8"));
            }
        }
    }
}
