// Stand-in for the game server's rounds: each game room runs its own round clock from the server's start, whether
// anyone plays or not. A round: "reset" opens the betting for GALNEVIO_ROUND_SECONDS (default 60), "stop_betting"
// at 10 s, at 0 the result is drawn and "lucky" goes to the players in the room, then the room waits for the
// client's result animation (Table.ResultPause) and opens the next round. Tickets ("PRINTER_BET") are kept in
// memory with their result and win; a win stays on its ticket until it is claimed, or auto-claimed where the
// account's auto-claim is on.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Sfs2X.Entities.Data;

namespace GameServer
{
    internal class Ticket
    {
        public long Id;
        public long GameId;
        public string Room;
        public string User;
        public List<Bet> Bets;
        public ISFSArray SentBets;      // the bets as the client sent them, handed back as "last_bets"
        public DateTime Time;
        public string DrawTime;
        public string Result;
        public int Psv = 1;
        public int Win;
        public bool Claimed;
        public bool Cancelled;
        public bool Direct;             // staked with "bet" (RT2): the win is credited at the draw

        public int Played { get { return Bets.Sum(b => b.Chips); } }
        // won, and neither claimed nor cancelled yet
        public bool Claimable { get { return Win > 0 && !Claimed && !Cancelled; } }
        public string TicketTime { get { return Time.ToString("yyyy-MM-dd HH:mm:ss"); } }
    }

    internal class Room
    {
        public readonly string Name;
        public readonly Table Table;
        public long GameId;
        public bool Betting;
        public bool StopSent;
        public string DrawTime;
        public readonly Stopwatch Phase = new Stopwatch();
        public readonly List<(DateTime Time, string DrawTime, string Result, int Psv)> Results = new List<(DateTime, string, string, int)>();
        public double PhaseSeconds;

        public Room(string name, Table table)
        {
            Name = name;
            Table = table;
        }

        // Whole seconds left to bet (0 once the result is drawn).
        public int SecondsLeft
        {
            get { return Betting ? Math.Max(0, (int)Math.Ceiling(PhaseSeconds - Phase.Elapsed.TotalSeconds)) : 0; }
        }
    }

    public partial class Server
    {
        // The betting seconds of a round.
        public static int RoundSeconds
        {
            get { return int.TryParse(Environment.GetEnvironmentVariable("GALNEVIO_ROUND_SECONDS"), out int s) && s > 0 ? s : 60; }
        }

        private readonly Dictionary<string, Room> games = new Dictionary<string, Room>();
        private readonly List<Ticket> tickets = new List<Ticket>();
        private readonly Random random = new Random();
        private long lastGameId = 100000;
        private long lastTicketId = 500000;
        private volatile bool running;

        private void StartRounds()
        {
            running = true;
            lock (gate)
            {
                foreach (string name in GameRooms)
                {
                    Table table = Table.For(name);
                    if (table != null && !games.ContainsKey(name))
                    {
                        games[name] = new Room(name, table);
                        NewRound(games[name]);
                    }
                }
            }
            Background(() =>
            {
                while (running)
                {
                    lock (gate)
                    {
                        foreach (Room room in games.Values)
                        {
                            Tick(room);
                        }
                    }
                    Thread.Sleep(50);
                }
            });
        }

        private void Tick(Room room)
        {
            if (room.Phase.Elapsed.TotalSeconds < room.PhaseSeconds)
            {
                if (room.Betting && !room.StopSent && room.SecondsLeft <= 10)
                {
                    room.StopSent = true;
                    SendToRoom(room, "stop_betting", new SFSObject());
                }
            }
            else if (room.Betting)
            {
                Draw(room);
            }
            else
            {
                NewRound(room);
            }
        }

        private void StartPhase(Room room, bool betting, double seconds)
        {
            room.Betting = betting;
            room.PhaseSeconds = seconds;
            room.Phase.Restart();
        }

        private void NewRound(Room room)
        {
            room.GameId = ++lastGameId;
            room.StopSent = false;
            StartPhase(room, true, RoundSeconds);
            room.DrawTime = DateTime.Now.AddSeconds(RoundSeconds).ToString("hh:mm:ss tt");
            SFSObject reset = RoundData(room);
            reset.PutInt("spin_no", (int)room.GameId);
            SendToRoom(room, "reset", reset);
        }

