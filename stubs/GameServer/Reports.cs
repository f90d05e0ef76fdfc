// Stand-in for the game server's HTTP report services, read from the tickets and results the rounds keep:
// the printer's ticket history and the room's results (/gameserver/printerGameResultREST/index and listTodayGames,
// port 8088), and the retailer's games report (gameHistoryREST/playerGames and index) of /arcadehub (port 8088,
// every room but LC12_1) and /star36 (port 8081, LC12_1). Dates come as the client sends them: the ms from
// 1970-01-01 to the local day's midnight. Each answer is JSON with every key the client reads; a double is written
// with its decimal point, as LitJson's casts demand.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.Json;

namespace GameServer
{
    public partial class Server
    {
        // The report's game names, as report.cs maps them to its game-id infixes.
        private static readonly Dictionary<string, string> GameNames = new Dictionary<string, string>
        {
            { "TC1", "Play Jeeto" }, { "DC1", "Double Chance" }, { "STW1", "Spin2win" }, { "STW2", "Spin2win" },
            { "JJ1", "Jeeto Joker" }, { "LC12_1", "Lucky Win" },
        };

        private void Report(HttpListenerContext context)
        {
            NameValueCollection query = context.Request.QueryString;
            string user = query["username"];
            int port = context.Request.Url.Port;
            MemoryStream body = new MemoryStream();
            using (Utf8JsonWriter json = new Utf8JsonWriter(body))
            lock (gate)
            {
                switch (context.Request.Url.AbsolutePath)
                {
                    case "/gameserver/printerGameResultREST/index" when port == 8088:
                        Tickets(json, t => t.User == user && t.Room == query["game"], Days(query));
                        break;
                    case "/gameserver/printerGameResultREST/listTodayGames" when port == 8088 && games.ContainsKey(query["game"] ?? ""):
                        json.WriteStartArray();
                        DateTime[] days = Days(query);
                        foreach (var r in games[query["game"]].Results.Where(r => InDays(r.Time, days)).Reverse())
                        {
                            json.WriteStartObject();
                            json.WriteString("spinTime", r.DrawTime);
                            json.WriteString("luckyNo", r.Result);
                            json.WriteNumber("bonusSpinVal", r.Psv);
                            json.WriteEndObject();
                        }
                        json.WriteEndArray();
                        break;
                    case "/arcadehub/gameHistoryREST/playerGames" when port == 8088:
                    case "/star36/gameHistoryREST/playerGames" when port == 8081:
                        // the terminal's tickets of the days, and (none here) the games played through other channels
                        json.WriteStartArray();
                        Tickets(json, t => t.User == user && (t.Room == "LC12_1") == (port == 8081), Days(query));
                        json.WriteStartArray();
                        json.WriteEndArray();
                        json.WriteEndArray();
                        break;
                    case "/arcadehub/gameHistoryREST/index" when port == 8088:
                    case "/star36/gameHistoryREST/index" when port == 8081:
                        json.WriteStartArray();
                        foreach (Ticket t in tickets.Where(t => t.User == user && t.Room == query["gameName"] && !t.Cancelled))
                        {
                            json.WriteStartObject();
                            json.WriteNumber("playedChips", t.Played);
                            json.WriteNumber("winChips", t.Win);
                            json.WriteNumber("gameId", t.GameId);
                            json.WriteString("luckyNo", t.Result ?? "");
                            json.WriteEndObject();
                        }
                        json.WriteEndArray();
                        break;
                }
            }
            context.Response.StatusCode = body.Length > 0 ? 200 : 404;
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(body.ToArray());
            context.Response.Close();
        }

        // The first and last day asked for (fromDate, toDate), else the client's today (time).
        private static DateTime[] Days(NameValueCollection query)
        {
            return new[] { "fromDate", "toDate" }.Select(key => long.TryParse(query[key] ?? query["time"], out long ms) ? Day(ms) : DateTime.Today).ToArray();
        }

        // The tickets of the days, newest first, each with its bets (flat stakes in bets, grouped ones in groupBets,
        // with what each won) and the report's game name.
        private void Tickets(Utf8JsonWriter json, Func<Ticket, bool> which, DateTime[] days)
        {
            json.WriteStartArray();
            foreach (Ticket t in tickets.Where(t => which(t) && InDays(t.Time, days)).Reverse())
            {
                Table table = games[t.Room].Table;
                json.WriteStartObject();
                json.WriteNumber("ticketId", t.Id);
                json.WriteNumber("gameId", t.GameId);
                json.WriteString("gameName", GameNames.TryGetValue(t.Room, out string name) ? name : "Roulette");
                json.WriteString("deviceType", "P");
                json.WriteString("agent", "");
                json.WriteNumber("playedChips", t.Played);
                json.WriteNumber("winChips", t.Win);
                json.WriteBoolean("claimed", t.Claimed);
                json.WriteBoolean("cancelled", t.Cancelled);
                json.WritePropertyName("stokezPoints");
                json.WriteRawValue("0.0");
                json.WriteString("luckyNo", t.Result ?? "");
                json.WriteNumber("bonusSpinVal", t.Psv);
                json.WriteString("spinTime", t.DrawTime);
                json.WriteString("ticketTime", t.TicketTime);
                foreach (bool grouped in new[] { false, true })
                {
                    json.WriteStartArray(grouped ? "groupBets" : "bets");
                    foreach (Bet b in t.Bets.Where(b => (b.GroupId != null) == grouped))
                    {
                        int won = t.Result == null ? 0 : table.Win(b, t.Result, t.Psv);
                        json.WriteStartObject();
                        json.WriteString("group", b.GroupId);
                        json.WriteString("seatNo", string.Join("-", b.Seats));
                        json.WriteNumber("chips", b.Chips);
                        json.WritePropertyName("prize");
                        json.WriteRawValue(grouped ? won.ToString("0.0", CultureInfo.InvariantCulture) : won.ToString(CultureInfo.InvariantCulture));
                        json.WriteEndObject();
                    }
                    json.WriteEndArray();
                }
                json.WriteEndObject();
            }
            json.WriteEndArray();
        }
    }
}
