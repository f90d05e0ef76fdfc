using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Sfs2X.Entities.Data;

namespace Galnevio
{
    public partial class GameController : MonoBehaviour
    {
        #region Requests

        /// <summary>
        /// After the game scene is loaded: asks the game room for its state (answered by "init", and "current_time")
        /// </summary>
        public void SendSpawnRequest()
        {
            ISFSObject dt = new SFSObject();
            dt.PutUtfString("cmd", "spawn");
            SFSConnect.Instance.SendExtensionRequest("spawn", dt);
        }

        /// <summary>
        /// Resynchronises the countdown (answered by "current_time")
        /// </summary>
        void SendCurrentTimeRequest()
        {
            ISFSObject dt = new SFSObject();
            dt.PutUtfString("cmd", "current_time");
            SFSConnect.Instance.SendExtensionRequest("current_time", dt);
        }

        /// <summary>
        /// Repeat: places the stakes of the last ticket again on top of the current ones
        /// </summary>
        public void SendRebetRequest(Action<Exception> onError)
        {
            // Outside play the call does nothing, and onError is not called.
            if (playstatus)
            {
                try
                {
                    // ValidateRebet compares the whole previous ticket with the balance. The
                    // per-seat checks below add what is already on each seat, so table limits
                    // apply to the combined stake. Every check runs before any dictionary is
                    // touched, so a throw leaves bets, balance and inPlay unchanged.
                    ValidateRebet();
                    foreach (var kvp in previousBet)
                    {
                        ValidateSingleBet(kvp.Value, kvp.Key);
                    }
                    foreach (var kvp in previousGroupBet)
                    {
                        ValidateGroupBet(kvp.Value, kvp.Key);
                    }

                    int chipsTotal = 0;
                    foreach (var kvp in previousBet)
                    {
                        int total = kvp.Value + (seatBetDict.ContainsKey(kvp.Key) ? seatBetDict[kvp.Key] : 0);
                        seatBetDict[kvp.Key] = total;
                        UpdateChipsOnSeat(kvp.Key, total);
                        chipsTotal += kvp.Value;
                    }
                    foreach (var kvp in previousGroupBet)
                    {
                        int total = kvp.Value + (groupBetDict.ContainsKey(kvp.Key) ? groupBetDict[kvp.Key] : 0);
                        groupBetDict[kvp.Key] = total;
                        UpdateChipsOnSeat(kvp.Key, total);
                        chipsTotal += kvp.Value;
                    }

                    balance -= chipsTotal;
                    inPlay += chipsTotal;
                    GameUI.Instance.UpdateBalance(balance);
                    GameUI.Instance.UpdateInPlayChips(inPlay);
                    // Repeat is disabled only after it succeeds. On failure the button stays
                    // enabled, and the exception goes to onError.
                    UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, false);
                }
                catch (Exception e)
                {
                    Debug.Log(e.ToString());
                    onError(e);
                }
            }
        }

        #endregion

        #region Player state

        /// <summary>
        /// Player's state in "init": countdown, last ticket (game id and bets) and unclaimed win
        /// </summary>
        void HandleInstantiatePlayer(ISFSObject dt)
        {
            gameTime = dt.GetInt("sec");
            GameUI.Instance.UpdateTimer(gameTime);
            lastGameID = dt.GetLong("last_game_id");
            // Kept for a later repeat or display; nothing is drawn here.
            lastbetArray = dt.GetSFSArray("last_bets");
            unClaimedAmount = dt.GetInt("unclaimed_win");
            unclaimedBetInplay = dt.GetInt("unclaimed_inplay");
        }

        /// <summary>
        /// Spin2Win last ticket [{seat, bet}] becomes the previous bet; for the running spin its stake is shown in play
        /// </summary>
        void PopulatePreviousHistory(ISFSArray bets, bool currentSpin)
        {
            previousBet.Clear();
            // A seat listed twice keeps only its last stake.
            foreach (SFSObject bet in bets)
            {
                previousBet[bet.GetText("seat")] = bet.GetInt("bet");
            }
            if (currentSpin)
            {
                // Only the display changes here; the inPlay field is left as it is.
                GameUI.Instance.UpdateInPlayChips(previousBet.Values.Sum());
            }
        }

