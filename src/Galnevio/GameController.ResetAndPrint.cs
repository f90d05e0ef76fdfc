/*
 * Restarts the round state when reset data arrives from the game server, builds the text used to
 * fetch and print ticket history, and clears placed bets for the active game type.
 * PopulateResetData reads the resetData object, derives a display spin id, restores unclaimed bets
 * on a first run, and resets per-game fields and UI before it restarts the countdown coroutine.
 * loadHistory builds a request for today's results and hands it to the loadData coroutine.
 * loadData fills gameHistory from the JSON reply, then passes entries to the printer job through
 * PrintTickets, PrintAllTickets or a ticket-id match. Clear empties the bet dictionaries and bet
 * buttons without touching the round timer.
 */
using Sfs2X;
using Sfs2X.Util;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Requests;
using Sfs2X.Entities.Data;
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SFSLitJson;
using System.Globalization;
using Galnevio;
using UnityEngine.SceneManagement;

namespace Galnevio
{
    public partial class GameController : MonoBehaviour
    {
        // RESET MANAGER
        private void PopulateResetData()
        {
            // A countdown from an earlier reset may still be running, so it is stopped before the
            // field is overwritten; otherwise two countdowns would tick at once.
            if (countdownTimerCo != null)
            {
                StopCoroutine(countdownTimerCo);
            }
            Debug.Log("Repopulate reset data");
            // StartCountdown only creates the enumerator here. It is started at the end of this
            // method, after gameTime has been read from the reset data.
            countdownTimerCo = StartCountdown();
            // Every field below is read from this one reset payload, so all values come from the
            // same server message.
            ISFSObject resetDataDetached = resetData;
            var game = UIManager.Instance.game;

            ISFSArray prizeChips = resetDataDetached.GetSFSArray("prize_chips");
            var spinNumber = resetDataDetached.GetInt("spin_no").ToString();

            // The numeric game id is split in half and a two-letter game tag is placed in the
            // middle. For example, game_id 123456 gives length 3, first "123" and second "456", so
            // JEETO shows "123TC456".
            spinID = resetDataDetached.GetLong("game_id").ToString();
            // With an odd digit count the extra digit goes to the second half. For example, 12345
            // gives length 2, first "12" and second "345", so a JEETO id becomes "12TC345".
            var length = spinID.Length / 2;
            var first = spinID.Substring(0, length);
            var second = spinID.Substring(length, spinID.Length - length);
            // Game types with no case here, such as the default branch, keep the plain digit
            // string as spinID.
            switch (UIManager.Instance.gameType)
            {
                case UIManager.GameType.JEETO:
                    spinID = first + "TC" + second;
                    break;
                case UIManager.GameType.DOUBLE_CHANCE_P:
                    spinID = first + "DC" + second;
                    break;
                case UIManager.GameType.GameS2W_P:
                case UIManager.GameType.GameS2W2_P:
                    spinID = first + "SW" + second;
                    break;
                case UIManager.GameType.GameJJ:
                    spinID = first + "JJ" + second;
                    break;
                    case UIManager.GameType.RT1:
                    case UIManager.GameType.RT2:
                    case UIManager.GameType.RT3:
                    spinID = first + "RT" + second;
                    break;
                    case UIManager.GameType.LC12:
                    spinID = first + "LC" + second;
                    break;
                default:
                    break;
            }
            Debug.Log(spinID + " new Spin id");
            // The header id shown to the player is the tagged spinID, not the raw game_id.
            UIManager.Instance.UpdateHID(spinID);

            // On a first run of a spin-to-win or roulette game, bets from the last session are
            // restored. The restore path depends on whether the server is still on the same game
            // the stored bets belong to.
            switch (UIManager.Instance.gameType)
            {
                default:

                    break;
                case UIManager.GameType.GameS2W_P:
                case UIManager.GameType.RT1:
                case UIManager.GameType.RT2:
                case UIManager.GameType.RT3:
                    if (UIManager.Instance.firstRun)
                    {
                        string newGameid = resetDataDetached.GetLong("game_id").ToString();
                        Debug.Log(newGameid + " last Current" + lastGameID);
                        // Both ids are compared as decimal strings, so lastGameID must be the same
                        // game id as the long read from the reset data.
                        if (newGameid == lastGameID.ToString())
                        {
                            // The stored bets belong to the game now running, so the history panel
                            // is rebuilt with the flag set to true.
                            Debug.Log("current Spin");
                            switch (UIManager.Instance.gameType)
                            {
                                default:

                                    break;
                                case UIManager.GameType.GameS2W_P:
                                    PopulatePreviousHistory(lastbetArray, true);
                                    break;
                                case UIManager.GameType.RT1:
                                case UIManager.GameType.RT2:
                                case UIManager.GameType.RT3:
                                    PopulatePreviousHistoryRoulette(lastbetArray, true);
                                    break;
                            }

                            // Only when nothing is waiting to be claimed does the client lock
                            // betting and recreate the stored bets on the table for the
                            // still-running game.
                            if (unClaimedAmount <= 0 && !betClaimed)
                            {
                                allowBetting = false;
                                // Only spin-to-win, RT1 and RT3 recreate bets here. RT2 reaches
                                // the default branch and only gets its history panel rebuilt.
                                switch (UIManager.Instance.gameType)
                                {
                                    default:

                                        break;
                                    case UIManager.GameType.GameS2W_P:
                                        CreateBetForGame(lastbetArray);
                                        break;
                                    case UIManager.GameType.RT3:
                                    case UIManager.GameType.RT1:
                                        CreateBetsForGameRoulette(lastbetArray);
                                        break;
                                }
                            }
                        }
                        else
                        {
                            // The server has moved to a new game since the bets were placed, so
                            // stored bets matter only if they left an unclaimed win.
                            Debug.Log("not current Spin");
                            // When a win is unclaimed, the old bets are shown with the flag false,
                            // betting is locked, the amount is displayed and the TAKE button is
                            // enabled so the player can collect before playing on.
                            if (unClaimedAmount > 0 && !betClaimed)
                            {
                                switch (UIManager.Instance.gameType)
                                {
                                    default:

                                        break;
                                    case UIManager.GameType.GameS2W_P:
                                        PopulatePreviousHistory(lastbetArray, false);
                                        break;
                                    case UIManager.GameType.RT1:
                                    case UIManager.GameType.RT2:
                                    case UIManager.GameType.RT3:
                                        PopulatePreviousHistoryRoulette(lastbetArray, false);
                                        break;
                                }
                                allowBetting = false;
                                UIManager.Instance.winTxt(unClaimedAmount.ToString());
                                UIManager.Instance.UpdateStatusMsg(Constants.TAKE_WIN_AMOUNT);
                                UIManager.Instance.EnablePlayButton(UIManager.ButtonType.TAKE, true);
                                switch (UIManager.Instance.gameType)
                                {
                                    default:

                                        break;
                                    case UIManager.GameType.GameS2W_P:
                                        CreateBetForGame(lastbetArray);
                                        break;
                                    case UIManager.GameType.RT3:
                                    case UIManager.GameType.RT1:
                                        CreateBetsForGameRoulette(lastbetArray);
                                        break;
                                }
                                // The in-play counter shows the chips of the unclaimed bet rather
                                // than zero while the TAKE step is pending.
                                GameUI.Instance.UpdateInPlayChips(unclaimedBetInplay);
                            }
                        }
                    }
                    break;

            }
            // Game types in the default branch, which include JEETO, DOUBLE_CHANCE_P, GameJJ, RT2
            // and LC12, get REPEAT enabled when a previous single or group bet exists. RT1, RT3
            // and GameS2W_P skip this step.
            switch (UIManager.Instance.gameType)
            {
                default:
                    if (previousBet.Count > 0 || previousGroupBet.Count > 0)
                    {
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, true);
                    }
                    break;
                case UIManager.GameType.RT3:
                case UIManager.GameType.RT1:
                case UIManager.GameType.GameS2W_P:
                    break;
            }
            // Each game type resets its own round fields. inPlay is set to zero, and playstatus,
            // rules, the three bet limits and gameTime are reloaded from the reset payload before
            // the countdown restarts.
            switch (UIManager.Instance.gameType)
            {
                case UIManager.GameType.JEETO:
                    inPlay = 0;
                    nextSpin = resetDataDetached.GetText("next_spin");
                    Debug.Log(nextSpin + " ext spin");
                    playstatus = true;
                    GameUI.Instance.UpdateMsg(playstatus);
                    rules = resetDataDetached.GetText("rules");
                    singleBetLimit = resetDataDetached.GetInt("single_bet_limit");
                    doubleBetLimit = resetDataDetached.GetInt("double_bet_limit");
                    tripleBetLimit = resetDataDetached.GetInt("triple_bet_limit");
                    // JEETO passes the powerSpinMode and powerSpinValue already held in its
                    // fields; only the roulette branch reads new power-spin values from the reset
                    // data.
                    UIManager.Instance.UpdatePowerModeOnRest(powerSpinMode, powerSpinValue);

                    // Both sparkle animators are put back into their idle states so that win
                    // effects from the last spin stop.
                    UIManager.Instance.game.GetComponent<Game>().frameSparkle.Play("IdleFrameSparkle");
                    UIManager.Instance.game.GetComponent<Game>().highSparkle.Play("HighSparkleIdle");

                    gameMan.clrAction(false);
                    if (game != null)
                    {
                        game.GetComponent<Game>().UpdateNextSpinTxt(nextSpin);
                        game.GetComponent<Game>().winSingleBetSlotInfoUI.SetActive(false);
                        game.GetComponent<Game>().winDoubleBetSlotInfoUI.SetActive(false);
                        game.GetComponent<Game>().winTripleBetSlotInfoRUI.SetActive(false);
                        game.GetComponent<Game>().rightPanel.GetComponent<tripleNumberPanelSwitch>().Reset();
                        UIManager.Instance.UpdateTxtColor(game.GetComponent<Game>().leftTxt, new Color32(255, 255, 255, 255));

                    }

                    // The room id label shows spin_no, which differs from the tagged spinID in the
                    // header.
                    GameUI.Instance.UpdateRoomID(spinNumber);
                    gameStarted = true;
                    // "sec" gives the seconds left in this round, and the countdown started at the
                    // end of the method works from it.
                    gameTime = resetDataDetached.GetInt("sec");
                    GameUI.Instance.UpdateTimer(gameTime);
                    lagProcessed = false;
                    UIManager.Instance.header.GetComponent<Header>().EnableCloseGameBtn(true);
                UIManager.Instance.EnableInfoAnimation(true);
                    UIManager.Instance.highlight.GetComponent<Highlight>().StopHighlightAnim();
                    seatBetDict.Clear();
                    UIManager.Instance.CloseWinDialog();
                    GameUI.Instance.UpdateInPlayChips(inPlay);
                    break;
                // This branch does not call UpdateTimer itself; the call after the switch shows
                // the new gameTime.
                case UIManager.GameType.DOUBLE_CHANCE_P:
                    inPlay = 0;
                    nextSpin = resetDataDetached.GetText("next_spin");
                    playstatus = true;
                    GameUI.Instance.UpdateMsg(playstatus);
                    rules = resetDataDetached.GetText("rules");
                    singleBetLimit = resetDataDetached.GetInt("single_bet_limit");
                    doubleBetLimit = resetDataDetached.GetInt("double_bet_limit");
                    tripleBetLimit = resetDataDetached.GetInt("triple_bet_limit");
                    UIManager.Instance.UpdatePowerModeOnRest(powerSpinMode, powerSpinValue);
                    gameMan.clrAction(false);
                    if (game != null)
                    {
                        game.GetComponent<GameDC>().UpdateNextSpinTxt(nextSpin);
                        game.GetComponent<GameDC>().winSingleBetSlotInfoUI.SetActive(false);
                        game.GetComponent<GameDC>().winDoubleBetSlotInfoUI.SetActive(false);
                        UIManager.Instance.UpdateTxtColor(game.GetComponent<GameDC>().leftTxt, new Color32(255, 255, 255, 255));
                    }
                    GameUI.Instance.UpdateRoomID(spinNumber);
                    gameStarted = true;
                    gameTime = resetDataDetached.GetInt("sec");
                    lagProcessed = false;
                    UIManager.Instance.header.GetComponent<Header>().EnableCloseGameBtn(true);
                UIManager.Instance.EnableInfoAnimation(true);
                    UIManager.Instance.highlight.GetComponent<Highlight>().StopHighlightAnim();
                    seatBetDict.Clear();
                    UIManager.Instance.CloseWinDialog();
                    GameUI.Instance.UpdateInPlayChips(inPlay);
                    break;
                case UIManager.GameType.GameJJ:
                    inPlay = 0;
                    nextSpin = resetDataDetached.GetText("next_spin");

                    // Setting FirstGame to false when it is true has the same effect as setting it
                    // unconditionally. After the first reset the Joker game no longer counts as
                    // its first game.
                    if (UIManager.Instance.game.GetComponent<GameJoker>().FirstGame)
                    {
                        UIManager.Instance.game.GetComponent<GameJoker>().FirstGame = false;
                    }
                    playstatus = true;
                    GameUI.Instance.UpdateMsg(playstatus);
                    rules = resetDataDetached.GetText("rules");
                    singleBetLimit = resetDataDetached.GetInt("single_bet_limit");
                    doubleBetLimit = resetDataDetached.GetInt("double_bet_limit");
                    tripleBetLimit = resetDataDetached.GetInt("triple_bet_limit");
                    UIManager.Instance.UpdatePowerModeOnRest(powerSpinMode, powerSpinValue);
                    gameMan.clrAction(false);
                    if (game != null)
                    {
                        game.GetComponent<GameJoker>().UpdateNextSpinTxt(nextSpin);
                    }


                    // spinNumber is read again from the same payload key, so it holds the value
                    // already read at the top of the method.
                    spinNumber = resetDataDetached.GetInt("spin_no").ToString();
                    GameUI.Instance.UpdateRoomID(spinNumber);
                    gameStarted = true;
                    gameTime = resetDataDetached.GetInt("sec");
                    GameUI.Instance.UpdateTimer(gameTime);
                    lagProcessed = false;
                    UIManager.Instance.header.GetComponent<Header>().EnableCloseGameBtn(true);
                    seatBetDict.Clear();
                    UIManager.Instance.CloseWinDialog();
                    GameUI.Instance.UpdateInPlayChips(inPlay);
                    // SendClearRequest(false) is sent after the local dictionaries are cleared.
                    // This lets the server drop any bets it still holds for the player in the new
                    // round.
                    SendClearRequest(false);
                    break;
                // The four group-bet buttons are enabled again for the new round before the last
                // round's bets are saved.
                case UIManager.GameType.GameS2W_P:
                    inPlay = 0;
                    UIManager.Instance.EnablePlayButton(UIManager.ButtonType.EVENS, true);
                    UIManager.Instance.EnablePlayButton(UIManager.ButtonType.ODDS, true);
                    UIManager.Instance.EnablePlayButton(UIManager.ButtonType.LOWER, true);
                    UIManager.Instance.EnablePlayButton(UIManager.ButtonType.HIGHER, true);

                    nextSpin = resetDataDetached.GetText("next_spin");
                    // A copy of the last round's bets is saved for REPEAT only when that round had
                    // bets. An empty round keeps the earlier previousBet and previousGroupBet.
                    if (seatBetDict.Count > 0 || groupBetDict.Count > 0)
                    {
                        previousBet.Clear();
                        previousGroupBet.Clear();

                        if (seatBetDict.Count > 0)
                        {
                            foreach (var dt in seatBetDict)
                            {
                                // Add cannot hit a duplicate key because previousBet was just
                                // cleared and the source is a dictionary with unique keys.
                                previousBet.Add(dt.Key, dt.Value);
                            }
                        }

                        if (groupBetDict.Count > 0)
                        {
                            foreach (var dt in groupBetDict)
                            {
                                previousGroupBet.Add(dt.Key, dt.Value);
                            }
                        }
                    }
                    playstatus = true;
                    GameUI.Instance.UpdateMsg(playstatus);
                    rules = resetDataDetached.GetText("rules");
                    singleBetLimit = resetDataDetached.GetInt("single_bet_limit");
                    doubleBetLimit = resetDataDetached.GetInt("double_bet_limit");
                    tripleBetLimit = resetDataDetached.GetInt("triple_bet_limit");
                    UIManager.Instance.UpdatePowerModeOnRest(powerSpinMode, powerSpinValue);
                    if (game != null)
                    {
                        game.GetComponent<GameSpinPrint>().UpdateNextSpinTxt(nextSpin);
                    }


                    spinNumber = resetDataDetached.GetInt("spin_no").ToString();
                    GameUI.Instance.UpdateRoomID(spinNumber);
                    gameStarted = true;
                    gameTime = resetDataDetached.GetInt("sec");
                    lagProcessed = false;
                    UIManager.Instance.header.GetComponent<Header>().EnableCloseGameBtn(true);
                    UIManager.Instance.highlight.GetComponent<Highlight>().StopHighlightAnim();
                    seatBetDict.Clear();
                    UIManager.Instance.CloseWinDialog();
                    // When a win is still unclaimed, its amount stays on screen into the new
                    // round.
                    if (unClaimedAmount > 0)
                    {
                        UIManager.Instance.winTxt(unClaimedAmount.ToString());
                    }
                    break;
                // This variant tracks only single seat bets, and REPEAT follows directly from
                // whether the last round had any.
                case UIManager.GameType.GameS2W2_P:
                    inPlay = 0;

                    UIManager.Instance.EnablePlayButton(UIManager.ButtonType.EVENS, true);
                    UIManager.Instance.EnablePlayButton(UIManager.ButtonType.ODDS, true);
                    UIManager.Instance.EnablePlayButton(UIManager.ButtonType.LOWER, true);
                    UIManager.Instance.EnablePlayButton(UIManager.ButtonType.HIGHER, true);
                    // Unlike GameS2W_P, an empty round here clears previousBet and disables
                    // REPEAT, so an older bet cannot be repeated after a skipped round.
                    if (seatBetDict.Count > 0)
                    {
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, true);
                        previousBet.Clear();

                        if (seatBetDict.Count > 0)
                        {
                            foreach (var dt in seatBetDict)
                            {
                                previousBet.Add(dt.Key, dt.Value);
                            }
                        }
                    }
                    else
                    {
                        previousBet.Clear();
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, false);
                    }

