// Stand-in for the game server's Lucky 3 min table (room LC12_1): one of twelve numbers is drawn, each a seat key
// "rc" (row 0-2, column 0-3 of the card grid, shown as 1..12). A stake is on one number: the client spreads its rows,
// red/black and odd/even over their numbers (GRP1 each), so such a group wins through its drawn number.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    internal class LuckyTwelve : Table
    {
        static readonly string[] Keys = { "00", "01", "02", "03", "10", "11", "12", "13", "20", "21", "22", "23" };

        // the client shows the result 5 s after it and clears the last round's chips at 13 s (GameController.Spin.cs, .AfterSpin.cs)
        public override int ResultPause { get { return 15; } }

        // 10000 a seat: the client checks its numbers against 10000, and its DOUBLE against the double limit
        public override int SingleBetLimit { get { return 10000; } }
        public override int DoubleBetLimit { get { return 10000; } }

        public override IEnumerable<KeyValuePair<int, int>> Prizes
        {
            get { yield return new KeyValuePair<int, int>(1, 11); }
        }

        public override string Draw(Random random)
        {
            return Keys[random.Next(Keys.Length)];
        }

        public override int Section(Bet bet)
        {
            return bet.Seats.Length == 1 && Keys.Contains(bet.Seats[0]) ? 1 : 0;
        }
    }
}