        /// <summary>
        /// Roulette last ticket [{group_id, seats:[{seat}], bet}] becomes the previous single and group bets
        /// </summary>
        void PopulatePreviousHistoryRoulette(ISFSArray bets, bool currentSpin)
        {
            previousBet.Clear();
            previousGroupBet.Clear();
            foreach (SFSObject bet in bets)
            {
                string key = RouletteBetKey(bet);
                if (isGroupKey(key))
                {
                    previousGroupBet[key] = bet.GetInt("bet");
                }
                else
                {
                    previousBet[key] = bet.GetInt("bet");
                }
            }
            if (currentSpin)
            {
                GameUI.Instance.UpdateInPlayChips(previousBet.Values.Sum() + previousGroupBet.Values.Sum());
            }
        }

        /// <summary>
        /// Shows the chips of the last ticket (Spin2Win) on their seats
        /// </summary>
        void CreateBetForGame(ISFSArray bets)
        {
            foreach (SFSObject bet in bets)
            {
                UpdateChipsOnSeat(bet.GetText("seat"), bet.GetInt("bet"), true);
            }
        }

        /// <summary>
        /// Shows the chips of the last ticket (roulette) on their numbers and group buttons
        /// </summary>
        void CreateBetsForGameRoulette(ISFSArray bets)
        {
            foreach (SFSObject bet in bets)
            {
                UpdateChipsOnSeat(RouletteBetKey(bet), bet.GetInt("bet"), true);
            }
        }

        /// <summary>
        /// Seat key of a roulette bet as sent in PRINTER_BET: the number itself, or the name of the ButtonConnecter covering its seats
        /// </summary>
        string RouletteBetKey(ISFSObject bet)
        {
            List<string> seats = new List<string>();
            foreach (SFSObject s in bet.GetSFSArray("seats"))
            {
                seats.Add(s.GetText("seat"));
            }
            // A single-seat bet is a straight bet, keyed by the number itself.
            if (seats.Count == 1)
            {
                return seats[0];
            }
            foreach (ButtonConnecter btn in FindObjectsOfType<ButtonConnecter>())
            {
                // Matches only an exact set of seats: the connecter must have the same number of
                // seats, and every seat on the ticket must be among them. Returns null when no
                // connecter in the scene covers those seats.
                if (btn.ConnectButtons.Length == seats.Count && seats.All(btn.ConnectButtons.Contains))
                {
                    return btn.name;
                }
            }
            return null;
        }

        #endregion

        #region Result strip

        /// <summary>
        /// Records the spin's result ("tc") and power spin value ("psv") of "lucky"
        /// </summary>
        void UpdateSpinHistory(ISFSObject dt)
        {
            // Keys run 0, 1, 2… in arrival order, so key Count−1 is always the newest spin.
            // ShowSpinHistory reads gameHistoryList with the same key, so UpdateGameHistory has to
            // add exactly one entry per spin, in the same order as this method.
            int key = spinHistoryDict.Count;
            spinHistoryDict[key] = dt;
            spinBonusHistoryDict[key] = dt.GetInt("psv");
        }

        /// <summary>
        /// Records the spin as a game: id, the player's stake and win, result and draw time
        /// </summary>
        void UpdateGameHistory(ISFSObject dt)
        {
            // Takes inPlay as it stands when the result arrives, so this has to run before the
            // stake is cleared for the next spin.
            GameHistory game = new GameHistory(spinID, inPlay, dt.GetInt("win"), dt.GetText("tc"));
            game.DrawTime = nextSpin;
            gameHistoryList.Add(game);
        }

        /// <summary>
        /// Shows the last results, newest first, in the game's result strip
        /// </summary>
        void ShowSpinHistory()
        {
            // Strip length per game: 10 for these types, 12 for DOUBLE_CHANCE_P and 15 for all
            // others.
            int size = 15;
            switch (UIManager.Instance.gameType)
            {
                case UIManager.GameType.GameS2W_P:
                case UIManager.GameType.GameS2W2_P:
                case UIManager.GameType.GameJJ:
                case UIManager.GameType.LC12:
                    size = 10;
                    break;
                case UIManager.GameType.DOUBLE_CHANCE_P:
                    size = 12;
                    break;
            }
            int count = spinHistoryDict.Count;
            for (int i = 0; i < size && i < count; i++)
            {
                // Walks from newest to oldest. With 20 spins and a strip of 10, slot 0 shows key
                // 19 and slot 9 shows key 10. When there are fewer spins than slots, the remaining
                // slots are left untouched.
                int key = count - 1 - i;
                UIManager.Instance.UpdateGamePlayHistory(i, spinHistoryDict[key].GetText("tc"), spinBonusHistoryDict[key], gameHistoryList[key].DrawTime);
            }
        }

        #endregion
    }
}
