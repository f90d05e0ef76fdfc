using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Sfs2X.Entities.Data;
using Xunit;

namespace Galnevio.Tests
{
    /// <summary>
    /// The info panel of TC1 and the header's claim box: the tickets of a round in the history, cancelled, claimed
    /// and printed, the results and the report from the server's HTTP services, the print settings, and the rules
    /// of the claims and the cancel. The panel works while the INFO button does: from the shown win to betting's
    /// close at 10 s of the next round.
    /// </summary>
    [Collection("engine")]
    public class InfoPanelTests : ProgramTest, IDisposable
    {
        const string Game = "Canvas/Game90/";
        const string Msg = Game + "MsgTxt";
        /// <summary>
        /// xUnit builds a new instance for each test, so every test prints into its own empty
        /// folder and Slips sees only that test's slips.
        /// </summary>
        readonly string printed = Path.Combine(Path.GetTempPath(), "galnevio-printed-" + Guid.NewGuid());
        string lastTicket = "";

        public InfoPanelTests()
        {
            Environment.SetEnvironmentVariable("GALNEVIO_PRINTER_DIR", printed);
        }

        /// <summary>
        /// Because this class lists IDisposable again, the interface maps to this method rather
        /// than the hidden base one. xUnit therefore calls it, and it calls the base.
        /// </summary>
        public new void Dispose()
        {
            base.Dispose();
            // The variable is cleared so later tests don't print into the folder deleted below.
            Environment.SetEnvironmentVariable("GALNEVIO_PRINTER_DIR", null);
            if (Directory.Exists(printed))
            {
                Directory.Delete(printed, true);
            }
        }

        static void OpenRound(string name)
        {
            LogIn(name, name + "123");
            UntilShown("\"Welcome, " + name.ToUpper() + "\"");
            Run("click TC1");
            UntilShown(Msg + ": \"Place your chips\"", 40, Msg);
        }

        // Chips on the seats, then BET; the new ticket's id.
        string Ticket(params string[] seats)
        {
            foreach (string seat in seats)
            {
                Run("click " + seat);
            }
            Run("click BetBtn");
            // After a second BET the message still shows the previous ticket's id. The wait goes
            // on until a different, non-empty id appears; Value is "" when there is no match.
            RunUntil(() => Regex.Match(Shown(Msg), "WITH ID: (\\d+)").Groups[1].Value is string id && id != "" && id != lastTicket, 5, "no ticket");
            return lastTicket = Regex.Match(Shown(Msg), "WITH ID: (\\d+)").Groups[1].Value;
        }

        static string[] Singles()
        {
            return Enumerable.Range(0, 10).Select(n => Game + "Singles/" + n).ToArray();
        }

        string[] Slips()
        {
            // Slips are sorted by file name. A missing folder means nothing has been printed yet.
            return Directory.Exists(printed) ? Directory.GetFiles(printed).OrderBy(f => f).Select(File.ReadAllText).ToArray() : new string[0];
        }

        // Waits for the round's win, then opens the panel (INFO is back with the win) on the history.
        static string WinAndInfo()
        {
            UntilShown(Game + "WinTxt: \"WIN: ", 25, Game + "WinTxt");
            // The result has three digits, and result[2] is the units digit a single wins on.
            string result = Regex.Match(Shown(Game + "ResultTxt"), "\"(\\d{3})\"").Groups[1].Value;
            Run("click InfoBtn");
            return result;
        }

