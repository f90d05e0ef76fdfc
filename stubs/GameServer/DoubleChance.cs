// Stand-in for the game server's Double Chance table (room DC1): two digits; a single pays when it is the last digit,
// a double when it is both.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    internal class DoubleChance : Table
    {
        // the client clears the last round's chips 8 s after the result and ends its highlight at 16.1 s (GameController.Spin.cs, .AfterSpin.cs)
        public override int ResultPause { get { return 18; } }

        public override IEnumerable<KeyValuePair<int, int>> Prizes
        {
            get
            {
                yield return new KeyValuePair<int, int>(1, 9);
                yield return new KeyValuePair<int, int>(2, 90);
            }
        }

        public override string Draw(Random random)
        {
            return random.Next(100).ToString("D2");
        }

        public override int Section(Bet bet)
        {
            return bet.Seats.Length == 1 && bet.Seats[0].Length is 1 or 2 && bet.Seats[0].All(char.IsDigit) ? bet.Seats[0].Length : 0;
        }

        public override bool Wins(Bet bet, string result)
        {
            return result.EndsWith(bet.Seats[0]);
        }
    }
}
