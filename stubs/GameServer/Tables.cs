// Stand-in for the game server's game tables: what each game room draws as its result, the limits of a stake and
// what each kind of seat or group pays (the same prizes that "init" and "reset" tell the client in prize_chips).
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    // A stake of a ticket: one seat, or a group of seats that wins as one.
    internal class Bet
    {
        public string GroupId;
        public string[] Seats;
        public int Chips;
    }

    internal abstract class Table
    {
        // The seconds after the result before the next round opens: the client's result animation and the clearing
        // of the last round's chips run in them (GameController.Spin.cs and .AfterSpin.cs).
        public abstract int ResultPause { get; }
        public virtual int SingleBetLimit { get { return 5000; } }
        public virtual int DoubleBetLimit { get { return 5000; } }
        public virtual int TripleBetLimit { get { return 5000; } }
        public virtual string Rules { get { return ""; } }

        // Section and prize (chips won per chip staked), as prize_chips lists them.
        public virtual IEnumerable<KeyValuePair<int, int>> Prizes { get { yield break; } }

        public abstract string Draw(Random random);

        // The section a stake belongs to, or 0 when its seats are not seats of this table.
        public virtual int Section(Bet bet)
        {
            return 0;
        }

        // A stake on one seat wins when its seat is the result.
        public virtual bool Wins(Bet bet, string result)
        {
            return bet.Seats[0] == result;
        }

        public virtual int Limit(Bet bet)
        {
            switch (Section(bet))
            {
                case 1:
                    return SingleBetLimit;
                case 2:
                    return DoubleBetLimit;
                default:
                    return TripleBetLimit;
            }
        }

        public int Prize(int section)
        {
            return Prizes.First(p => p.Key == section).Value;
        }

        public int Win(Bet bet, string result, int psv)
        {
            return Wins(bet, result) ? bet.Chips * Prize(Section(bet)) * psv : 0;
        }

        public static Table For(string room)
        {
            switch (room)
            {
                case "TC1":
                    return new TripleChance();
                case "DC1":
                    return new DoubleChance();
                case "LC12_1":
                    return new LuckyTwelve();
                case "JJ1":
                    return new JeetoJoker();
                case "STW1":
                    return new SpinToWin(12);
                case "STW2":
                    return new SpinToWin(18);
                case "RT1":
                    return new Roulette(6, true);
                case "RT2":
                    return new Roulette(12, false);
                case "RT3":
                    return new Roulette(5, true);
                default:
                    return null;
            }
        }
    }

    // Triple Chance: three digits; a single pays when it is the last digit, a double the last two, a triple all three.
    internal class TripleChance : Table
    {
        public override int ResultPause { get { return 10; } }

        public override IEnumerable<KeyValuePair<int, int>> Prizes
        {
            get
            {
                yield return new KeyValuePair<int, int>(1, 9);
                yield return new KeyValuePair<int, int>(2, 90);
                yield return new KeyValuePair<int, int>(3, 900);
            }
        }

        public override string Draw(Random random)
        {
            return random.Next(1000).ToString("D3");
        }

        public override int Section(Bet bet)
        {
            return bet.Seats.Length == 1 && bet.Seats[0].Length is >= 1 and <= 3 && bet.Seats[0].All(char.IsDigit) ? bet.Seats[0].Length : 0;
        }

        public override bool Wins(Bet bet, string result)
        {
            return result.EndsWith(bet.Seats[0]);
        }
    }
}
