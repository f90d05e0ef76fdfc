/*
 * Serializable records for bet history: GameHistory describes one ticket with its chip totals,
 * flags, times and lucky number, keeping single-seat entries as Bets in three lists and group
 * entries as GroupBets, while ResultHistory keeps a draw's date, result and lucky value as
 * strings. The records only hold data, and each constructor copies its arguments into fields.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class GameHistory
{
    public int playedChips;
    public int winChips;
    public bool claimed;
    public int ticketId;
    public string gameId;
    public string luckyNo;
    public int bonusSpinVal;
    public string DrawTime;
    public string ticketTime;
    public bool cancelled;
    public double comm;
    /// <summary>
    /// Initialised empty so the four-argument constructor leaves usable lists; GroupBs has no
    /// initialiser and stays null there.
    /// </summary>
    public List<Bets> BetS = new List<Bets>();
    public List<Bets> BetD = new List<Bets>();
    public List<Bets> BetT = new List<Bets>();
    public List<GroupBets> GroupBs;

    /// <summary>constructor to fill out all the historical bets</summary>
    public GameHistory(string gameID, int bet, int win, string lucky)
    {
        // Only id, totals and lucky number are set; flags, times, ticket id and commission keep
        // their defaults.
        gameId = gameID;
        playedChips = bet;
        winChips = win;
        luckyNo = lucky;
    }

    /// <summary>constructor just to show</summary>
    public GameHistory(string gId, int playerChip, int winChips, bool claim, int ticketID, List<Bets> betS, List<Bets> betD, List<Bets> betT, string LNum, int powerS, string drawTime, string tickTime, bool cancelledd, double commision,List<GroupBets> groupB)
    {
        // Lists are stored by reference, so later changes to the caller's lists also show in this
        // record.
        GroupBs = groupB;
        comm = commision;
        cancelled = cancelledd;
        ticketTime = tickTime;
        gameId = gId;
        playedChips = playerChip;
        this.winChips = winChips;
        claimed = claim;
        ticketId = ticketID;
        BetS = betS;
        BetD = betD;
        BetT = betT;
        luckyNo = LNum;
        bonusSpinVal = powerS;
        DrawTime = drawTime;
    }
}
[Serializable]
public class Bets
{
    public string seatNo;
    public int chips;
    public int prize;

    /// <summary>constructor to fill out all the historical bets</summary>
    public Bets(string seatN, int chips, int pri)
    {
        seatNo = seatN;
        this.chips = chips;
        prize = pri;
    }
}
[Serializable]
public class GroupBets
{
    public string groupID;
    public string seatNo;
    public int chips;
    /// <summary>
    /// Unlike Bets.prize, this prize is a double.
    /// </summary>
    public double prize;
    /// <summary>constructor to fill out all the historical bets</summary>
    public GroupBets(string grpID, string seatN, int chips, double pri)
    {
        groupID = grpID;
        seatNo = seatN;
        this.chips = chips;
        prize = pri;
    }
}

[Serializable]
public class ResultHistory
{
    public string date;
    public string result;
    public string lucky;


    public ResultHistory(string datee, string resultt, string luck)
    {
        date = datee;
        result = resultt;
        lucky = luck;
    }
}