        [Fact]
        public void TheTicketsOfARoundAreCancelledClaimedAndPrintedFromTheHistory()
        {
            OpenRound("tickets");
            int balance = Number(Balance);
            Run("click Chip10");
            // Ten singles at 10 cost 100, and exactly one of them wins 10×9 = 90.
            string won = Ticket(Singles());
            Run("click Chip1");
            string cancelled = Ticket(Game + "Singles/5");
            // A single chip of 1 on the triple 345.
            string lost = Ticket("Tab300", Game + "RightPanel/300Pan/InnerFrame/345");

            // a ticket of the running round, before betting closes: cancelled, refunded, its slip printed
            Run("click InfoBtn");
            UntilShown("Content/" + cancelled + "/TicketID", 5, "InfoPanel");
            Run("click Content/" + cancelled);
            Run("click CancelBtn");
            UntilShown(Msg + ": \"TICKET CANCELED\"", 5, Msg);
            // 100 + 1 + 1 was staked, and cancelling refunds the 1 on single 5, so the balance is
            // down 101.
            Assert.Equal(balance - 101, Number(Balance));
            string slip = Assert.Single(Slips());
            Assert.Contains("CANCELLED TICKET\nTicket ID : " + cancelled + "\n", slip);
            Assert.Contains("Single 5 : 1\n", slip);

            // the round's won ticket can't be claimed before the next round; its details and reprint
            string result = WinAndInfo();
            UntilShown("Content/" + won + "/TicketID", 5, "InfoPanel");
            Run("click Content/" + won);
            Run("click ClaimBtn");
            Assert.Contains("LAST SPIN WIN AMOUNT CAN'T BE CLAIMED", Shown(Msg));
            Run("click DetailsBtn");
            string details = Shown("BetDetails");
            Assert.Contains("Content/" + result[2] + "D/Seat: \"Single : " + result[2] + "\"", details);
            Assert.Contains("Content/" + result[2] + "D/Prize: \"90\"", details);
            Assert.Contains("Content/0D/Chips: \"10\"", details);
            Run("click BetDetails/CloseBtn");
            Run("click ReprintBtn");
            Assert.Contains("TICKET (REPRINT)\nTicket ID : " + won + "\n", Slips().Last());
            Assert.Contains("Result : " + result + " -N\nWin Point : 90", Slips().Last());

            // in the next round: the tickets with their bet, win, result and state, and the totals
            UntilShown(Msg + ": \"Place your chips\"", 10, Msg);
            Run("click HistoryBtn");
            UntilShown("Content/" + won + "/ClaimTxt: \"PENDING\"", 5, "InfoPanel");
            string list = Shown("InfoPanel/HistoryTab");
            // The 1 on 345 wins only on the exact result 345, paying 900. The won total is then 90
            // + 900 = 990.
            bool triple = result == "345";
            Assert.Contains(won + "/BetTxt: \"100\"", list);
            Assert.Contains(won + "/WonTxt: \"90\"", list);
            Assert.Contains(won + "/ResultTxt: \"" + result + " -N\"", list);
            Assert.Contains(lost + "/WonTxt: \"" + (triple ? 900 : 0) + "\"", list);
            Assert.Contains(lost + "/ClaimTxt: \"" + (triple ? "PENDING" : "NO WIN") + "\"", list);
            Assert.Contains(cancelled + "/ClaimTxt: \"CANCELLED\"", list);
            // The cancelled ticket is not counted: 100 + 1 = 101.
            Assert.Contains("PlayTotal: \"101\"", list);
            Assert.Contains("WonTotal: \"" + (triple ? 990 : 90) + "\"", list);

            // claimed: the balance, the claim slip, DONE; a second claim is refused
            Run("click Content/" + won);
            Run("click ClaimBtn");
            UntilShown(Msg + ": \"TICKET CLAIM SUCCESSFULL\"", 5, Msg);
            // Only the won ticket's 90 is credited, on top of the 101 down.
            Assert.Equal(balance - 101 + 90, Number(Balance));
            Assert.Contains("CLAIM\nTicket ID : " + won + "\n", Slips().Last());
            Assert.Contains("Win Point : 90", Slips().Last());
            UntilShown("Content/" + won + "/ClaimTxt: \"DONE\"", 5, "InfoPanel");
            Run("click ClaimBtn");
            Assert.Contains("INVALID CLAIM", Shown(Msg));

            // the filter: off lists only the unclaimed wins (and the running round's tickets)
            Run("toggle AllHistory");
            Run("toggle AllHistory");
            RunUntil(() => !Shown("InfoPanel/HistoryTab").Contains("Content/" + won + "/"), 5, "the claimed ticket is still listed");
            // The lost ticket is still listed only when it won, since its win stays unclaimed.
            Assert.Equal(triple, Shown("InfoPanel/HistoryTab").Contains("Content/" + lost + "/"));
        }

