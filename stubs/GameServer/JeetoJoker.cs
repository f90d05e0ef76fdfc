// Stand-in for the game server's Jeeto Joker table (room JJ1): the result is a card "rc" (r 0-2: J, Q, K; c 0-3:
// hearts, spades, diamonds, clubs), as the client names its cards and InfoPanel reads a result. A stake on a card
// pays 10 per chip (the client stakes a suit's or a rank's group as a chip on each of its cards).
using System;
using System.Collections.Generic;

namespace GameServer
{
    internal class JeetoJoker : Table
    {
        // the client shows the card 8 s into the spin and the winning card plays 5 s more (GameController.Spin.cs)
        public override int ResultPause { get { return 15; } }

        // as the client checks a card's stake (GameController.PlaceBets.cs)
        public override int Limit(Bet bet)
        {
            return 10000;
        }

        public override IEnumerable<KeyValuePair<int, int>> Prizes
        {
            get { yield return new KeyValuePair<int, int>(1, 10); }
        }

        public override string Draw(Random random)
        {
            return random.Next(3) + "" + random.Next(4);
        }

        public override int Section(Bet bet)
        {
            return bet.Seats.Length == 1 && bet.Seats[0] is { Length: 2 } card && card[0] >= '0' && card[0] <= '2' && card[1] >= '0' && card[1] <= '3' ? 1 : 0;
        }
    }
}
