/*
 * Routes every server extension response to game state and UI updates, picked by its command
 * string and read by key from the SmartFoxServer payload. The handlers share the controller's
 * fields: balance, gameTime, spinID, the power-spin pair, the seat and group bet dictionaries with
 * their previousBet snapshots, and the claim flags. Handlers hand off to the UIManager and GameUI
 * singletons and to the game component for the current gameType. A round normally runs init, then
 * reset and lucky in turn. lastResponse records the last of those three so that a repeated lucky
 * or reset can be treated as a slow connection. The whole dispatch sits in one try/catch, so a
 * failing message is only logged.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Sfs2X;
using Sfs2X.Entities.Data;

namespace Galnevio
{
    public partial class GameController : MonoBehaviour
    {
        /// <summary>
        /// Receives one command name and its payload. Unknown commands match no case and change
        /// nothing. Only init, lucky and reset write lastResponse, and that field is how a second
        /// lucky or a second reset in a row is detected. Most other cases store server-sent balance
        /// and in-play totals rather than computing them locally.
        /// </summary>
        void OnExtensionResponse(string cmd, ISFSObject dt) 
        {
            // An exception in any case stops that message at the throwing step and is only logged
            // by the catch below. Fields assigned before the throw keep their new values, while
            // the later steps of the same case never run, so a handler can leave state half
            // updated.
            try
            {
                // Every command is logged with the local clock time before dispatch, which lets
                // response order be matched against the game's own logs.
                Debug.Log("OnExtensionResponse :cmd - " + cmd + " " + DateTime.Now);

                if(cmd != null)
                {
                    switch (cmd)
                    {
                        // Stores the server's seconds both in gameTime and on the timer label.
                        // gameTime is what the reset case tests against zero to decide whether to
                        // apply a reset at once or to keep it in resetData.
                        case "current_time":
                            int secondsCurrentTime = dt.GetInt("sec");
                            gameTime = secondsCurrentTime;
                            Debug.Log("current time : " + secondsCurrentTime);
                            GameUI.Instance.UpdateTimer(secondsCurrentTime);
                            break;

                        // Zeroes the local in-play and unclaimed counters and BetSent before
                        // anything else. Setting lastResponse to init means a reset or lucky that
                        // follows is not mistaken for a repeat.
                        case "init":
                            inPlay = 0;
                            BetSent = false;
                            unClaimedAmount = 0;
                            unclaimedBetInplay = 0;
                            lastResponse = cmd;
                            HandleInstantiatePlayer(dt);
                            // The balance is read into a local first and only copied into the
                            // balance field after the power mode and hand ID are set further down.
                            int balanceMain = dt.GetInt("balance");
                            rules = dt.GetText("rules");
                            // The three bet limits read here are read again on every reset that is
                            // applied, so these values last only until the first reset arrives.
                            singleBetLimit = dt.GetInt("single_bet_limit");
                            doubleBetLimit = dt.GetInt("double_bet_limit");
                            tripleBetLimit = dt.GetInt("triple_bet_limit");
                            powerSpinMode = dt.GetBool("power_spin_mode");
                            // nextSpin is kept as the server sends it and shown on the UI only
                            // after the balance update further down.
                            nextSpin = dt.GetText("next_spin");

                            // AutoClaim is mirrored onto the game's own toggle. GameS2W2_P copies
                            // it either way. LC12 only switches its toggle off and leaves the
                            // toggle as it is when the server reports true. Other game types only
                            // update the UIManager flag.
                            UIManager.Instance.AutoClaim = dt.GetBool("auto_claim");
                            switch (UIManager.Instance.gameType)
                            {
                                case UIManager.GameType.GameS2W2_P:
                                    UIManager.Instance.game.GetComponent<GameSpin2>().autoClaimCheckBox.isOn = UIManager.Instance.AutoClaim;
                                    break;
                                case UIManager.GameType.LC12:
                                    if (!UIManager.Instance.AutoClaim)
                                    {
                                        UIManager.Instance.game.GetComponent<GameLC12>().autoClaim.isOn = false;
                                    }
                                    break;
                            }

                            // When game_id is present it becomes the displayed hand ID: the
                            // decimal digits are split at the midpoint and a two-letter tag chosen
                            // by game type goes between them. For example, 123456 gives half 3,
                            // inum "123", jnum "456", and "123TC456" for JEETO. Without game_id,
                            // spinID keeps its previous value.
                            if (dt.ContainsKey("game_id"))//spinID
                            {
                                spinID = dt.GetLong("game_id").ToString();

                                // Integer division puts the extra digit of an odd-length ID into
                                // jnum, so 12345 becomes "12" plus the tag plus "345". A one-digit
                                // ID gives an empty inum, so the tag leads, for example "TC7".
                                int half = spinID.Length / 2;
                                string inum = spinID.Substring(0, half);
                                string jnum = spinID.Substring(half, spinID.Length - (half));

                                // Game types not named in this switch keep the bare digit string
                                // as their hand ID.
                                switch(UIManager.Instance.gameType){
                                    case UIManager.GameType.JEETO:
                                        spinID = inum + "TC" + jnum;
                                        break;
                                        case UIManager.GameType.GameS2W_P:
                                        case UIManager.GameType.GameS2W2_P:
                                        spinID = inum + "SW" + jnum;
                                        break;
                                    case UIManager.GameType.DOUBLE_CHANCE_P:
                                        spinID = inum + "DC" + jnum;
                                        break;
                                    case UIManager.GameType.GameJJ:
                                        spinID = inum + "JJ" + jnum;
                                        break;
                                    case UIManager.GameType.RT3:
                                    case UIManager.GameType.RT2:
                                    case UIManager.GameType.RT1:
                                        spinID = inum + "RT" + jnum;
                                        break;
                                        case UIManager.GameType.LC12:
                                        spinID = inum + "LC" + jnum;
                                        break;
                                }
                            }

                            // Outside power spin mode the multiplier is set to 1 instead of being
                            // read. power_spin_value is therefore only needed in the payload when
                            // power_spin_mode is true.
                            if (powerSpinMode)
                            {
                                powerSpinValue = dt.GetInt("power_spin_value");
                            }
                            else
                            {
                                powerSpinValue = 1;
                            }

                            // The UI is told the mode and multiplier before the spin starts. Later
                            // resets pass the same two fields to UpdatePowerModeOnRest, after
                            // lucky may have changed them.
                            UIManager.Instance.UpdatePowerModeBeforeSpin(powerSpinMode, powerSpinValue);

                            balance = balanceMain;

                            GameUI.Instance.UpdateBalance(balanceMain);
                            // lagProcessed is set back to false here and in most other handlers
                            // that apply server data.
                            lagProcessed = false;

                            // The next-spin text and the formatted hand ID go to the UI only after
                            // both have been read, so the hand ID shown is the tagged form built
                            // above.
                            UIManager.Instance.UpdateNextSpinTxt(nextSpin);
                            UIManager.Instance.UpdateHID(spinID);

                            // Prize chips fill betPriceMap by section. A section already in the
                            // map keeps its first price, so a later init with a different prize
                            // for that section leaves the map unchanged. A null or empty array
                            // leaves the map untouched, and each element is cast to SFSObject by
                            // the foreach.
                            ISFSArray prizes = dt.GetSFSArray("prize_chips");
                            if (prizes != null && prizes.Count > 0)
                            {
                                foreach (SFSObject each in prizes)
                                {
                                    int price = each.GetInt("prize");
                                    int section = each.GetInt("section");
                                    if (!betPriceMap.ContainsKey(section))
                                    {
                                        betPriceMap.Add(section, price);
                                    }
                                }
                            }
                            // gameStarted comes straight from the server flag and is set to true
                            // again by every reset that is applied.
                            gameStarted = dt.GetBool("started");

                            // A balance of zero or below disables the password button. This branch
                            // does not enable it for a positive balance.
                            if (balanceMain <= 0)
                            {
                                UIManager.Instance.EnablePasswordButton(false);
                            }

                            // A fresh countdown enumerator is kept in countdownTimerCo so that the
                            // reset case can stop it by reference before replacing it.
                            countdownTimerCo = StartCountdown();
                            StartCoroutine(countdownTimerCo);
                            break;

                        // timer, bonus and max are accepted but have empty bodies, so they end the
                        // switch without touching any state.
                        case "timer":

                            break;

                        // The server probes latency with check_network_delay, and the client
                        // answers at once with a request of the same name whose payload only
                        // repeats the command.
                        case "check_network_delay":
                            SFSObject sfsObject = new SFSObject();
                            sfsObject.PutUtfString("cmd", "check_network_delay");
                            SFSConnect.Instance.SendExtensionRequest("check_network_delay", sfsObject);
                            break;

                        // In normal play lastResponse alternates between reset and lucky. Two
                        // lucky messages with no reset or init between them call SlowConnStopGame,
                        // and the rest of this case still runs after that call.
                        case "lucky":
                            if (lastResponse != cmd)
                            {
                                lastResponse = cmd;
                            }
                            else
                            {
                                SlowConnStopGame();
                            }

                            // The power spin value arrives with each result and also decides the
                            // mode: any value above 1 turns power spin mode on, and 1 or less
                            // turns it off. For example, psv 3 gives mode true and psv 1 gives
                            // false. The next reset applies this pair through
                            // UpdatePowerModeOnRest.
                            powerSpinValue = dt.GetInt("psv");
                            Debug.Log(powerSpinValue + " psv");
                            // Setting resetData to null discards any reset payload kept by the
                            // reset case while gameTime was not zero.
                            resetData = null;
                            lagProcessed = false;

                            if (powerSpinValue > 1)
                            {
                                powerSpinMode = true;
                            }
                            else
                            {
                                powerSpinMode = false;
                            }

                            Debug.Log(powerSpinMode);
                            Debug.Log(powerSpinValue);


                            // Both histories are updated from this result before the game-over
                            // coroutine starts. firstRun is cleared so the re-entry checks in the
                            // reset case run only on the first reset after joining.
                            UpdateSpinHistory(dt);
                            UpdateGameHistory(dt);
                            UIManager.Instance.firstRun = false;
                            // At most one WaitForGameOver coroutine runs from this field: the
                            // previous one is stopped before the new one, built from this payload,
                            // is stored and started.
                            if (waitForGame != null)
                            {
                                StopCoroutine(waitForGame);
                            }
                            waitForGame = WaitForGameOver(dt);
                            StartCoroutine(waitForGame);

                            break;

                        // uiUpdate draws from the payload first. Balance and in-play are then
                        // taken directly from the server values, not from a local sum of bets.
                        case "betting":
                            uiUpdate(dt);

                            balance = dt.GetInt("balance");
                            GameUI.Instance.UpdateBalance(balance);

                            //inPlay
                            GameUI.Instance.UpdateInPlayChips(dt.GetInt("inplay"));
                            break;

                        case "double":

                            // Each element of seats holds a single pair whose key is the seat
                            // number and whose value is that seat's new bet, so the first key is
                            // taken as the seat. For example, {"7": 40} redraws seat 7 with 40
                            // chips and stores 40 for "7".
                            ISFSArray seats = dt.GetSFSArray("seats");
                            if (seats != null && seats.Count > 0)
                            {
                                foreach (SFSObject betData in seats)
                                {
                                    string[] keys = betData.GetKeys();
                                    string seatNo = keys[0];
                                    int seatBet = betData.GetInt(seatNo);

                                    UpdateChipsOnSeat(seatNo, seatBet, false);

                                    // Remove followed by Add replaces the entry. Remove on a
                                    // missing key just returns false, while Add alone would throw
                                    // on a seat that already has a bet.
                                    seatBetDict.Remove(seatNo);
                                    seatBetDict.Add(seatNo, seatBet);
                                }
                            }

                            // After doubling, the balance and in-play are the server's totals, so
                            // doubled amounts are not added up on the client.
                            balance = dt.GetInt("balance");
                            GameUI.Instance.UpdateBalance(balance);

                            //inPlay
                            GameUI.Instance.UpdateInPlayChips(dt.GetInt("inplay"));
                            break;

                        // The server's in-play and balance are applied before Clear(false, false)
                        // removes the chips locally, so the displayed totals do not depend on what
                        // Clear does.
                        case "clear":
                            // Set balance
                            GameUI.Instance.UpdateInPlayChips(dt.GetInt("inplay"));
                            balance = dt.GetInt("balance");
                            GameUI.Instance.UpdateBalance(balance);
                            lagProcessed = false;
                            Clear(false, false);
                            // Clear chips
                            break;

                        // Tears the session down before showing the lobby, in this order: listener
                        // removal, history and chip clearing, then StopGame. StopAllCoroutines
                        // follows and also ends the countdown and WaitForGameOver coroutines
                        // started by init, reset and lucky. Reset and SFSConnect's CancelInvoke
                        // come last, so scheduled invokes on the connection object stop as well.
                        case "stop":
                            RemoveListener();
                            ClearHistory();
                            Clear(false, false);
                            StopGame();
                            StopAllCoroutines();
                            Reset();
                            SFSConnect.Instance.CancelInvoke();
                            lagProcessed = false;

                            // The UI then goes back to login and lobby with the banner, front
                            // panel and retry panel shown, plus an alert whose button is enabled.
                            UIManager.Instance.lobby.GetComponent<LobbyCS>().showBanner = true;
                            UIManager.Instance.EnableHeader(false);
                            UIManager.Instance.RestLoginAndLobby(true, false);
                            UIManager.Instance.frontPanel.SetActive(true);
                            UIManager.Instance.retryConPanel.SetActive(true);
                            UIManager.Instance.alertDialog.GetComponent<AlertDialog>().SetText("Unable to connect server...");
                            UIManager.Instance.alertDialog.GetComponent<AlertDialog>().ButtonEnable(true);
                            UIManager.Instance.alertDialog.SetActive(true);
                            break;

                        case "bonus":

                            break;

                        // BetSent is cleared first. A reset right after another reset, with no
                        // lucky or init between them, calls SlowConnStopGame, but the reset is
                        // still processed below.
                        case "reset":
                            BetSent = false;
                            if (lastResponse != cmd)
                            {
                                lastResponse = cmd;
                            }
                            else
                            {
                                Debug.Log(lastResponse + " " + cmd);
                                SlowConnStopGame();
                            }
                            // A reset is applied only when gameTime is zero. Otherwise the whole
                            // payload is kept in resetData and only lagProcessed changes. Either
                            // way, this reset has already been recorded in lastResponse.
                            if (gameTime == 0)
                            {
                                // The running countdown is stopped before the field is replaced.
                                // If it were not stopped, the old coroutine would keep running
                                // with no reference left to stop it.
                                if (countdownTimerCo != null)
                                {
                                    StopCoroutine(countdownTimerCo);
                                }

                                countdownTimerCo = StartCountdown();

                                // g is taken once and used in the per-type blocks only behind a
                                // null check. Several blocks still reach the component through
                                // UIManager.Instance.game directly.
                                GameObject g = UIManager.Instance.game;

                                // spin_no becomes the room ID passed to UpdateRoomID. Most
                                // per-type blocks read it again into id before showing it.
                                string id = dt.GetInt("spin_no").ToString();
                                // reset reads game_id directly and formats it the same way init
                                // does. For example, 987654 becomes "987" plus "DC" plus "654" for
                                // DOUBLE_CHANCE_P.
                                spinID = dt.GetLong("game_id").ToString();

                                int half = spinID.Length / 2;
                                string inum = spinID.Substring(0, half);
                                string jnum = spinID.Substring(half, spinID.Length - (half));

                                switch (UIManager.Instance.gameType)
                                {
                                    case UIManager.GameType.JEETO:
                                        spinID = inum + "TC" + jnum;
                                        break;
                                    case UIManager.GameType.DOUBLE_CHANCE_P:
                                        spinID = inum + "DC" + jnum;
                                        break;
                                    case UIManager.GameType.GameS2W_P:
                                    case UIManager.GameType.GameS2W2_P:
                                        spinID = inum + "SW" + jnum;
                                        break;
                                    case UIManager.GameType.GameJJ:
                                        spinID = inum + "JJ" + jnum;
                                        break;
                                    case UIManager.GameType.RT3:
                                    case UIManager.GameType.RT2:
                                    case UIManager.GameType.RT1:
                                        spinID = inum + "RT" + jnum;
                                        break;
                                    case UIManager.GameType.LC12:
                                        spinID = inum + "LC" + jnum;
                                        break;
                                }

                                // The tagged hand ID reaches the UI before the re-entry checks and
                                // per-type setup, which reuse the raw game_id where they need it.
                                UIManager.Instance.UpdateHID(spinID);

                                // Runs only on the first reset after joining, while firstRun is
                                // still true, and only for RT1, RT2, RT3 and GameS2W_P. It
                                // compares the new game_id with lastGameID to tell a rejoin of the
                                // same spin from a later spin.
                                switch (UIManager.Instance.gameType)
                                {
                                    case UIManager.GameType.RT3:
                                    case UIManager.GameType.RT2:
                                    case UIManager.GameType.RT1:
                                    case UIManager.GameType.GameS2W_P:
                                        if (UIManager.Instance.firstRun)
                                        {
                                            // Both sides are compared as decimal strings, so a
                                            // lastGameID of 123456 matches a game_id of 123456
                                            // whatever numeric type lastGameID holds.
                                            string idNow = dt.GetLong("game_id").ToString();
                                            if (idNow == lastGameID.ToString())
                                            {
                                                // if we re-enter and player had already placed some bets on that spin
                                                Debug.Log("current Spin");

                                                // GameS2W_P uses PopulatePreviousHistory, and the
                                                // roulette types reaching here use the roulette
                                                // version. The true argument marks the spin being
                                                // rejoined.
                                                switch (UIManager.Instance.gameType)
                                                {
                                                    default:
                                                        PopulatePreviousHistoryRoulette(lastbetArray,true);
                                                        break;
                                                    case UIManager.GameType.GameS2W_P:
                                                        PopulatePreviousHistory(lastbetArray,true);
                                                        break;
                                                }

                                                // When bets were already placed on this spin,
                                                // nothing is unclaimed and no claim has been made,
                                                // betting is locked and the saved bets are redrawn.
                                                // Only RT1, RT3 and GameS2W_P draw chips here, so
                                                // RT2 gets its history populated but no chips.
                                                if (unClaimedAmount <= 0 && !betClaimed)
                                                {

                                                    allowBetting = false;

                                                    switch (UIManager.Instance.gameType)
                                                    {
                                                        case UIManager.GameType.RT1:
                                                        case UIManager.GameType.RT3:
                                                            CreateBetsForGameRoulette(lastbetArray);
                                                            break;
                                                        case UIManager.GameType.GameS2W_P:
                                                            CreateBetForGame(lastbetArray);
                                                            break;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                Debug.Log("not current Spin");
                                                // For a later spin, an unclaimed win with no claim
                                                // yet is shown, and the old bets are redrawn. For
                                                // example, unClaimedAmount 250 shows "250" with the
                                                // take message and the TAKE button. With nothing
                                                // unclaimed this branch does nothing.
                                                if (unClaimedAmount > 0 && !betClaimed)
                                                {
                                                    // if inplay its not 0 then create chips and show winning amount

                                                    switch (UIManager.Instance.gameType)
                                                    {
                                                        default:
                                                            PopulatePreviousHistoryRoulette(lastbetArray, false);
                                                            break;
                                                        case UIManager.GameType.GameS2W_P:
                                                            PopulatePreviousHistory(lastbetArray, false);
                                                            break;
                                                    }


                                                    // Betting is locked while the win is waiting to be
                                                    // taken. claim_today_tickets sets allowBetting back
                                                    // to true once the claim succeeds.
                                                    allowBetting = false;

                                                    UIManager.Instance.winTxt(Convert.ToString(unClaimedAmount));
                                                    UIManager.Instance.UpdateStatusMsg(Constants.TAKE_WIN_AMOUNT);
                                                    UIManager.Instance.EnablePlayButton(UIManager.ButtonType.TAKE, true);

                                                    switch (UIManager.Instance.gameType)
                                                    {
                                                        case UIManager.GameType.RT1:
                                                        case UIManager.GameType.RT3:
                                                            CreateBetsForGameRoulette(lastbetArray);
                                                            break;
                                                        case UIManager.GameType.GameS2W_P:
                                                            CreateBetForGame(lastbetArray);
                                                            break;
                                                    }

                                                    // The in-play display shows unclaimedBetInplay, the
                                                    // stake still tied to the unclaimed win, rather than
                                                    // the inPlay field.
                                                    GameUI.Instance.UpdateInPlayChips(unclaimedBetInplay);
                                                }
                                            }
                                        }
                                        break;
                                }

                                

                                // For every type except RT3, RT1 and GameS2W_P, REPEAT is enabled
                                // when earlier bets are kept. At this point previousBet and
                                // previousGroupBet still hold what an earlier reset saved, because
                                // the per-type blocks that refresh them run afterwards.
                                switch (UIManager.Instance.gameType)
                                {
                                    case UIManager.GameType.RT3:
                                    case UIManager.GameType.RT1:
                                    case UIManager.GameType.GameS2W_P:
                                        break;
                                    default:
                                        //buttonpanel configuration
                                        if (previousBet.Count > 0 || previousGroupBet.Count > 0)
                                        {
                                            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, true);
                                        }
                                        break;
                                }

                                // Sets up the new round per game type. Every block zeroes inPlay,
                                // reads rules, the three bet limits and sec, reapplies the power
                                // mode, shows the spin_no room ID, sets gameStarted and clears
                                // seatBetDict. All blocks except the roulette one also read
                                // next_spin. They differ in which game component they touch and in
                                // whether they save bets for repeat or send a clear request.
                                switch (UIManager.Instance.gameType)
                                {
                                    // JEETO also returns both sparkle animations to idle. Through
                                    // g's Game component it hides the three win slot panels,
                                    // resets the triple-number panel and sets leftTxt back to
                                    // white for the new round.
                                    case UIManager.GameType.JEETO:
                                        inPlay = 0;
                                        nextSpin = dt.GetText("next_spin");

                                        Debug.Log(nextSpin + " ext spin");

                                        playstatus = true;
                                        GameUI.Instance.UpdateMsg(playstatus);

                                        rules = dt.GetText("rules");
                                        singleBetLimit = dt.GetInt("single_bet_limit");
                                        doubleBetLimit = dt.GetInt("double_bet_limit");
                                        tripleBetLimit = dt.GetInt("triple_bet_limit");

                                        UIManager.Instance.UpdatePowerModeOnRest(powerSpinMode, powerSpinValue);

                                        UIManager.Instance.game.GetComponent<Game>().frameSparkle.Play("IdleFrameSparkle");
                                        UIManager.Instance.game.GetComponent<Game>().highSparkle.Play("HighSparkleIdle");

                                        gameMan.clrAction(false);

                                        if (g != null)
                                        {
                                            g.GetComponent<Game>().UpdateNextSpinTxt(nextSpin);

                                            g.GetComponent<Game>().winSingleBetSlotInfoUI.SetActive(false);
                                            g.GetComponent<Game>().winDoubleBetSlotInfoUI.SetActive(false);
                                            g.GetComponent<Game>().winTripleBetSlotInfoRUI.SetActive(false);

                                            g.GetComponent<Game>().rightPanel.GetComponent<tripleNumberPanelSwitch>().Reset();
                                            UIManager.Instance.UpdateTxtColor(g.GetComponent<Game>().leftTxt, new Color32(255, 255, 255, 255));
                                        }

                                        GameUI.Instance.UpdateRoomID(id);
                                        gameStarted = true;

                                        gameTime = dt.GetInt("sec");

                                        GameUI.Instance.UpdateTimer(gameTime);
                                        lagProcessed = false;
                                        UIManager.Instance.header.GetComponent<Header>().EnableCloseGameBtn(true);
                                        UIManager.Instance.EnableInfoAnimation(true);
                                        UIManager.Instance.highlight.GetComponent<Highlight>().StopHighlightAnim();
                                        // This block clears seatBetDict without copying it into
                                        // previousBet, so the REPEAT check above relies on
                                        // whatever an earlier round stored there.
                                        seatBetDict.Clear();
                                        UIManager.Instance.CloseWinDialog();
                                        GameUI.Instance.UpdateInPlayChips(inPlay);
                                        break;
                                    // DOUBLE_CHANCE_P follows the JEETO steps on the GameDC
                                    // component, with two win panels and no sparkle or triple
                                    // panel. Its timer label is refreshed by the UpdateTimer call
                                    // after this switch.
                                    case UIManager.GameType.DOUBLE_CHANCE_P:
                                        inPlay = 0;
                                        nextSpin = dt.GetText("next_spin");
                                        playstatus = true;
                                        GameUI.Instance.UpdateMsg(playstatus);

                                        rules = dt.GetText("rules");
                                        singleBetLimit = dt.GetInt("single_bet_limit");
                                        doubleBetLimit = dt.GetInt("double_bet_limit");
                                        tripleBetLimit = dt.GetInt("triple_bet_limit");

                                        UIManager.Instance.UpdatePowerModeOnRest(powerSpinMode, powerSpinValue);

                                        gameMan.clrAction(false);

                                        if (g != null)
                                        {
                                            g.GetComponent<GameDC>().UpdateNextSpinTxt(nextSpin);

                                            g.GetComponent<GameDC>().winSingleBetSlotInfoUI.SetActive(false);
                                            g.GetComponent<GameDC>().winDoubleBetSlotInfoUI.SetActive(false);
                                            UIManager.Instance.UpdateTxtColor(g.GetComponent<GameDC>().leftTxt, new Color32(255, 255, 255, 255));
                                        }

                                        GameUI.Instance.UpdateRoomID(id);
                                        gameStarted = true;

                                        gameTime = dt.GetInt("sec");
                                        lagProcessed = false;
                                        UIManager.Instance.header.GetComponent<Header>().EnableCloseGameBtn(true);
                                        UIManager.Instance.EnableInfoAnimation(true);
                                        UIManager.Instance.highlight.GetComponent<Highlight>().StopHighlightAnim();
                                        seatBetDict.Clear();
                                        UIManager.Instance.CloseWinDialog();
                                        GameUI.Instance.UpdateInPlayChips(inPlay);
                                        break;
                                    // GameJJ clears GameJoker.FirstGame on its first reset. Like
                                    // LC12, S2W2 and RT2, it ends with SendClearRequest(false)
                                    // once in-play has been zeroed on screen.
                                    case UIManager.GameType.GameJJ:
                                        inPlay = 0;
                                        nextSpin = dt.GetText("next_spin");

                                        if (UIManager.Instance.game.GetComponent<GameJoker>().FirstGame)
                                        {
                                            UIManager.Instance.game.GetComponent<GameJoker>().FirstGame = false;
                                        }

                                        playstatus = true;
                                        GameUI.Instance.UpdateMsg(playstatus);

                                        rules = dt.GetText("rules");
                                        singleBetLimit = dt.GetInt("single_bet_limit");
                                        doubleBetLimit = dt.GetInt("double_bet_limit");
                                        tripleBetLimit = dt.GetInt("triple_bet_limit");

                                        UIManager.Instance.UpdatePowerModeOnRest(powerSpinMode, powerSpinValue);


                                        gameMan.clrAction(false);

                                        if (g != null)
                                        {
                                            g.GetComponent<GameJoker>().UpdateNextSpinTxt(nextSpin);
                                        }
                                        id = dt.GetInt("spin_no").ToString();
                                        GameUI.Instance.UpdateRoomID(id);
                                        gameStarted = true;

                                        gameTime = dt.GetInt("sec");

                                        GameUI.Instance.UpdateTimer(gameTime);
                                        lagProcessed = false;
                                        UIManager.Instance.header.GetComponent<Header>().EnableCloseGameBtn(true);
                                        seatBetDict.Clear();
                                        UIManager.Instance.CloseWinDialog();
                                        GameUI.Instance.UpdateInPlayChips(inPlay);
                                        SendClearRequest(false);
                                        break;
                                    // Before seatBetDict is cleared at the end of this block, its
                                    // entries and those of groupBetDict are copied into
                                    // previousBet and previousGroupBet for the next round's
                                    // repeat. Both copies are cleared only when at least one
                                    // source has entries, so a round without bets keeps the older
                                    // copy. groupBetDict itself is not cleared in this block.
                                    case UIManager.GameType.GameS2W_P:
                                        inPlay = 0;
                                        nextSpin = dt.GetText("next_spin");
                                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.EVENS, true);
                                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.ODDS, true);
                                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.LOWER, true);
                                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.HIGHER, true);
                                        // Clearing both copies before the Add loops keeps Add from
                                        // throwing on a seat or group that was already stored from
                                        // an earlier round.
                                        if (seatBetDict.Count > 0 || groupBetDict.Count > 0)
                                        {
                                            previousBet.Clear();
                                            previousGroupBet.Clear();
                                        }
                                        if (seatBetDict.Count > 0)
                                        {
                                            foreach (var item in seatBetDict)
                                            {
                                                previousBet.Add(item.Key, item.Value);
                                            }
                                        }
                                        if (groupBetDict.Count > 0)
                                        {
                                            foreach (var item in groupBetDict)
                                            {
                                                previousGroupBet.Add(item.Key, item.Value);
                                            }
                                        }

                                        playstatus = true;
                                        GameUI.Instance.UpdateMsg(playstatus);

                                        rules = dt.GetText("rules");
                                        singleBetLimit = dt.GetInt("single_bet_limit");
                                        doubleBetLimit = dt.GetInt("double_bet_limit");
                                        tripleBetLimit = dt.GetInt("triple_bet_limit");

                                        UIManager.Instance.UpdatePowerModeOnRest(powerSpinMode, powerSpinValue);

                                        if (g != null)
                                        {
                                            g.GetComponent<GameSpinPrint>().UpdateNextSpinTxt(nextSpin);
                                        }

                                        id = dt.GetInt("spin_no").ToString();
                                        GameUI.Instance.UpdateRoomID(id);
                                        gameStarted = true;

                                        gameTime = dt.GetInt("sec");
                                        lagProcessed = false;
                                        UIManager.Instance.header.GetComponent<Header>().EnableCloseGameBtn(true);

                                        UIManager.Instance.highlight.GetComponent<Highlight>().StopHighlightAnim();
                                        seatBetDict.Clear();
                                        UIManager.Instance.CloseWinDialog();
                                        break;
                                    // Unlike GameS2W_P, an empty seatBetDict clears previousBet
                                    // and disables REPEAT, so only the round just finished can be
                                    // repeated. Group bets are not copied for this type.
                                    case UIManager.GameType.GameS2W2_P:
                                        inPlay = 0;
                                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.EVENS, true);
                                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.ODDS, true);
                                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.LOWER, true);
                                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.HIGHER, true);

                                        if (seatBetDict.Count > 0)
                                        {
                                            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, true);
                                            previousBet.Clear();
                                            foreach (var item in seatBetDict)
                                            {
                                                previousBet.Add(item.Key, item.Value);
                                            }
                                        }
                                        else
                                        {
                                            previousBet.Clear();
                                            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, false);
                                        }

                                        playstatus = true;
                                        GameUI.Instance.UpdateMsg(playstatus);

                                        rules = dt.GetText("rules");
                                        singleBetLimit = dt.GetInt("single_bet_limit");
                                        doubleBetLimit = dt.GetInt("double_bet_limit");
                                        tripleBetLimit = dt.GetInt("triple_bet_limit");

                                        UIManager.Instance.UpdatePowerModeOnRest(powerSpinMode, powerSpinValue);

                                        gameMan.clrAction(false);

                                        // next_spin is read late in this block and shown through
                                        // UIManager instead of through a game component.
                                        nextSpin = dt.GetText("next_spin");
                                        UIManager.Instance.UpdateNextSpinTxt(nextSpin);

                                        id = dt.GetInt("spin_no").ToString();
                                        GameUI.Instance.UpdateRoomID(id);
                                        gameStarted = true;

                                        gameTime = dt.GetInt("sec");


                                        lagProcessed = false;
                                        UIManager.Instance.header.GetComponent<Header>().EnableCloseGameBtn(true);
                                        UIManager.Instance.highlight.GetComponent<Highlight>().StopHighlightAnim();
                                        seatBetDict.Clear();
                                        UIManager.Instance.CloseWinDialog();
                                        GameUI.Instance.UpdateInPlayChips(inPlay);
                                        SendClearRequest(false);
                                        GameUI.Instance.UpdateTimer(gameTime);
                                        StopCoroutine(countdownTimerCo);
                                        StartCoroutine(countdownTimerCo);
                                        break;
                                    // The three roulette types share one block. Only RT2
                                    // re-enables its timed and exit buttons, enables REPEAT, shows
                                    // in-play, sends a clear request and calls clrAction. RT1 and
                                    // RT3 save their bets and reset the round.
                                    case UIManager.GameType.RT3:
                                    case UIManager.GameType.RT2:
                                    case UIManager.GameType.RT1:
                                        inPlay = 0;

                                        if (UIManager.Instance.gameType == UIManager.GameType.RT2)
                                        {
                                            UIManager.Instance.EnableTimedButtons(true);
                                            UIManager.Instance.game.GetComponent<GameR2>().EnableExitButton(true);
                                        }
                                        // Bets are copied into the previous-bet dictionaries only
                                        // when there are any, the same rule as GameS2W_P. Both
                                        // live dictionaries are cleared at the end of this block,
                                        // after the copy.
                                        if (seatBetDict.Count > 0 || groupBetDict.Count > 0)
                                        {
                                            previousBet.Clear();
                                            previousGroupBet.Clear();

                                            if (seatBetDict.Count > 0)
                                            {
                                                foreach (var item in seatBetDict)
                                                {
                                                    previousBet.Add(item.Key, item.Value);
                                                }
                                            }
                                            if (groupBetDict.Count > 0)
                                            {
                                                foreach (var item in groupBetDict)
                                                {
                                                    previousGroupBet.Add(item.Key, item.Value);
                                                }
                                            }

                                        }

                                        if (UIManager.Instance.gameType == UIManager.GameType.RT2)
                                        {
                                            if (previousBet.Count > 0 || previousGroupBet.Count > 0)
                                            {
                                                UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, true);
                                            }
                                        }

                                        // startG and playstatus are set together so the status
                                        // message updated next reflects that play is open.
                                        playstatus = true;
                                        UIManager.Instance.startG = true;
                                        GameUI.Instance.UpdateMsg(playstatus);

                                        rules = dt.GetText("rules");
                                        singleBetLimit = dt.GetInt("single_bet_limit");
                                        doubleBetLimit = dt.GetInt("double_bet_limit");
                                        tripleBetLimit = dt.GetInt("triple_bet_limit");

                                        Debug.Log("reset powerSpinMode: " + powerSpinMode);
                                        Debug.Log("reset powerSpinValue: " + powerSpinValue);

                                        UIManager.Instance.UpdatePowerModeOnRest(powerSpinMode, powerSpinValue);

                                        if (g != null)
                                        {
                                            UIManager.Instance.winMarker.SetActive(false);
                                        }
                                        id = dt.GetInt("spin_no").ToString();
                                        GameUI.Instance.UpdateRoomID(id);
                                        gameStarted = true;

                                        gameTime = dt.GetInt("sec");
                                        UIManager.Instance.winMarker.SetActive(false);
                                        lagProcessed = false;
                                        UIManager.Instance.header.GetComponent<Header>().EnableCloseGameBtn(true);
                                        UIManager.Instance.EnableInfoAnimation(true);
                                        // This is the only block that also empties groupBetDict,
                                        // which was copied into previousGroupBet above.
                                        seatBetDict.Clear();
                                        groupBetDict.Clear();
                                        UIManager.Instance.CloseWinDialog();

                                        if (UIManager.Instance.gameType == UIManager.GameType.RT2)
                                        {
                                            Debug.Log(inPlay + " inplay");
                                            GameUI.Instance.UpdateInPlayChips(inPlay);
                                            SendClearRequest(false);
                                            gameMan.clrAction(false);
                                        }

                                        GameUI.Instance.UpdateTimer(gameTime);
                                        break;
                                    // LC12 follows the GameJJ block step for step, using the
                                    // GameLC12 component in place of GameJoker.
                                    case UIManager.GameType.LC12:
                                        inPlay = 0;
                                        nextSpin = dt.GetText("next_spin");

                                        if (UIManager.Instance.game.GetComponent<GameLC12>().FirstGame)
                                        {
                                            UIManager.Instance.game.GetComponent<GameLC12>().FirstGame = false;
                                        }

                                        playstatus = true;
                                        GameUI.Instance.UpdateMsg(playstatus);

                                        rules = dt.GetText("rules");
                                        singleBetLimit = dt.GetInt("single_bet_limit");
                                        doubleBetLimit = dt.GetInt("double_bet_limit");
                                        tripleBetLimit = dt.GetInt("triple_bet_limit");

                                        UIManager.Instance.UpdatePowerModeOnRest(powerSpinMode, powerSpinValue);


                                        gameMan.clrAction(false);

                                        if (g != null)
                                        {
                                            g.GetComponent<GameLC12>().UpdateNextSpinTxt(nextSpin);
                                        }
                                        id = dt.GetInt("spin_no").ToString();
                                        GameUI.Instance.UpdateRoomID(id);
                                        gameStarted = true;

                                        gameTime = dt.GetInt("sec");

                                        GameUI.Instance.UpdateTimer(gameTime);
                                        lagProcessed = false;
                                        UIManager.Instance.header.GetComponent<Header>().EnableCloseGameBtn(true);
                                        seatBetDict.Clear();
                                        UIManager.Instance.CloseWinDialog();
                                        GameUI.Instance.UpdateInPlayChips(inPlay);
                                        SendClearRequest(false);
                                        break;
                                }

                                // After the per-type block, the timer label shows gameTime from
                                // sec and the countdown created above is started. A current-time
                                // request is then sent, and the current_time case above overwrites
                                // gameTime with the server's seconds when that reply arrives.
                                GameUI.Instance.UpdateTimer(gameTime);

                                StopCoroutine(countdownTimerCo);
                                StartCoroutine(countdownTimerCo);

                                SendCurrentTimeRequest();
                            }
                            else
                            {
                                // The payload is kept untouched for later use. A lucky result
                                // arriving first discards it by setting resetData to null.
                                resetData = dt;
                                lagProcessed = false;
                            }

                            break;

                        // History payloads are handed to HandleHistory unchanged.
                        case "history":
                            HandleHistory(dt);
                            break;

                        case "max":
                            break;

                        // Confirms a placed ticket. BetSent is cleared and the ticket ID and next
                        // spin are stored. A ticket_id of 0 is the failure signal: it shows
                        // TICKET_SAVED_FAILED and records nothing. The balance is applied at the
                        // end either way.
                        case "bet_saved":
                            BetSent = false;

                            ticketID = dt.GetLong("ticket_id").ToString();
                            lagProcessed = false;

                            Debug.Log(ticketID + " bet saved");

                            nextSpinHis = dt.GetText("next_spin");


                            if (dt.GetLong("ticket_id").ToString() == "0")
                            {
                                UIManager.Instance.UpdateStatusMsg(Constants.TICKET_SAVED_FAILED);
                            }
                            else
                            {
                                // A saved ticket is appended to multiBetHistory with the current
                                // spinID and a new Dictionary copied from previousBet, so later
                                // changes to previousBet leave the saved entry unchanged. The
                                // delete case removes the entry again by ticket ID.
                                multiBetHistory.AddLast(new MultiBet(spinID, ticketID, new Dictionary<string, int>(previousBet), DateTime.Now.ToString()));
                                // The default label comes first but still catches only types not
                                // named by the other labels. Those types show the ticket number
                                // and send SendClearRequest(true). GameS2W2_P shows it and builds
                                // a print record. RT3, RT1 and GameS2W_P lock betting and show
                                // BET_ACCEPTED without clearing.
                                switch (UIManager.Instance.gameType)
                                {
                                    default:
                                        UIManager.Instance.UpdateStatusMsg(Constants.TICKET_SAVED + ticketID);
                                        SendClearRequest(true);
                                        break;
                                    case UIManager.GameType.GameS2W2_P:
                                        
                                            UIManager.Instance.UpdateStatusMsg(Constants.TICKET_SAVED + ticketID);

                                        // For GameS2W2_P the ticket is rebuilt from bet_data, and
                                        // its game_id gets the split-and-tag format. The inner
                                        // switch always meets GameS2W2_P here, so 4321 becomes
                                        // "43SW21".
                                        ISFSObject betData2 = dt.GetSFSObject("bet_data");
                                    string newSpinID = betData2.GetInt("game_id").ToString();

                                    int half = newSpinID.Length / 2;
                                        string inum = newSpinID.Substring(0, half);
                                        string jnum = newSpinID.Substring(half, newSpinID.Length - (half));

                                        switch (UIManager.Instance.gameType)
                                        {
                                            case UIManager.GameType.JEETO:
                                            newSpinID = inum + "TC" + jnum;
                                                break;
                                            case UIManager.GameType.DOUBLE_CHANCE_P:
                                            newSpinID = inum + "DC" + jnum;
                                                break;
                                            case UIManager.GameType.GameS2W_P:
                                            case UIManager.GameType.GameS2W2_P:
                                            newSpinID = inum + "SW" + jnum;
                                                break;
                                            case UIManager.GameType.GameJJ:
                                            newSpinID = inum + "JJ" + jnum;
                                                break;
                                            case UIManager.GameType.RT3:
                                            case UIManager.GameType.RT2:
                                            case UIManager.GameType.RT1:
                                            newSpinID = inum + "JJ" + jnum;
                                                break;
                                                case UIManager.GameType.LC12:
                                            newSpinID = inum + "LC" + jnum;
                                                break;
                                        }

                                    long savedTicketID = betData2.GetLong("ticket_id");
                                    string savedNextSpin = betData2.GetText("next_spin");
                                        string ticketTime = betData2.GetText("ticket_time");

                                        // Each saved seat adds its chips, cut from float to int,
                                        // to the ticket total. For example, 10.0 and 25.5 give 10
                                        // + 25 = 35. Inside this case the default branch applies:
                                        // seats go into the single, double or triple list by the
                                        // length of their label, and labels of other lengths count
                                        // toward chips but join no list.
                                        int chips = 0;
                                        SFSArray savedSeats = (SFSArray)betData2.GetSFSArray("seats");

                                        List<Bets> bet1 = new List<Bets>();
                                        List<Bets> bet2 = new List<Bets>();
                                        List<Bets> bet3 = new List<Bets>();
                                        List<GroupBets> bet4 = new List<GroupBets>();
                                        foreach (SFSObject seat in savedSeats)
                                        {
                                            string seatIndex = seat.GetText("seat");
                                            int amount = (int)seat.GetFloat("chips");
                                            chips += amount;

                                            switch (UIManager.Instance.gameType)
                                            {
                                                case UIManager.GameType.RT3:
                                                case UIManager.GameType.RT2:
                                                case UIManager.GameType.RT1:
                                                case UIManager.GameType.GameJJ:
                                                    GroupBets groupBet = new GroupBets(seatIndex, seatIndex, amount, 0d);
                                                    bet4.Add(groupBet);
                                                    break;
                                                default:
                                                    Bets seatBetItem = new Bets(seatIndex, amount, 0);
                                                    switch (seatIndex.Length)
                                                    {
                                                        case 1:
                                                            bet1.Add(seatBetItem);
                                                            break;
                                                        case 2:
                                                            bet2.Add(seatBetItem);
                                                            break;
                                                        case 3:
                                                            bet3.Add(seatBetItem);
                                                            break;
                                                    }
                                                    break;
                                            }
                                        }

                                        // The print record carries zero winnings and the ticket ID
                                        // narrowed to int. It is only sent to the printer when
                                        // printing is on.
                                        GameHistory game = new GameHistory(newSpinID, chips, 0, false, (int)savedTicketID, bet1, bet2, bet3, "", 0, savedNextSpin, ticketTime, false, 0d, bet4);

                                        if (UIManager.Instance.Print)
                                        {
                                            UIManager.Instance.printJob.CreateData(game, PrinterJob.PrintType.BETSAVED);
                                        }
                                    break;
                                    case UIManager.GameType.RT3:
                                    case UIManager.GameType.RT1:
                                    case UIManager.GameType.GameS2W_P:
                                        allowBetting = false;
                                        UIManager.Instance.UpdateStatusMsg(Constants.BET_ACCEPTED);
                                        break;
                                }
                            }

                            // Blink runs whether the save succeeded or failed, before the balance
                            // is updated.
                            UIManager.Instance.Blink();
                            //Balance
                            balance = (int)dt.GetLong("balance");
                            GameUI.Instance.UpdateBalance(balance);
                            break;

                        // ticket_data and error are checked separately. A payload with both
                        // applies the claim and its balance, then replaces the status with
                        // INVALID_CLAIM. The claim print needs both Print and claimPrint to be on.
                        case "claim_ticket":

                            // The top-level ticket_id is stored even when the claim fails. The
                            // printed ticket uses the ID inside ticket_data.
                            ticketID = dt.GetLong("ticket_id").ToString();
                            lagProcessed = false;

                            if (dt.ContainsKey("ticket_data"))
                            {
                                ISFSObject ticketObj = dt.GetSFSObject("ticket_data");

                                long gameId = ticketObj.GetLong("game_id");
                                long claimedTicketId = ticketObj.GetLong("ticket_id");
                                string draw_time = ticketObj.GetText("draw_time");
                                string ticket_time = ticketObj.GetText("ticket_time");
                                long win_chips = ticketObj.GetLong("win_chips");
                                long played_chips = ticketObj.GetLong("played_chips");

                                // Played chips, won chips and the claimed ticket ID are narrowed
                                // from long to int for GameHistory. The balance in this case is
                                // read from inside ticket_data, not from the top level.
                                GameHistory gameItem = new GameHistory(gameId.ToString(), (int)played_chips, (int)win_chips, string.Empty);
                                gameItem.DrawTime = draw_time.ToString();
                                gameItem.ticketTime = ticket_time.ToString();
                                gameItem.ticketId = (int)claimedTicketId;

                                if (UIManager.Instance.Print && UIManager.Instance.claimPrint)
                                UIManager.Instance.printJob.CreateData(gameItem, PrinterJob.PrintType.CLAIM);

                                balance = (int)ticketObj.GetLong("balance");
                                GameUI.Instance.UpdateBalance(balance);

                                UIManager.Instance.UpdateStatusMsg(Constants.TICKET_CLAIMED);

                            }
                            if (dt.ContainsKey("error"))
                            {
                                Debug.Log(dt.ContainsKey("error"));
                                UIManager.Instance.UpdateStatusMsg(Constants.INVALID_CLAIM);
                            }

                            UIManager.Instance.Blink();
                            // An open info panel is reloaded through OnHistoryPressed(true) after
                            // a claim attempt, and the delete and claim_today_tickets cases do the
                            // same.
                            if (UIManager.Instance.infoPanel.activeSelf)
                            {
                                UIManager.Instance.OnHistoryPressed(true);
                            }
                            break;

                        // Applies the server's auto-claim setting and shows a status message for
                        // it. The matching checkbox is set interactable: GameSpin2's for every
                        // type other than LC12, and GameLC12's for LC12. LC12 reads auto_claim a
                        // second time, which gives the same value.
                        case "auto_claim":
                            UIManager.Instance.AutoClaim = dt.GetBool("auto_claim");
                            Debug.Log("res AutoClaim: " + UIManager.Instance.AutoClaim);
                            if (UIManager.Instance.AutoClaim)
                            {
                                UIManager.Instance.UpdateStatusMsg("AUTO CLAIM ENABLED");
                            }
                            else
                            {
                                UIManager.Instance.UpdateStatusMsg("AUTO CLAIM DISABLED");
                            }
                            switch (UIManager.Instance.gameType)
                            {
                                default:
                                    UIManager.Instance.game.GetComponent<GameSpin2>().autoClaimCheckBox.interactable = true;

                                    break;
                                case UIManager.GameType.LC12:
                                    UIManager.Instance.AutoClaim = dt.GetBool("auto_claim");
                                    UIManager.Instance.game.GetComponent<GameLC12>().autoClaim.interactable = true;
                                    break;
                            }
                            UIManager.Instance.Blink();

                            Debug.Log(dt.GetBool("auto_claim") + " auto claim");
                            break;

                        // The balance field is stored even when claimed is false, but the balance
                        // display only changes on success.
                        case "claim_today_tickets":
                            balance = (int)dt.GetLong("balance");

                            lagProcessed = false;
                            Debug.Log("Claimed " + dt.GetBool("claimed"));

                            bool isClaimed = dt.GetBool("claimed");
                            // On success every unclaimed counter is cleared. betClaimed is set so
                            // the re-entry checks in reset skip their claim paths. Betting is
                            // allowed again, in-play is zeroed on screen and the chips are cleared
                            // at the end.
                            if (isClaimed)
                            {
                                GameUI.Instance.UpdateBalance(balance);

                                ShowSpinHistory();
                                allowBetting = true;
                                unClaimedAmount = 0;
                                betClaimed = true;
                                unclaimedBetInplay = 0;
                                UIManager.Instance.winTxt("0");
                                hideTimer = false;

                                inPlay = 0;
                                GameUI.Instance.UpdateInPlayChips(inPlay);

                                // The status after a successful claim depends on type. RT1, RT2,
                                // RT3 and GameS2W_P show BET_TIME, RT3 and GameS2W_P also stop a
                                // button animation, and the rest show ALL_TICKETS_CLAIMED.
                                switch (UIManager.Instance.gameType)
                                {
                                    default:
                                        UIManager.Instance.UpdateStatusMsg(Constants.ALL_TICKETS_CLAIMED);
                                        break;

                                    case UIManager.GameType.RT2:
                                    case UIManager.GameType.RT1:
                                        UIManager.Instance.UpdateStatusMsg(Constants.BET_TIME);
                                        break;
                                    case UIManager.GameType.RT3:
                                        UIManager.Instance.UpdateStatusMsg(Constants.BET_TIME);
                                        UIManager.Instance.game.GetComponent<GameR3>().DisableBetButtonAnim();
                                        break;
                                    case UIManager.GameType.GameS2W_P:
                                        UIManager.Instance.game.GetComponent<GameSpinPrint>().DisableButtonAnim();
                                        UIManager.Instance.UpdateStatusMsg(Constants.BET_TIME);
                                        break;
                                }

                                // When bets from an earlier round are kept, REPEAT is enabled. RT3
                                // and GameS2W_P also disable BET and call SwitchBet(false).
                                if (previousBet.Count > 0 || previousGroupBet.Count > 0)
                                {
                                    UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, true);
                                    switch (UIManager.Instance.gameType)
                                    {
                                        case UIManager.GameType.RT3:
                                        case UIManager.GameType.GameS2W_P:
                                            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.BET, false);
                                            UIManager.Instance.SwitchBet(false);
                                            break;
                                    }
                                }


                                if (UIManager.Instance.infoPanel.activeSelf)
                                {
                                    UIManager.Instance.OnHistoryPressed(true);
                                }

                                // Chips are cleared after the buttons and history panel are
                                // updated, so the table is empty once the claim is done.
                                Clear(false, false);

                            }
                            else
                            {
                                // A failed claim leaves the unclaimed counters and betClaimed as
                                // they were and keeps TAKE enabled so the player can try again.
                                UIManager.Instance.UpdateStatusMsg(Constants.TAKE_FAILED);

                                UIManager.Instance.EnablePlayButton(UIManager.ButtonType.TAKE, true);
                            }
                            break;
                        // Clears BetSent, sends a clear request, blocks betting and enables TAKE,
                        // which leaves the claim step to the player.
                        case "not_claimed":
                            BetSent = false;
                            SendClearRequest(false);
                            allowBetting = false;

                            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.TAKE, true);
                            break;
                        // The balance is applied whether or not the cancel worked. A ticket_id of
                        // 0 means the cancel failed.
                        case "delete":
                            balance = (int)dt.GetLong("balance");

                            GameUI.Instance.UpdateBalance(balance);
                            lagProcessed = false;

                            if (dt.GetLong("ticket_id").ToString() == "0")
                            {

                                UIManager.Instance.UpdateStatusMsg(Constants.TICKET_CANCEL_FAILED);

                            }
                            else
                            {
                                UIManager.Instance.UpdateStatusMsg(Constants.TICKET_CANCELED);
                                if (UIManager.Instance.infoPanel.activeSelf)
                                {
                                    UIManager.Instance.OnHistoryPressed(true);
                                }

                                // A cancel print needs both Print and cancelPrint. Every
                                // gameHistory entry with the cancelled ticket ID is printed, so
                                // duplicates print more than once.
                                if (UIManager.Instance.Print && UIManager.Instance.cancelPrint)
                                {
                                    foreach (GameHistory item in gameHistory)
                                    {
                                        if (item.ticketId.ToString() == dt.GetLong("ticket_id").ToString())
                                        {
                                            UIManager.Instance.printJob.CreateData(item, PrinterJob.PrintType.CANCEL);
                                        }
                                    }
                                }
                            }

                            UIManager.Instance.Blink();
                            Debug.Log(balance);
                            Debug.Log(dt.GetLong("ticket_id").ToString() + " delete ticket");
                            string tiD = dt.GetLong("ticket_id").ToString();
                            // The loop keeps the last multiBetHistory entry whose ticketID equals
                            // the cancelled one, and only that entry is removed. When nothing
                            // matches, mulBetToRemove stays null. This runs even when ticket_id is
                            // 0.
                            MultiBet mulBetToRemove = null;

                            foreach (MultiBet all in multiBetHistory)
                            {
                                if (all.ticketID == tiD)
                                {
                                    mulBetToRemove = all;
                                }
                            }

                            multiBetHistory.Remove(mulBetToRemove);
                            break;
                        // Each element gives its seat under seat and its amount under bet. Chips
                        // are redrawn and each seatBetDict entry is replaced, then the server's
                        // balance and in-play are shown. Seats not in the array keep their
                        // entries.
                        case "reBet":
                            ISFSArray reseats = dt.GetSFSArray("seats");

                            if (reseats != null && reseats.Count > 0)
                            {
                                foreach (SFSObject betData in reseats)
                                {
                                    string occupiedSeat = betData.GetText("seat");
                                    int seatBet = betData.GetInt("bet");

                                    UpdateChipsOnSeat(occupiedSeat, seatBet, false);
                                    seatBetDict.Remove(occupiedSeat);
                                    seatBetDict.Add(occupiedSeat, seatBet);

                                }
                            }

                            balance = dt.GetInt("balance");
                            GameUI.Instance.UpdateBalance(balance);
                            GameUI.Instance.UpdateInPlayChips(dt.GetInt("inplay"));

                            break;
                        // Undoes one seat, with bet being what remains on it. Zero or less reverts
                        // the seat's selection UI and removes its entry. A positive remainder
                        // replaces the entry and calls OnUndo. For example, seat "5" going from 30
                        // to 20 stores 20 and calls OnUndo("5", 20).
                        case "clrsb":
                            balance = dt.GetInt("balance");
                            string undoneSeat = dt.GetText("seatno");
                            int remainingBet = dt.GetInt("bet");

                            if (remainingBet <= 0)
                            {
                                RevertUISelectionSystem(undoneSeat);
                            }

                            GameUI.Instance.UpdateBalance(balance);
                            GameUI.Instance.UpdateInPlayChips(dt.GetInt("inplay"));

                            if (seatBetDict.ContainsKey(undoneSeat) && remainingBet <= 0)
                            {
                                seatBetDict.Remove(undoneSeat);
                            }
                            // Replacing the entry before OnUndo means OnUndo sees the reduced
                            // amount already stored in seatBetDict.
                            if (remainingBet > 0)
                            {
                                seatBetDict.Remove(undoneSeat);
                                seatBetDict.Add(undoneSeat, remainingBet);
                                OnUndo(undoneSeat, remainingBet);
                            }
                            break;
                        // Handles the bets array like reBet handles seats.
                        // GroupBtnScript.RefreshInfoUI runs after the totals so the grouped info
                        // matches the new seat amounts.
                        case "betarr":

                            ISFSArray replayseats = dt.GetSFSArray("bets");

                            if (replayseats != null && replayseats.Count > 0)
                            {
                                foreach (SFSObject betData in replayseats)
                                {
                                    int seatBet = betData.GetInt("bet");
                                    string occupiedSeat = betData.GetText("seat");

                                    UpdateChipsOnSeat(occupiedSeat, seatBet, false);

                                    seatBetDict.Remove(occupiedSeat);
                                    seatBetDict.Add(occupiedSeat, seatBet);

                                }
                            }

                            balance = dt.GetInt("balance");
                            GameUI.Instance.UpdateBalance(balance);
                            GameUI.Instance.UpdateInPlayChips(dt.GetInt("inplay"));
                            GroupBtnScript.RefreshInfoUI();

                            break;

                        // Undoes several seats at once. Every listed seat is redrawn with its new
                        // amount, including 0, and stays in seatBetDict only when the amount is
                        // above 0. For example, seat "3" at 0 is dropped and seat "4" at 15 is
                        // stored as 15.
                        case "clrmb":
                            ISFSArray undoneSeats = dt.GetSFSArray("bets");

                            if (undoneSeats != null && undoneSeats.Count > 0)
                            {
                                foreach (SFSObject betData in undoneSeats)
                                {
                                    int seatBet = betData.GetInt("bet");
                                    string occupiedSeat = betData.GetText("seat");

                                    UpdateChipsOnSeat(occupiedSeat, seatBet, false);

                                    seatBetDict.Remove(occupiedSeat);
                                    if(seatBet > 0)
                                    {
                                        seatBetDict.Add(occupiedSeat, seatBet);
                                    }
                                    

                                }
                            }
                            balance = dt.GetInt("balance");
                            UnityEngine.Debug.Log("OnExtensionResponse : clrmb Ack..... " + dt.GetInt("inplay"));
                            GameUI.Instance.UpdateBalance(balance);
                            GameUI.Instance.UpdateInPlayChips(dt.GetInt("inplay"));
                            GroupBtnScript.RefreshInfoUI();

                            // When the dictionary reached through gameController is empty, CLEAR,
                            // DOUBLE and BET are disabled, because no bet remains to clear, double
                            // or place.
                            if(gameController.seatBetDict.Count <= 0)
                            {
                                UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, false);
                                UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, false);
                                UIManager.Instance.EnablePlayButton(UIManager.ButtonType.BET, false);
                            }

                            break;

                        // Random bets are applied seat by seat like reBet, each replacing any
                        // existing entry, with balance and in-play then taken from the server.
                        case "randomBet":
                            ISFSArray randomBets = dt.GetSFSArray("bets");

                            if (randomBets != null && randomBets.Count > 0)
                            {
                                foreach (SFSObject betData in randomBets)
                                {
                                    int seatBet = betData.GetInt("bet");
                                    string occupiedSeat = betData.GetText("seat");

                                    UpdateChipsOnSeat(occupiedSeat, seatBet, false);

                                    seatBetDict.Remove(occupiedSeat);
                                    seatBetDict.Add(occupiedSeat, seatBet);

                                }
                            }

                            balance = dt.GetInt("balance");
                            GameUI.Instance.UpdateBalance(balance);
                            GameUI.Instance.UpdateInPlayChips(dt.GetInt("inplay"));

                            break;
                        // The pay tables for the three bet tiers are passed on with tier numbers
                        // 1, 2 and 3, in single, double and triple order.
                        case "paySlip":
                            ISFSArray sb = dt.GetSFSArray("sb_pay_slip");
                            ISFSArray db = dt.GetSFSArray("db_pay_slip");
                            ISFSArray tb = dt.GetSFSArray("tb_pay_slip");
                            UIManager.Instance.PopulatePaySlip(sb, 1);
                            UIManager.Instance.PopulatePaySlip(db, 2);
                            UIManager.Instance.PopulatePaySlip(tb, 3);
                            break;
                       
                        // Only logs the server's balance and in-play. Neither value is stored in a
                        // field or shown on the UI here.
                        case "bet":

                            Debug.Log("balkance: " + dt.GetInt("balance"));
                            Debug.Log("inplay: " + dt.GetInt("inplay"));

                            break;
                        // Only lagProcessed changes here. Betting stays as other messages left it.
                        case "stop_betting":
                            lagProcessed = false;
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                // The message and stack trace are logged and the exception is not rethrown, so
                // later server messages are still handled.
                Debug.Log("Exception handling response: " + e.Message + " >>> " + e.StackTrace);
            }
        }

    }
}