                    playstatus = true;
                    GameUI.Instance.UpdateMsg(playstatus);
                    rules = resetDataDetached.GetText("rules");
                    singleBetLimit = resetDataDetached.GetInt("single_bet_limit");
                    doubleBetLimit = resetDataDetached.GetInt("double_bet_limit");
                    tripleBetLimit = resetDataDetached.GetInt("triple_bet_limit");
                    UIManager.Instance.UpdatePowerModeOnRest(powerSpinMode, powerSpinValue);
                    gameMan.clrAction(false);
                    // This variant updates the next-spin text through UIManager instead of a
                    // component on the game object.
                    nextSpin = resetDataDetached.GetText("next_spin");
                    UIManager.Instance.UpdateNextSpinTxt(nextSpin);


                    spinNumber = resetDataDetached.GetInt("spin_no").ToString();
                    GameUI.Instance.UpdateRoomID(spinNumber);
                    gameStarted = true;
                    gameTime = resetDataDetached.GetInt("sec");
                    Debug.Log(gameTime);
                    lagProcessed = false;
                    UIManager.Instance.header.GetComponent<Header>().EnableCloseGameBtn(true);
                    UIManager.Instance.highlight.GetComponent<Highlight>().StopHighlightAnim();
                    seatBetDict.Clear();
                    UIManager.Instance.CloseWinDialog();
                    GameUI.Instance.UpdateInPlayChips(inPlay);
                    SendClearRequest(false);

