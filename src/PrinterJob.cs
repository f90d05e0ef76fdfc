/*
 * Builds each slip as plain text in a StringBuilder and hands the finished string to Printer.Print
 * in one call. CreateData writes a fixed header, a title chosen by PrintType, the ticket's ids and
 * times, every single, double and triple bet, any group bets and the play points, then adds result
 * and win lines only when they apply; CreateReportData prints an already formatted report
 * unchanged.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using ReceiptPrinter;

/// <summary>
/// Lays out the ticket, claim, cancel and report slips and sends them to the receipt printer.
/// </summary>
public class PrinterJob : MonoBehaviour
{
    /// <summary>
    /// BETSAVED falls to the default title TICKET, and CLAIM and AUTO_CLAIM print the same title.
    /// </summary>
    public enum PrintType
    {
        BETSAVED,
        REPRINT,
        CLAIM,
        CANCEL,
        AUTO_CLAIM,
        AUTO_LOSS,
    }

    /// <param name="index">position of the slip in a batch (AUTO_CLAIM, AUTO_LOSS); slips print in call order.</param>
    public void CreateData(GameHistory history, PrintType printType, int index = 0)
    {
        StringBuilder slip = new StringBuilder();
        slip.AppendLine("For Amusement Only");
        slip.AppendLine(Title(printType));
        slip.AppendLine("Ticket ID : " + history.ticketId);
        slip.AppendLine("Game ID : " + history.gameId);
        slip.AppendLine("Draw Time : " + history.DrawTime);
        slip.AppendLine("Ticket Time : " + history.ticketTime);
        AppendBets(slip, "Single", history.BetS);
        AppendBets(slip, "Double", history.BetD);
        AppendBets(slip, "Triple", history.BetT);
        // GroupBs may be null and is then skipped; BetS, BetD and BetT must be non-null lists,
        // even if empty.
        if (history.GroupBs != null)
        {
            foreach (GroupBets bet in history.GroupBs)
            {
                slip.AppendLine(bet.seatNo + " : " + bet.chips);
            }
        }
        slip.AppendLine("Play Point : " + history.playedChips);
        if (!string.IsNullOrEmpty(history.luckyNo))
        {
            // For luckyNo 7: bonusSpinVal 3 gives Result : 7 -3X, and 1 or less gives Result : 7
            // -N.
            slip.AppendLine("Result : " + history.luckyNo + (history.bonusSpinVal > 1 ? " -" + history.bonusSpinVal + "X" : " -N"));
        }
        // Claims print the win line even before a result is known; other slips print it only with
        // a result.
        if (printType == PrintType.CLAIM || printType == PrintType.AUTO_CLAIM || !string.IsNullOrEmpty(history.luckyNo))
        {
            slip.AppendLine("Win Point : " + history.winChips);
        }
        Printer.Print(slip.ToString());
    }

    public void CreateReportData(string report)
    {
        Printer.Print(report);
    }

    static string Title(PrintType printType)
    {
        switch (printType)
        {
            case PrintType.REPRINT:
                return "TICKET (REPRINT)";
            case PrintType.CLAIM:
            case PrintType.AUTO_CLAIM:
                return "CLAIM";
            case PrintType.CANCEL:
                return "CANCELLED TICKET";
            case PrintType.AUTO_LOSS:
                return "RESULT";
            default:
                return "TICKET";
        }
    }

    static void AppendBets(StringBuilder slip, string kind, List<Bets> bets)
    {
        foreach (Bets bet in bets)
        {
            slip.AppendLine(kind + " " + bet.seatNo + " : " + bet.chips);
        }
    }
}