        // What "reset" and "init" both tell: the round, its limits, prizes and power spin.
        private SFSObject RoundData(Room room)
        {
            Table table = room.Table;
            SFSObject data = new SFSObject();
            data.PutLong("game_id", room.GameId);
            data.PutInt("sec", room.SecondsLeft);
            data.PutText("rules", table.Rules);
            data.PutInt("single_bet_limit", table.SingleBetLimit);
            data.PutInt("double_bet_limit", table.DoubleBetLimit);
            data.PutInt("triple_bet_limit", table.TripleBetLimit);
            data.PutText("next_spin", room.DrawTime);
            data.PutBool("power_spin_mode", false);
            data.PutInt("power_spin_value", 1);
            SFSArray prizes = new SFSArray();
            foreach (KeyValuePair<int, int> prize in table.Prizes)
            {
                SFSObject p = new SFSObject();
                p.PutInt("section", prize.Key);
                p.PutInt("prize", prize.Value);
                prizes.AddSFSObject(p);
            }
            data.PutSFSArray("prize_chips", prizes);
            return data;
        }

        private void Draw(Room room)
        {
            string result = room.Table.Draw(random);
            int psv = 1;
            foreach (Ticket ticket in RoundTickets(room))
            {
                ticket.Result = result;
                ticket.Psv = psv;
                ticket.Win = ticket.Bets.Sum(b => room.Table.Win(b, result, psv));
                if (ticket.Win > 0 && (accounts[ticket.User].AutoClaim || ticket.Direct))
                {
                    Claim(ticket);
                }
            }
            room.Results.Add((DateTime.Now, room.DrawTime, result, psv));
            StartPhase(room, false, room.Table.ResultPause);
            foreach (Session session in Players(room))
            {
                SFSObject lucky = new SFSObject();
                lucky.PutText("tc", result);
                lucky.PutInt("psv", psv);
                List<Ticket> own = RoundTickets(room).Where(t => t.User == session.Account.Name).ToList();
                lucky.PutInt("inplay", own.Sum(t => t.Played));
                if (own.Count > 0)
                {
                    lucky.PutInt("win", own.Sum(t => t.Win));
                    string[] sections = { "single_bet_won", "double_bet_won", "triple_bet_won" };
                    if (room.Table is TripleChance)
                    {
                        // TC1's client reads triple_bet_won as the one-digit win (UIManager.HighlightWonNumber)
                        Array.Reverse(sections);
                    }
                    for (int section = 1; section <= sections.Length; section++)
                    {
                        lucky.PutInt(sections[section - 1], own.SelectMany(t => t.Bets).Where(b => room.Table.Section(b) == section).Sum(b => room.Table.Win(b, result, psv)));
                    }
                    lucky.PutInt("balance", session.Account.Balance);
                }
                Send(session, "lucky", lucky);
            }
        }

        private IEnumerable<Ticket> RoundTickets(Room room)
        {
            return tickets.Where(t => t.Room == room.Name && t.GameId == room.GameId && !t.Cancelled);
        }

        // Credits a ticket's win to its player.
        private void Claim(Ticket ticket)
        {
            ticket.Claimed = true;
            accounts[ticket.User].Balance += ticket.Win;
        }

        // The logged-in players in the room.
        private IEnumerable<Session> Players(Room room)
        {
            return sessions.Where(s => s.GameRoom == room.Name && s.Account != null);
        }

        private void SendToRoom(Room room, string cmd, SFSObject data)
        {
            foreach (Session session in Players(room))
            {
                Send(session, cmd, data);
            }
        }

        private static void Send(Session session, string cmd, ISFSObject data)
        {
            SFSObject message = Message("ext");
            message.PutUtfString("cmd", cmd);
            message.PutSFSObject("params", data);
            session.Send(message);
        }

