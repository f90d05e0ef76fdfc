/*
 * Plays the TC1 room through clicks on named scene objects and, in one test, through requests sent
 * straight to the server. OpenRound logs in, enters the room and waits for betting to open. Each
 * test then stakes chips and checks the balance, the in-play total and the win text against what
 * the round should pay. Result pulls the three-digit draw from the result text, and Ticket builds
 * bet payloads so the server's own balance and limit checks can be hit without passing through the
 * client.
 */
using System.Text.RegularExpressions;
using Sfs2X.Entities.Data;
using Xunit;

namespace Galnevio.Tests
{
    /// <summary>
    /// Triple Chance (TC1) from the lobby: a round on the stand-in server's clock, and the rules it rests on.
    /// </summary>
    [Collection("engine")]
    public class TripleChanceTests : ProgramTest
    {
        const string Game = "Canvas/Game90/";

        // Logs in, enters TC1 and waits for the next round to open its betting.
        static void OpenRound(string name, string password)
        {
            LogIn(name, password);
            UntilShown("\"Welcome, " + name.ToUpper() + "\"");
            Run("click TC1");
            UntilShown(Game + "MsgTxt: \"Place your chips\"", 40, Game + "MsgTxt");
        }

        static string Result()
        {
            // Takes the first three quoted digits in the result text; when nothing matches, the
            // group value is empty.
            return Regex.Match(Shown(Game + "ResultTxt"), "\"(\\d{3})\"").Groups[1].Value;
        }

        [Fact]
        public void ARoundTakesTheTicketAndShowsTheResultAndTheWin()
        {
            OpenRound("triple", "triple123");
            int balance = Number(Balance);
            Run("click Chip10");
            for (int n = 0; n < 10; n++)
            {
                Run("click " + Game + "Singles/" + n);
            }
            Run("click " + Game + "Doubles/42");
            Run("click Tab300");
            Run("click " + Game + "RightPanel/300Pan/InnerFrame/345");
            Run("rclick " + Game + "Doubles/42");
            // Ten singles, double 42 and triple 345 at 10 each make 120; the right-click on
            // Doubles/42 takes its 10 back, leaving 110.
            Assert.Equal(110, Number(Game + "InPlayTxt"));
            Run("click BetBtn");
            UntilShown("YOUR BET HAS BEEN ACCEPTED WITH ID: ", 5, Game + "MsgTxt");
            Assert.Equal(balance - 110, Number(Balance));
            Assert.Equal(0, Number(Game + "InPlayTxt"));

            UntilShown(Game + "WinTxt: \"WIN: ", 25, Game + "WinTxt");
            string result = Result();
            // The ten singles cover any last digit, so a win of 90 is always expected; the triple
            // 345 adds 9000 only when it is the draw.
            Assert.Contains("WinTxt: \"WIN: " + (result == "345" ? 9090 : 90) + "\"", Shown(Game + "WinTxt"));
            Assert.Contains("ResultStrip/Result0: \"" + result + "\"", Shown(Game + "ResultStrip"));
            // result[2] is the last digit, the part the singles pay on.
            Assert.Contains("BetSlotInfo(Clone)/NumberTxt: \"" + result[2] + "\"", Shown(Game + "BetSlotInfoLayer"));
            UntilShown(Game + "MsgTxt: \"Place your chips\"", 25, Game + "MsgTxt");

            Run("click CloseGameBtn");
            // Waits for the lobby's TC1 entry, then checks that no part of the game panel is left
            // on screen.
            UntilShown("Canvas/FrontPanel/Lobby/TC1/Text");
            Assert.DoesNotContain("Game90", Screen());
        }

        [Fact]
        public void EachSectionPaysItsPrize()
        {
            OpenRound("triple", "triple123");
            Run("click Chip1");
            for (int n = 0; n < 10; n++)
            {
                Run("click " + Game + "Singles/" + n);
                Run("click " + Game + "Rows/" + n);
                // D3 pads the tab name, so n = 3 clicks Tab300 and n = 0 clicks Tab000.
                Run("click Tab" + (n * 100).ToString("D3"));
                Run("click RightRandom/100");
            }
            // Ten singles, ten rows and ten tabs of 100 triples, all at 1, give 10 + 10 + 1000 =
            // 1110.
            Assert.Equal(1110, Number(Game + "InPlayTxt"));
            Run("click BetBtn");
            UntilShown("YOUR BET HAS BEEN ACCEPTED WITH ID: ", 5, Game + "MsgTxt");

            // every number is staked once: the single, the double and the triple of the result each win
            UntilShown(Game + "WinTxt: \"WIN: 999\"", 25, Game + "WinTxt");
            string dialog = Shown(Game + "BetSlotInfoLayer/WinDialog(Clone)");
            Assert.Contains("WinDoubleTxt: \"90\"", dialog);
            Assert.Contains("WinTripleTxt: \"900\"", dialog);
            Assert.Contains("WinSingleTxt: \"9\"", dialog);
            // The triple's own slot shows its 900 share of the 999 total.
            UntilShown("BetSlotInfoR(Clone)/WinTxt: \"900\"", 2, Game + "BetSlotInfoLayer");
        }

        [Fact]
        public void AStakePastTheBalanceOrALimitIsRefused()
        {
            OpenRound("limits", "limits123");
            Run("click Chip1000");
            Run("click " + Game + "Rows/3");
            Assert.Contains("NOT ENOUGH POINTS AND TOP UP YOUR ACCOUNT", Shown(Game + "MsgTxt"));
            Assert.Contains("InsuffBalanceBox/Text: \"INSUFFICIENT BALANCE\"", Shown(Game + "BetSlotInfoLayer"));

            // the server checks again what the client sends: the balance (6000), then the single's limit (5000)
            SFSConnect.Instance.SendExtensionRequest("PRINTER_BET", Ticket(("5", 5000), ("6", 1001)));
            // 5000 + 1001 = 6001 is one over the 6000 balance, so the whole ticket is refused.
            UntilShown(Game + "MsgTxt: \"FAILED TO SAVE BET\"", 5, Game + "MsgTxt");
            // 5001 fits the balance but passes the single's 5000 limit; the message text stays the
            // same, so a fixed wait is used, then the balance is checked as unchanged.
            SFSConnect.Instance.SendExtensionRequest("PRINTER_BET", Ticket(("5", 5001)));
            Run("wait 0.5");
            Assert.Contains("FAILED TO SAVE BET", Shown(Game + "MsgTxt"));
            Assert.Contains("BalChipTxt: \"6000\"", Shown("Canvas/Header/Balance"));
            // Exactly 6000 is accepted and leaves the balance at 0.
            SFSConnect.Instance.SendExtensionRequest("PRINTER_BET", Ticket(("5", 5000), ("6", 1000)));
            UntilShown("YOUR BET HAS BEEN ACCEPTED WITH ID: ", 5, Game + "MsgTxt");
            Assert.Contains("BalChipTxt: \"0\"", Shown("Canvas/Header/Balance"));
        }

        // PRINTER_BET as the client sends it for TC
        static ISFSObject Ticket(params (string seat, int bet)[] stakes)
        {
            ISFSArray bets = new SFSArray();
            foreach ((string seat, int bet) in stakes)
            {
                ISFSObject o = new SFSObject();
                o.PutText("seat", seat);
                o.PutInt("bet", bet);
                bets.AddSFSObject(o);
            }
            ISFSObject ticket = new SFSObject();
            ticket.PutSFSArray("bets", bets);
            // The stakes go under "bets" and the command name under "cmd" in the same object.
            ticket.PutUtfString("cmd", "bet");
            return ticket;
        }
    }
}
