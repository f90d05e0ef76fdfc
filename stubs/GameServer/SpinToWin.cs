// Stand-in for the game server's Spin2Win tables (rooms STW1 and STW2): the result is a number 0-9 and a stake on a
// number pays 9 per chip (the client stakes lower, higher, odd and even as five numbers each).
using System;
using System.Collections.Generic;

namespace GameServer
{
    internal class SpinToWin : Table
    {
        private readonly int resultPause;

        // STW1: 12, the next round opens after the client shows the win 11 s into the spin (UpdateWin, GameController.Chips.cs);
        // STW2: 18, its result shows 10 s into the spin and its highlight ends at 16 s (GameController.Spin.cs, .AfterSpin.cs)
        public SpinToWin(int resultPause)
        {
            this.resultPause = resultPause;
        }

        public override int ResultPause { get { return resultPause; } }

        public override IEnumerable<KeyValuePair<int, int>> Prizes
        {
            get { yield return new KeyValuePair<int, int>(1, 9); }
        }

        public override string Draw(Random random)
        {
            return random.Next(10).ToString();
        }

        public override int Section(Bet bet)
        {
            return bet.Seats.Length == 1 && bet.Seats[0] is { Length: 1 } seat && char.IsDigit(seat[0]) ? 1 : 0;
        }
    }
}