        [Fact]
        public void ThePrintSettingsTheClaimBoxTheResultsAndTheReport()
        {
            OpenRound("reports");
            int balance = Number(Balance);
            Run("click Chip1");
            string ticket = Ticket(Singles());
            string cancelled = Ticket(Game + "Singles/5");
            Run("click InfoBtn");
            UntilShown("Content/" + cancelled + "/TicketID", 5, "InfoPanel");
            Run("click Content/" + cancelled);
            Run("click CancelBtn");
            UntilShown(Msg + ": \"TICKET CANCELED\"", 5, Msg);
            // With ClaimPrint off, the later claim prints nothing, which is why only the cancel
            // slip is found below.
            Run("toggle ClaimPrint");
            Run("click CloseButton");

            // betting closed: the ticket is not cancelled; the header's claim box claims it by its id, without a slip
            string result = WinAndInfo();
            // CancelBtn is not used here, so the request goes straight to the server as the panel
            // would build it.
            SFSConnect.Instance.SendExtensionRequest("PRINTER_DELETE", Delete(ticket));
            UntilShown(Msg + ": \"TICKET CANCEL FAILED\"", 5, Msg);
            // Ten singles at 1 cost 10; the 1 on single 5 was refunded. The claim then returns 9,
            // leaving the balance down 1.
            Assert.Equal(balance - 10, Number(Balance));
            Run("type Canvas/Header/ClaimPopup/TicketID " + ticket);
            Run("click ClaimButton");
            UntilShown(Msg + ": \"TICKET CLAIM SUCCESSFULL\"", 5, Msg);
            Assert.Equal(balance - 1, Number(Balance));
            Assert.Single(Slips());
            Run("click ClaimButton");
            UntilShown(Msg + ": \"INVALID CLAIM\"", 5, Msg);
            // Id 1 is not one of this player's tickets.
            Run("type Canvas/Header/ClaimPopup/TicketID 1");
            Run("click ClaimButton");
            // The message already reads INVALID CLAIM, so waiting for it would pass at once. A
            // fixed pause lets the answer arrive first.
            Run("wait 0.5");
            Assert.Contains("INVALID CLAIM", Shown(Msg));
            Assert.Equal(balance - 1, Number(Balance));

            // reprint prints, and nothing with the print setting off
            UntilShown("Content/" + ticket + "/TicketID", 5, "InfoPanel");
            Run("click Content/" + ticket);
            Run("click ReprintBtn");
            Assert.Contains("TICKET (REPRINT)\nTicket ID : " + ticket + "\n", Slips().Last());
            Run("click PrintCheckBox");
            Run("click ReprintBtn");
            // The cancel slip and the first reprint; the second reprint, made with printing off,
            // added none.
            Assert.Equal(2, Slips().Length);

            // the three settings at the next start; then today's results, another day's, and today's report
            Run("quit");
            StartProgram();
            OpenRound("reports");
            // The print settings are read again after the restart.
            Assert.Contains("PrintCheckBox: toggle off", Shown("Canvas/Header"));
            // the pay check lists the stakes on the board and what they would pay
            Run("click Chip5");
            Run("click " + Game + "Singles/7");
            Run("click InfoBtn");
            Assert.Contains("ClaimPrint: toggle off", Shown("InfoPanel/HistoryTab"));
            Assert.Contains("CancelPrint: toggle on", Shown("InfoPanel/HistoryTab"));
            Run("click PayCheckBtn");
            string pay = Shown("InfoPanel/PayCheckTab/Singles");
            Assert.Contains("NumberTxt: \"7\"", pay);
            Assert.Contains("BetTxt: \"5\"", pay);
            // A single pays 9 a chip: 5 × 9 = 45.
            Assert.Contains("PrizeTxt: \"45\"", pay);
            Run("click ResultBtn");
            UntilShown("/Result: \"" + result + "-N\"", 5, "InfoPanel/ResultTab");
            DateTime month = DateTime.Today.AddMonths(-1);
            Run("click ResultTab/Date/DateBtn");
            Run("click ResultTab/Date/Calendar/MonthPrev");
            // Day 1's cell is Item plus its weekday number (Sunday 0) plus 1. A month starting on
            // a Wednesday puts it at Item4.
            Run("click ResultTab/Date/Calendar/Days/Item" + ((int)new DateTime(month.Year, month.Month, 1).DayOfWeek + 1));
            Assert.Contains("DateBtn/Text: \"1/" + month.Month + "/" + month.Year + "\"", Shown("InfoPanel/ResultTab"));
            Run("click ResultTab/ViewBtn");
            RunUntil(() => !Shown("InfoPanel/ResultTab").Contains("/Result:"), 5, "results listed for another month");
            Run("click ReportBtn");
            // Only the 10 ticket is a sale. Its win of 9 was claimed, and NTP is 10 − 9 = 1.
            UntilShown("SaleTxt: \"10.00\"", 5, "InfoPanel/ReportTab");
            string report = Shown("InfoPanel/ReportTab");
            Assert.Contains("WinPointTxt: \"9.00\"", report);
            Assert.Contains("ClaimPointTxt: \"9.00\"", report);
            Assert.Contains("UnclaimBtn/Text: \"<color=blue>0.00</color>\"", report);
            Assert.Contains("NtpTxt: \"1.00\"", report);
            // (the unclaimed list leaves the figures as they are; a cancelled ticket is no sale)
            Run("click UnclaimBtn");
            Run("click PrintReportBtn");
            Assert.Contains("RETAILER SALE REPORT\nRetailer Name : reports\n", Slips().Last());
            Assert.Contains("Sale Point : 10\nWin Point : 9\nClaim Point : 9\nCommi Point : 0\nNTP Point : 1\n", Slips().Last());

            // REPORT asks again after the server did not answer; the game history's tickets are added once
            Environment.SetEnvironmentVariable("GALNEVIO_SERVER", "127.0.0.2");
            Run("click ReportBtn");
            RunUntil(() => UIManager.Instance.infoPanel.GetComponent<InfoPanel>().ReportBtn.interactable, 5, "REPORT stays disabled");
            Environment.SetEnvironmentVariable("GALNEVIO_SERVER", "127.0.0.1");
            UIManager.Instance.calculateReportFromGameHistory = true;
            Run("click ReportBtn");
            // The game history adds the 10 ticket once more, giving 20. After the pause it must
            // still read 20, not 30.
            UntilShown("SaleTxt: \"20.00\"", 5, "InfoPanel/ReportTab");
            Run("wait 0.5");
            Assert.Contains("SaleTxt: \"20.00\"", Shown("InfoPanel/ReportTab"));
        }

        // PRINTER_DELETE as InfoPanel.DeleteTicket sends it
        static ISFSObject Delete(string ticket)
        {
            ISFSObject delete = new SFSObject();
            // The server reads ticket_id as a long.
            delete.PutLong("ticket_id", long.Parse(ticket));
            delete.PutUtfString("cmd", "delete");
            return delete;
        }
    }
}
