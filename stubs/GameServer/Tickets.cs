// Stand-in for the game server's ticket commands: claiming one ticket, claiming every won ticket of some days
// (the info panel's claim all, and the TAKE of Spin2Win and the roulettes), cancelling a ticket of the running
// round, and the account's auto-claim.
using System;
using System.Collections.Generic;
using System.Linq;
using Sfs2X.Entities.Data;

namespace GameServer
{
    public partial class Server
    {
        // "PRINTER_CLAIM_TICKET" {ticket_id}: "claim_ticket" with ticket_data and the new balance, or with error
        // for a ticket that is not the user's, has no win (yet) or is claimed or cancelled.
        private void ClaimTicket(Session session, ISFSObject data)
        {
            Account account = session.Account;
            long id = data.GetLong("ticket_id");
            Ticket ticket = tickets.Find(t => t.Id == id);
            SFSObject answer = new SFSObject();
            answer.PutLong("ticket_id", id);
            if (ticket == null || ticket.User != account.Name || !ticket.Claimable)
            {
                answer.PutText("error", ticket == null || ticket.User != account.Name ? "unknown ticket" : "not claimable");
            }
            else
            {
                Claim(ticket);
                SFSObject claimed = new SFSObject();
                claimed.PutLong("game_id", ticket.GameId);
                claimed.PutLong("ticket_id", ticket.Id);
                claimed.PutText("draw_time", ticket.DrawTime);
                claimed.PutText("ticket_time", ticket.TicketTime);
                claimed.PutLong("win_chips", ticket.Win);
                claimed.PutLong("played_chips", ticket.Played);
                claimed.PutLong("balance", account.Balance);
                answer.PutSFSObject("ticket_data", claimed);
            }
            Send(session, "claim_ticket", answer);
        }

        // "PRINTER_CLAIM_TODAY_TICKETS" {from_date, to_date}: claims every won, unclaimed ticket of the user in this
        // room from the first day to the last (each the ms of its day at 00:00, as the client counts them).
        private void ClaimTodayTickets(Session session, Room room, ISFSObject data)
        {
            Account account = session.Account;
            DateTime[] days = { Day(data.GetLong("from_date")), Day(data.GetLong("to_date")) };
            List<Ticket> won = tickets.Where(t => t.Room == room.Name && t.User == account.Name && t.Claimable && InDays(t.Time, days)).ToList();
            won.ForEach(Claim);
            SFSObject answer = new SFSObject();
            answer.PutBool("claimed", won.Count > 0);
            answer.PutLong("balance", account.Balance);
            Send(session, "claim_today_tickets", answer);
        }

        // The local day that the client sends as the milliseconds from 1970-01-01 to its midnight.
        internal static DateTime Day(long ms)
        {
            return new DateTime(1970, 1, 1).AddMilliseconds(ms).Date;
        }

        // Whether the time falls on one of the days from the first to the last.
        private static bool InDays(DateTime time, DateTime[] days)
        {
            return time.Date >= days[0] && time.Date <= days[1];
        }

        // "PRINTER_DELETE" {ticket_id}: a ticket of the running round, before betting closes, is cancelled and
        // refunded; "delete" carries its id, or 0 when it cannot be cancelled.
        private void DeleteTicket(Session session, Room room, ISFSObject data)
        {
            Account account = session.Account;
            long id = data.GetLong("ticket_id");
            Ticket ticket = tickets.Find(t => t.Id == id && t.User == account.Name && !t.Cancelled);
            bool open = ticket != null && ticket.Room == room.Name && ticket.GameId == room.GameId && room.Betting && !room.StopSent;
            if (open)
            {
                ticket.Cancelled = true;
                account.Balance += ticket.Played;
            }
            SFSObject answer = new SFSObject();
            answer.PutLong("ticket_id", open ? id : 0);
            answer.PutLong("balance", account.Balance);
            Send(session, "delete", answer);
        }

        // "PRINTER_AUTO_CLAIM" {auto_claim}: from now on the account's wins are credited when they are drawn.
        private void AutoClaim(Session session, ISFSObject data)
        {
            session.Account.AutoClaim = data.GetBool("auto_claim");
            SFSObject answer = new SFSObject();
            answer.PutBool("auto_claim", session.Account.AutoClaim);
            Send(session, "auto_claim", answer);
        }
    }
}
