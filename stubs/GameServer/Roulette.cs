// Stand-in for the game server's roulette table (rooms RT1, RT2, RT3): an American wheel, 0-36 and 00. A stake is a
// group as the client sends it (protocol: group_id R_GRP1 a number, R_GRP2 a split ... R_GRPC12/R_GRPR12 a column or
// dozen, the 18-number groups by name) with the numbers it covers, seat "37" being 00; it wins when the result is one
// of them and pays its odds (Constant.cs ButtonSplits: 35:1 a number ... 1:1 the 18-number groups) with the stake back.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    internal class Roulette : Table
    {
        private static readonly Dictionary<string, int> NamedGroups = new Dictionary<string, int>
        {
            { "R_GRPC12", 12 }, { "R_GRPR12", 12 },
            { "R_GRP1-18", 18 }, { "R_GRP19-36", 18 }, { "R_GRPR", 18 }, { "R_GRPB", 18 }, { "R_GRPO", 18 }, { "R_GRPE", 18 },
        };

        private readonly int resultPause;

        // take: a win waits on its ticket for the player's TAKE, and no new ticket is taken until then (RT1, RT3)
        public Roulette(int resultPause, bool take)
        {
            this.resultPause = resultPause;
            Take = take;
        }

        public bool Take { get; }
        public override int ResultPause { get { return resultPause; } }
        public override int SingleBetLimit { get { return 50000; } }
        public override int DoubleBetLimit { get { return 50000; } }
        public override int TripleBetLimit { get { return 50000; } }

        // Section: the count of numbers a stake covers; prize: the chips a winning chip returns.
        public override IEnumerable<KeyValuePair<int, int>> Prizes
        {
            get
            {
                foreach ((int numbers, int odds) in new[] { (1, 35), (2, 17), (3, 11), (4, 8), (5, 6), (6, 5), (12, 2), (18, 1) })
                {
                    yield return new KeyValuePair<int, int>(numbers, odds + 1);
                }
            }
        }

        public override string Draw(Random random)
        {
            int n = random.Next(38);
            return n == 37 ? "00" : n.ToString();
        }

        public override int Section(Bet bet)
        {
            string id = bet.GroupId ?? string.Empty;
            int size = NamedGroups.TryGetValue(id, out int named) ? named
                : id.StartsWith("R_GRP") && int.TryParse(id.Substring(5), out int count) ? count : 0;
            bool numbers = bet.Seats.Distinct().Count() == bet.Seats.Length
                && bet.Seats.All(s => int.TryParse(s, out int n) && n >= 0 && n <= 37 && n.ToString() == s);
            return numbers && bet.Seats.Length == size && Prizes.Any(p => p.Key == size) ? size : 0;
        }

        public override bool Wins(Bet bet, string result)
        {
            return bet.Seats.Contains(result == "00" ? "37" : result);
        }
    }
}