        // "spawn": the game scene is loaded; the player gets the clock, then the room's and its own state.
        private void Spawn(Session session, Room room)
        {
            CurrentTime(session, room);
            Account account = session.Account;
            SFSObject init = RoundData(room);
            init.PutInt("balance", account.Balance);
            init.PutBool("auto_claim", account.AutoClaim);
            init.PutBool("started", room.Betting);
            Ticket last = tickets.LastOrDefault(t => t.Room == room.Name && t.User == account.Name && !t.Cancelled);
            List<Ticket> unclaimed = last == null ? new List<Ticket>()
                : tickets.Where(t => t.Room == room.Name && t.User == account.Name && t.GameId == last.GameId && t.Claimable).ToList();
            init.PutLong("last_game_id", last != null ? last.GameId : 0);
            init.PutSFSArray("last_bets", last != null ? last.SentBets : new SFSArray());
            init.PutInt("unclaimed_win", unclaimed.Sum(t => t.Win));
            init.PutInt("unclaimed_inplay", unclaimed.Sum(t => t.Played));
            Send(session, "init", init);
        }

        private void CurrentTime(Session session, Room room)
        {
            SFSObject time = new SFSObject();
            time.PutInt("sec", room.SecondsLeft);
            Send(session, "current_time", time);
        }

        // "PRINTER_BET": the stakes of a ticket, flat [{seat, bet}] or grouped [{group_id, seats: [{seat}], bet}].
        // Refused (ticket_id 0) outside the betting, for an unknown seat or a stake past its limit or the balance;
        // where wins wait for TAKE, "not_claimed" while one waits. "bet" (direct: RT2, every round, also empty) is
        // answered by "bet" with the balance and the stake taken.
        private void PlaceBet(Session session, Room room, ISFSObject data, bool direct = false)
        {
            Account account = session.Account;
            if (room.Table is Roulette { Take: true } && tickets.Any(t => t.Room == room.Name && t.User == account.Name && t.Claimable))
            {
                Send(session, "not_claimed", new SFSObject());
                return;
            }
            ISFSArray sent = data.GetSFSArray("bets") ?? new SFSArray();
            List<Bet> bets = new List<Bet>();
            foreach (ISFSObject b in sent)
            {
                ISFSArray seats = b.GetSFSArray("seats");
                bets.Add(new Bet
                {
                    GroupId = b.GetText("group_id"),
                    Seats = seats == null ? new[] { b.GetText("seat") } : seats.Cast<ISFSObject>().Select(s => s.GetText("seat")).ToArray(),
                    Chips = b.GetInt("bet"),
                });
            }
            bool valid = room.Betting && bets.Count > 0
                && bets.All(b => b.Seats.All(s => s != null) && room.Table.Section(b) != 0 && b.Chips > 0 && b.Chips <= room.Table.Limit(b))
                && bets.Sum(b => b.Chips) <= account.Balance;
            SFSObject saved = new SFSObject();
            saved.PutText("next_spin", room.DrawTime);
            if (valid)
            {
                Ticket ticket = new Ticket
                {
                    Id = ++lastTicketId,
                    GameId = room.GameId,
                    Room = room.Name,
                    User = account.Name,
                    Bets = bets,
                    SentBets = sent,
                    Time = DateTime.Now,
                    DrawTime = room.DrawTime,
                    Direct = direct,
                };
                tickets.Add(ticket);
                account.Balance -= ticket.Played;
                saved.PutLong("ticket_id", ticket.Id);
                saved.PutSFSObject("bet_data", BetData(ticket));
            }
            else
            {
                saved.PutLong("ticket_id", 0);
            }
            if (direct)
            {
                SFSObject answer = new SFSObject();
                answer.PutInt("balance", account.Balance);
                answer.PutInt("inplay", valid ? bets.Sum(b => b.Chips) : 0);
                Send(session, "bet", answer);
                return;
            }
            saved.PutLong("balance", account.Balance);
            Send(session, "bet_saved", saved);
        }

        // The saved ticket as its slip lists it (read by STW2): game_id an Int, each stake's chips a Float.
        private static SFSObject BetData(Ticket ticket)
        {
            SFSObject data = new SFSObject();
            data.PutInt("game_id", (int)ticket.GameId);
            data.PutLong("ticket_id", ticket.Id);
            data.PutText("next_spin", ticket.DrawTime);
            data.PutText("ticket_time", ticket.TicketTime);
            SFSArray seats = new SFSArray();
            foreach (Bet bet in ticket.Bets)
            {
                SFSObject seat = new SFSObject();
                seat.PutText("seat", bet.Seats.Length == 1 ? bet.Seats[0] : bet.GroupId);
                seat.PutFloat("chips", bet.Chips);
                seats.AddSFSObject(seat);
            }
            data.PutSFSArray("seats", seats);
            return data;
        }
    }
}