                    // UpdateTimer runs after SendClearRequest, and it runs again after the switch
                    // with the same gameTime.
                    GameUI.Instance.UpdateTimer(gameTime);
                    break;
                // The three roulette variants share this branch and differ by explicit RT2 checks
                // inside it.
                case UIManager.GameType.RT3:
                case UIManager.GameType.RT2:
                case UIManager.GameType.RT1:
                    inPlay = 0;
                    // Only RT2 re-enables its timed buttons and exit button at reset.
                    if (UIManager.Instance.gameType == UIManager.GameType.RT2)
                    {
                        UIManager.Instance.EnableTimedButtons(true);
                        UIManager.Instance.game.GetComponent<GameR2>().EnableExitButton(true);
                    }
                    // Both bet dictionaries are copied into the previous-bet store only when the
                    // last round had bets, as in GameS2W_P.
                    if (seatBetDict.Count > 0 || groupBetDict.Count > 0)
                    {
                        previousBet.Clear();
                        previousGroupBet.Clear();

                        if (seatBetDict.Count > 0)
                        {
                            foreach (var dt in seatBetDict)
                            {
                                previousBet.Add(dt.Key, dt.Value);
                            }
                        }

                        if (groupBetDict.Count > 0)
                        {
                            foreach (var dt in groupBetDict)
                            {
                                previousGroupBet.Add(dt.Key, dt.Value);
                            }
                        }
                    }
                    // Only RT2 turns REPEAT on here; RT1 and RT3 were also skipped in the general
                    // REPEAT switch above.
                    if (UIManager.Instance.gameType == UIManager.GameType.RT2)
                    {
                        if (previousBet.Count > 0 || previousGroupBet.Count > 0)
                        {
                            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, true);
                        }
                    }

                    playstatus = true;
                    // startG is set together with playstatus, so the roulette UI knows a round has
                    // started.
                    UIManager.Instance.startG = true;
                    GameUI.Instance.UpdateMsg(playstatus);
                    rules = resetDataDetached.GetText("rules");
                    singleBetLimit = resetDataDetached.GetInt("single_bet_limit");
                    doubleBetLimit = resetDataDetached.GetInt("double_bet_limit");
                    tripleBetLimit = resetDataDetached.GetInt("triple_bet_limit");
                    // Roulette takes power-spin mode from the reset data each round. The value is
                    // read only when the mode is on, so with the mode off powerSpinValue keeps its
                    // last value.
                    powerSpinMode = resetDataDetached.GetBool("power_spin_mode");
                    if (powerSpinMode)
                    {
                        powerSpinValue = resetDataDetached.GetInt("power_spin_value");
                    }

                    Debug.Log("reset powerSpinMode: " + powerSpinMode);
                    Debug.Log("reset powerSpinValue: " + powerSpinValue);
                    UIManager.Instance.UpdatePowerModeOnRest(powerSpinMode, powerSpinValue);
                    // The win marker is hidden inside the game guard and again at the later call,
                    // so it is off whether or not a game object exists.
                    if (game != null)
                    {
                        UIManager.Instance.winMarker.SetActive(false);
                    }

                    spinNumber = resetDataDetached.GetInt("spin_no").ToString();
                    GameUI.Instance.UpdateRoomID(spinNumber);
                    gameStarted = true;
                    gameTime = resetDataDetached.GetInt("sec");
                    UIManager.Instance.winMarker.SetActive(false);
                    lagProcessed = false;
                    UIManager.Instance.header.GetComponent<Header>().EnableCloseGameBtn(true);
                    UIManager.Instance.EnableInfoAnimation(true);
                    // Roulette clears group bets as well as seat bets after copying them, so the
                    // next round starts with both dictionaries empty.
                    seatBetDict.Clear();
                    groupBetDict.Clear();
                    UIManager.Instance.CloseWinDialog();
                    // Only RT2 resets the in-play display, sends the clear request and clears the
                    // chip actions at reset; RT1 and RT3 do none of these here.
                    if (UIManager.Instance.gameType == UIManager.GameType.RT2)
                    {
                        Debug.Log(inPlay + " inplay");
                        GameUI.Instance.UpdateInPlayChips(inPlay);
                        SendClearRequest(false);
                        gameMan.clrAction(false);
                    }

                    GameUI.Instance.UpdateTimer(gameTime);
                    break;
                // LC12 follows the GameJJ pattern, including the FirstGame flag and the server
                // clear request.
                case UIManager.GameType.LC12:
                    inPlay = 0;
                    nextSpin = resetDataDetached.GetText("next_spin");

                    if (UIManager.Instance.game.GetComponent<GameLC12>().FirstGame)
                    {
                        UIManager.Instance.game.GetComponent<GameLC12>().FirstGame = false;
                    }
                    playstatus = true;
                    GameUI.Instance.UpdateMsg(playstatus);
                    rules = resetDataDetached.GetText("rules");
                    singleBetLimit = resetDataDetached.GetInt("single_bet_limit");
                    doubleBetLimit = resetDataDetached.GetInt("double_bet_limit");
                    tripleBetLimit = resetDataDetached.GetInt("triple_bet_limit");
                    UIManager.Instance.UpdatePowerModeOnRest(powerSpinMode, powerSpinValue);
                    gameMan.clrAction(false);
                    if (game != null)
                    {
                        game.GetComponent<GameLC12>().UpdateNextSpinTxt(nextSpin);
                    }

                    spinNumber = resetDataDetached.GetInt("spin_no").ToString();
                    GameUI.Instance.UpdateRoomID(spinNumber);
                    gameStarted = true;
                    gameTime = resetDataDetached.GetInt("sec");
                    GameUI.Instance.UpdateTimer(gameTime);
                    lagProcessed = false;
                    UIManager.Instance.header.GetComponent<Header>().EnableCloseGameBtn(true);
                    seatBetDict.Clear();
                    UIManager.Instance.CloseWinDialog();
                    GameUI.Instance.UpdateInPlayChips(inPlay);
                    SendClearRequest(false);
                    break;
            }

            // The timer display is set once more for every game type, including those whose branch
            // did not set it.
            GameUI.Instance.UpdateTimer(gameTime);
            // The countdown enumerator created at the top has not run yet. Stopping it before
            // starting it keeps a single instance running with the gameTime just loaded.
            StopCoroutine(countdownTimerCo);
            StartCoroutine(countdownTimerCo);

            // A current-time request is sent after the countdown starts, so the server reply can
            // arrive while the new round is already counting.
            SendCurrentTimeRequest();
        }

        /// <summary>
        /// Requests the history of today's results for this user and game, then lets loadData parse
        /// it and print according to printType.
        /// </summary>
        public void loadHistory(PrinterJob.PrintType printType)
        {
            // The epoch date is built without a time zone, and the subtraction uses only the tick
            // values, so the span is measured to today's local midnight.
            DateTime unixStart = new DateTime(1970, 1, 1);

            // Only year, month and day are kept, so the time is local midnight and the same
            // timestamp is produced all day.
            DateTime date = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
            TimeSpan span = date - unixStart;
            // The "####" custom format has no decimal point, so the millisecond total is written
            // as a whole number.
            var timestamp = span.TotalMilliseconds.ToString("####");
            string url;

            // The request time is UTC with milliseconds, written in the invariant culture so the
            // format does not depend on the device's locale.
            string time = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);

            // Each game type sends its own game code. JEETO and the roulette types have no case
            // here, so they fall to the default "TC1" code.
            switch (UIManager.Instance.gameType)
            {
                default:
                    url = "http://203.0.113.10:8088/gameserver/printerGameResultREST/" + "index?username="+Instance.userName+"&game=TC1&fromDate=" + timestamp + "&toDate=" + timestamp + "&time=" + time;
                    break;
                case UIManager.GameType.GameS2W_P:
                    url = "http://203.0.113.10:8088/gameserver/printerGameResultREST/" + "index?username=" + Instance.userName + "&game=STW1&fromDate=" + timestamp + "&toDate=" + timestamp + "&time=" + time;
                    break;
                case UIManager.GameType.GameS2W2_P:
                    url = "http://203.0.113.10:8088/gameserver/printerGameResultREST/" + "index?username=" + Instance.userName + "&game=STW2&fromDate=" + timestamp + "&toDate=" + timestamp + "&time=" + time;
                    break;
                case UIManager.GameType.DOUBLE_CHANCE_P:
                    url = "http://203.0.113.10:8088/gameserver/printerGameResultREST/" + "index?username=" + Instance.userName + "&game=DC1&fromDate=" + timestamp + "&toDate=" + timestamp + "&time=" + time;
                    break;
                case UIManager.GameType.GameJJ:
                    url = "http://203.0.113.10:8088/gameserver/printerGameResultREST/" + "index?username=" + Instance.userName + "&game=JJ1&fromDate=" + timestamp + "&toDate=" + timestamp + "&time=" + time;
                    break;
                case UIManager.GameType.LC12:
                    url = "http://203.0.113.10:8088/gameserver/printerGameResultREST/" + "index?username=" + Instance.userName + "&game=LC12&fromDate=" + timestamp + "&toDate=" + timestamp + "&time=" + time;
                    break;
            }
                // The request is built from the address passed through SFSConnect.ServerAddress,
                // and the coroutine polls it until the download ends.
                WWW localFile = new WWW(SFSConnect.ServerAddress(url));
            StartCoroutine(loadData(localFile, printType));
        }

        /// <summary>
        /// Returns the response text once the request has finished; before that it returns the
        /// literal "not loaded" instead of the body.
        /// </summary>
        string jsonData(WWW url)
        {
            if (url.isDone)
            {
                return url.text;
            }
            return "not loaded";
        }

        /// <summary>
        /// Waits one frame at a time until the request is done, then rebuilds gameHistory from the
        /// JSON array and sends the matching tickets to the printer job.
        /// </summary>
        System.Collections.IEnumerator loadData(WWW url, PrinterJob.PrintType printType)
        {
            while (!url.isDone)
            {
                yield return null;
            }

            // The text and error are read before Dispose, because the request object is released
            // right after.
            string data = jsonData(url);
            bool failed = url.error != null;
            url.Dispose();
            // On a failed request the coroutine ends before gameHistory is cleared, so the
            // previous history and printing state stay as they were.
            if (failed)
            {
                yield break;
            }
            // The reply is treated as a JSON array of ticket objects; each index i below is one
            // ticket.
            JsonData jsondata = JsonMapper.ToObject(data);
            // The history is emptied only after a successful download, so entries from earlier
            // loads do not pile up.
            Instance.gameHistory.Clear();
            for (int i = 0; i < jsondata.Count; i++)
            {
                // Each explicit cast expects the JSON field to hold that exact type, such as an
                // integer for ticketId or a double for stokezPoints.
                var tId = (int)jsondata[i]["ticketId"];
                var pCs = (int)jsondata[i]["playedChips"];
                var wCs = (int)jsondata[i]["winChips"];
                var claimedd = (bool)jsondata[i]["claimed"];
                var gameIdd = (int)jsondata[i]["gameId"];
                var comm = (double)jsondata[i]["stokezPoints"];
                var LN = (string)jsondata[i]["luckyNo"];
                var PSV = (int)jsondata[i]["bonusSpinVal"];
                // The draw time is not taken from the JSON; every ticket in this load gets the
                // current nextSpinHis value.
                var drawTime = nextSpinHis;
                var ticketTime = (string)jsondata[i]["ticketTime"];
                var canceled = (bool)jsondata[i]["cancelled"];

                List<Bets> oneD = new List<Bets>();
                List<Bets> twoD = new List<Bets>();
                List<Bets> threeD = new List<Bets>();
                List<GroupBets> groupBet = new List<GroupBets>();

                var gId = gameIdd.ToString();
                // The same half-split tagging as spinID is used, so the history game id looks like
                // the header id. For example, gameId 98765 becomes "98SW765" for spin-to-win.
                // Roulette types are not listed and keep plain digits here.
                switch (UIManager.Instance.gameType)
                {
                    case UIManager.GameType.JEETO:
                        var length = gId.Length / 2;
                        var first = gId.Substring(0, length);
                        var second = gId.Substring(length, gId.Length - length);
                        gId = first + "TC" + second;
                        break;
                    case UIManager.GameType.GameS2W_P:
                    case UIManager.GameType.GameS2W2_P:
                        length = gId.Length / 2;
                        first = gId.Substring(0, length);
                        second = gId.Substring(length, gId.Length - length);
                        gId = first + "SW" + second;
                        break;
                    case UIManager.GameType.DOUBLE_CHANCE_P:
                        length = gId.Length / 2;
                        first = gId.Substring(0, length);
                        second = gId.Substring(length, gId.Length - length);
                        gId = first + "DC" + second;
                        break;
                    case UIManager.GameType.GameJJ:
                        length = gId.Length / 2;
                        first = gId.Substring(0, length);
                        second = gId.Substring(length, gId.Length - length);
                        gId = first + "JJ" + second;
                        break;
                    case UIManager.GameType.LC12:
                        length = gId.Length / 2;
                        first = gId.Substring(0, length);
                        second = gId.Substring(length, gId.Length - length);
                        gId = first + "LC" + second;
                        break;
                    default:
                        break;
                }

                // Single bets are sorted into lists by the length of their seat number.
                for (int l = 0; l < jsondata[i]["bets"].Count; l++)
                {
                    var sNo = (string)jsondata[i]["bets"][l]["seatNo"];
                    var cs = (int)jsondata[i]["bets"][l]["chips"];
                    var pr = (int)jsondata[i]["bets"][l]["prize"];

                    Bets bets = new Bets(sNo, cs, pr);



                    // Seat numbers of one, two or three characters go to the 1D, 2D and 3D lists;
                    // a bet with any other length is not added to any list.
                    if (sNo.Length == 1)
                    {
                        oneD.Add(bets);
                    }
                    else if (sNo.Length == 2)
                    {
                        twoD.Add(bets);
                    }

                    else if (sNo.Length == 3)
                    {
                        threeD.Add(bets);
                    }
                }
                // Each list is reordered in place by numeric seat number, so for example "7", "2",
                // "5" print as 2, 5, 7.
                sort(oneD);
                sort(twoD);
                sort(threeD);

                // Group bets are kept in the order they appear in the JSON and are not sorted.
                for (int l = 0; l < jsondata[i]["groupBets"].Count; l++)
                {
                    var gRp = (string)jsondata[i]["groupBets"][l]["group"];
                    var sNo = (string)jsondata[i]["groupBets"][l]["seatNo"];
                    var cs = (int)jsondata[i]["groupBets"][l]["chips"];
                    var pr = (int)jsondata[i]["groupBets"][l]["prize"];

                    GroupBets bets = new GroupBets(gRp, sNo, cs, pr);
                    groupBet.Add(bets);

                }

                // The tagged gId is stored as the history game id, together with the draw time,
                // ticket time and cancellation flag of each ticket.
                GameHistory gameHist = new GameHistory(gId, pCs, wCs, claimedd, tId, oneD, twoD, threeD,LN,PSV,drawTime,ticketTime,canceled,comm,groupBet);
                gameHistory.Add(gameHist);
            }

            // Printing happens only when the UIManager Print flag is set; otherwise the coroutine
            // only refreshes gameHistory.
            if (UIManager.Instance.Print)
            {

                switch (printType)
                {



                    // For a saved bet, every history entry whose ticket id matches ticketID as a
                    // string is printed with index 0.
                    case PrinterJob.PrintType.BETSAVED:
                        foreach (GameHistory history in gameHistory)
                        {
                            if (history.ticketId.ToString() == ticketID)
                            {
                                UIManager.Instance.printJob.CreateData(history, printType, 0);
                            }
                        }
                        break;
                    // An automatic claim prints every ticket of the current game.
                    case PrinterJob.PrintType.AUTO_CLAIM:
                        PrintTickets(printType);
                        break;
                    // An automatic loss prints the tickets listed in allClaimTickets. Print types
                    // with no case here print nothing.
                    case PrinterJob.PrintType.AUTO_LOSS:
                        PrintAllTickets(printType);
                        break;
                }
            }
        }
        /// <summary>
        /// Prints each history entry whose gameId equals gameID. The index passed to the printer
        /// counts only matches, so the printed entries are numbered 0, 1, 2 and so on.
        /// </summary>
        private void PrintTickets(PrinterJob.PrintType printType)
        {
            int i = 0;
            foreach (GameHistory history in gameHistory)
            {
                if (history.gameId == gameID)
                {
                    UIManager.Instance.printJob.CreateData(history, printType, i);
                    i++;
                }
            }
        }
        /// <summary>
        /// Walks allClaimTickets in order and prints every history entry with that ticket id.
        /// </summary>
        private void PrintAllTickets(PrinterJob.PrintType printType)
        {
            for (int k = 0; k < allClaimTickets.Count; k++)
            {
                foreach (GameHistory history in gameHistory)
                {
                    if (history.ticketId == allClaimTickets[k])
                    {
                        // The index is the position in allClaimTickets, not a count of printed
                        // entries. If a listed ticket has no history entry, its index is skipped;
                        // if a ticket matches two entries, both get the same index.
                        UIManager.Instance.printJob.CreateData(history, printType, k);

                    }

                }

            }
        }

        /// <summary>
        /// Parses a seat number as an integer. TryParse leaves the value at 0 on failure, so "07"
        /// gives 7 while a non-numeric seat such as "A" gives 0.
        /// </summary>
        private int parseStrin(string data)
        {
            int value;
            int.TryParse(data, out value);
            return value;
        }
        /// <summary>
        /// Bubble-sorts the list in place by the numeric value of seatNo and returns the same list
        /// object. Seats that cannot be parsed count as 0 and move to the front.
        /// </summary>
        public List<Bets> sort(List<Bets> numbers)
        {
            // After pass i, the last i items are in their final places, so each inner pass stops
            // earlier. The final pass, where i equals Count, runs no comparisons, and an empty
            // list runs none at all.
            for (int i = 1; i <= numbers.Count; i++)
            {
                for (int j = 0; j < numbers.Count - i; j++)
                {
                    // Items swap only when the left one is strictly greater, so seats with equal
                    // values keep their order. For example, "3","1","2" becomes "1","3","2" and
                    // then "1","2","3" in the first pass.
                    if (parseStrin(numbers[j].seatNo) > parseStrin(numbers[j + 1].seatNo))
                    {
                        var tmp = numbers[j];
                        numbers[j] = numbers[j + 1];
                        numbers[j + 1] = tmp;
                    }
                }
            }

            return numbers;
        }

        /// <summary>
        /// Clears placed bets for the active game type. timeOver is passed on to clrAction for
        /// non-roulette games, and dontClearSeat is checked only by RT2.
        /// </summary>
        public void Clear(bool timeOver = false, bool dontClearSeat = false)
        {
            var game = UIManager.Instance.game;
            switch (UIManager.Instance.gameType)
            {
                // JEETO also resets the triple-number panel tabs and switches it back to tab 0.
                case UIManager.GameType.JEETO:
                    gameMan.clrAction(timeOver);
                    if (game != null)
                    {
                        game.GetComponent<Game>().rightPanel.GetComponent<tripleNumberPanelSwitch>().ResetTabs();
                        game.GetComponent<Game>().rightPanel.GetComponent<tripleNumberPanelSwitch>().Switch(0);
                    }
                    seatBetDict.Clear();
                    break;
                // Spin-to-win and Double Chance clear only seatBetDict; groupBetDict is left as it
                // is.
                case UIManager.GameType.GameS2W_P:
                case UIManager.GameType.GameS2W2_P:
                    gameMan.clrAction(timeOver);
                    seatBetDict.Clear();
                    break;
                case UIManager.GameType.DOUBLE_CHANCE_P:
                    gameMan.clrAction(timeOver);
                    seatBetDict.Clear();
                    break;
                // GameJJ and LC12 empty both dictionaries before clrAction runs, whereas the other
                // types call clrAction first.
                case UIManager.GameType.GameJJ:
                    seatBetDict.Clear();
                    groupBetDict.Clear();

                    gameMan.clrAction(timeOver);
                    break;
                // Roulette always passes false to clrAction, whatever timeOver is, and clears each
                // bet button on the table.
                case UIManager.GameType.RT1:
                    gameMan.clrAction(false);
                    if (game != null)
                    {
                        for (int k = 0; k < game.GetComponent<GameR>().BetButtons.Length; k++)
                        {
                            game.GetComponent<GameR>().BetButtons[k].GetComponent<BetButton>().clear();
                        }

                        // FindObjectsOfType searches the loaded scene for active ButtonConnecter
                        // components, so linked buttons outside the BetButtons array are cleared
                        // as well.
                        ButtonConnecter[] BetButtonsConnectedButtons = FindObjectsOfType<ButtonConnecter>();
                        for (int k = 0; k < BetButtonsConnectedButtons.Length; k++)
                        {
                            BetButtonsConnectedButtons[k].clear();
                        }

                    }
                    seatBetDict.Clear();
                    groupBetDict.Clear();
                    break;
                case UIManager.GameType.RT2:
                    gameMan.clrAction(false);
                    if (game != null)
                    {
                        for (int k = 0; k < game.GetComponent<GameR2>().BetButtons.Length; k++)
                        {
                            game.GetComponent<GameR2>().BetButtons[k].GetComponent<BetButton>().clear();
                        }

                        ButtonConnecter[] BetButtonsConnectedButtons = FindObjectsOfType<ButtonConnecter>();
                        for (int k = 0; k < BetButtonsConnectedButtons.Length; k++)
                        {
                            BetButtonsConnectedButtons[k].clear();
                        }

                    }
                    // With dontClearSeat set, RT2 clears the buttons on screen but keeps the bet
                    // dictionaries.
                    if (!dontClearSeat)
                    {
                        seatBetDict.Clear();
                        groupBetDict.Clear();
                    }
                    break;
                // RT3 follows the RT1 steps with its own GameR3 component and clears both
                // dictionaries.
                case UIManager.GameType.RT3:
                    gameMan.clrAction(false);
                    if (game != null)
                    {
                        for (int k = 0; k < game.GetComponent<GameR3>().BetButtons.Length; k++)
                        {
                            game.GetComponent<GameR3>().BetButtons[k].GetComponent<BetButton>().clear();
                        }

                        ButtonConnecter[] BetButtonsConnectedButtons = FindObjectsOfType<ButtonConnecter>();
                        for (int k = 0; k < BetButtonsConnectedButtons.Length; k++)
                        {
                            BetButtonsConnectedButtons[k].clear();
                        }

                    }
                    seatBetDict.Clear();
                    groupBetDict.Clear();
                    break;
                // LC12 clears both dictionaries and passes timeOver on to clrAction, as GameJJ
                // does.
                case UIManager.GameType.LC12:
                    seatBetDict.Clear();
                    groupBetDict.Clear();

                    gameMan.clrAction(timeOver);
                    break;

            }



        }
    }
}
