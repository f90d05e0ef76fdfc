/*
 * Declares a component that only holds an array of point indices. It also declares GameSummaryC, a
 * serializable record of one ticket. The report code builds these records from server JSON and
 * reads them for its rows and totals.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class BallPath : MonoBehaviour {
    public int[] availablePoints;
}
[Serializable]
public class GameSummaryC
{
    public string gameName;
    public string deviceType;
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
    public double stockzPoint;

    public List<Bets> BetS = new List<Bets>();
    public List<Bets> BetD = new List<Bets>();
    public List<Bets> BetT = new List<Bets>();

    /// <summary>
    /// Copies every argument into its field. The three bet lists are stored as passed and replace
    /// the empty lists from the field initializers, so a null argument leaves that field null.
    /// </summary>
    public GameSummaryC(string game, string device, string gId, int playerChip, int winChips, bool claim,
        int ticketID, List<Bets> betS, List<Bets> betD, List<Bets> betT, string LNum, int powerS, string drawTime,
        string tickTime, bool cancelledd, double stockez)
    {
        stockzPoint = stockez;
        gameName = game;
        deviceType = device;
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
