/*
 * Checks and records chip bets for several game types by validating a proposed stake against the
 * balance and per-seat caps and then moving it from balance into play. The Validate methods change
 * no state and signal failure only by throwing NotEnoughCoinsException or
 * MaxLimitReachedException. The Send methods call a validator first and then subtract the stake
 * from balance, add it to inPlay, store running per-key totals in seatBetDict or groupBetDict, and
 * refresh the UI through UpdateChipsOnSeat and GameUI. Multi-seat bets such as rows, columns,
 * odd/even, low/high and colour sets expand into many seat keys, and each key is checked through
 * ValidateSingleBet. Send methods do nothing unless playstatus is true, and they hand exceptions
 * to the caller's onError callback instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using LitJson;

namespace Galnevio
{
    public partial class GameController : MonoBehaviour
    {
        /// <summary>
        /// Throws when a single chip stake on one seat cannot be placed and returns normally
        /// otherwise. The balance test uses only the new stake, while the cap test uses the seat's
        /// running total. The cap depends on the game type and, for the default types, on the
        /// length of the seat key.
        /// </summary>
        public void ValidateSingleBet(int bet, string seat, bool groupB = false)
        {
            int coins = bet;

            // Only the new chips are compared with balance, because chips already on the seat were
            // subtracted from balance when they were placed.
            if (coins > this.balance)
                throw new NotEnoughCoinsException();
            // Adds what is already on the seat so the cap applies to the seat's total. For
            // example, with 45000 on a seat in RT1, a 10000 bet gives 55000, which is over 50000
            // and throws.
            if (seatBetDict.ContainsKey(seat))
            {
                coins += seatBetDict[seat];
            }

            // RT1, RT2 and RT3 share a fixed cap of 50000, and GameJJ and LC12 share a fixed cap
            // of 10000. Every other type falls to the key-length rule below.
            switch (UIManager.Instance.gameType)
            {
                case UIManager.GameType.RT3:
                case UIManager.GameType.RT2:
                case UIManager.GameType.RT1:

                    if (coins > 50000)
                        throw new MaxLimitReachedException();
                    break;
                case UIManager.GameType.GameJJ:
                case UIManager.GameType.LC12:
                    if (coins > 10000)
                        throw new MaxLimitReachedException();
                    break;

                default:

                    // The key length selects the cap, so "7" uses singleBetLimit, "07" uses
                    // doubleBetLimit and "007" uses tripleBetLimit. A key of any other length gets
                    // no cap check here.
                    switch (seat.Length)
                    {
                        case 1:
                            if (coins > singleBetLimit)
                                throw new MaxLimitReachedException();
                            break;
                        case 2:
                            if (coins > doubleBetLimit)
                                throw new MaxLimitReachedException();
                            break;
                        case 3:
                            if (coins > tripleBetLimit)
                                throw new MaxLimitReachedException();
                            break;
                    }

                    break;
            }

        }

        /// <summary>
        /// Group-bet counterpart of ValidateSingleBet. It reads the running total from
        /// groupBetDict, and every branch of the switch applies the same 50000 cap.
        /// </summary>
        public void ValidateGroupBet(int bet, string seat, bool groupB = false)
        {
            int coins = bet;

            if (coins > this.balance)
                throw new NotEnoughCoinsException();
            // Existing chips on this group key count toward the cap, just as seatBetDict totals do
            // for single seats.
            if (groupBetDict.ContainsKey(seat))
            {
                coins += groupBetDict[seat];
            }

            switch (UIManager.Instance.gameType)
            {

                case UIManager.GameType.RT2:
                case UIManager.GameType.RT1:

                    if (coins > 50000)
                        throw new MaxLimitReachedException();
                    break;
                case UIManager.GameType.RT3:
                    if (coins > 50000)
                        throw new MaxLimitReachedException();
                    break;
                default:
                    if (coins > 50000)
                        throw new MaxLimitReachedException();
                    break;
            }
        }

        /// <summary>
        /// Validates a spread bet on a whole set of seats. It first checks that balance covers the
        /// full spread, then builds the set's keys and checks each key's cap with one chip of
        /// curChip. The parameters section, row and tab do not affect the result.
        /// </summary>
        void ValidateOEBet(int section, bool row, int tab, string name)
        {
            // The multiplier equals the number of seats in the E, O, L and H sets: 6 of 12 for
            // LC12 and 5 of 10 otherwise. For example, curChip 100 with a balance of 450 costs 500
            // outside LC12 and throws.
            int coins = curChip * (UIManager.Instance.gameType == UIManager.GameType.LC12 ? 6 : 5);

            if (coins > this.balance)
                throw new NotEnoughCoinsException();
            List<string> keys = new List<string>();
            keys.Clear();
            string key = null;
            switch (UIManager.Instance.gameType)
            {
                case UIManager.GameType.LC12:
                    GameLC12 lC12Game = UIManager.Instance.game.GetComponent<GameLC12>();
                    switch (name)
                    {
                        // For LC12, "E" takes betButtonKeys at odd indices 1, 3 … 11, and "O"
                        // takes the even indices 0, 2 … 10. The choice goes by array position, not
                        // by the key text.
                        case "E":
                            for (int i = 0; i < 12; i++)
                            {
                                if (i % 2 != 0)
                                {
                                    key = lC12Game.betButtonKeys[i];
                                    keys.Add(key);
                                }
                            }
                            break;
                        case "O":
                            for (int i = 0; i < 12; i++)
                            {
                                if (i % 2 == 0)
                                {
                                    key = lC12Game.betButtonKeys[i];
                                    keys.Add(key);
                                }
                            }
                            break;

                        // Red and black sets use every key in their arrays, so the number of seats
                        // checked follows the array length and not the multiplier above.
                        case "R":
                            for (int i = 0; i < lC12Game.redButtonKeys.Length; i++)
                            {
                                key = lC12Game.redButtonKeys[i];
                                keys.Add(key);
                            }
                            break;

                        case "B":
                            for (int i = 0; i < lC12Game.blackButtonKeys.Length; i++)
                            {
                                key = lC12Game.blackButtonKeys[i];
                                keys.Add(key);
                            }
                            break;
                    }

                    break;
                default:

                    // Outside LC12 the keys are the digit strings "0"–"9": E is 0,2,4,6,8, O is
                    // 1,3,5,7,9, L is 0–4 and H is 5–9. A name not listed leaves the key list
                    // empty, so only the balance check above applies.
                    switch (name)
                    {
                        case "E":
                            for (int i = 0; i < 10; i += 2)
                            {
                                key = i.ToString();
                                keys.Add(key);
                            }
                            break;
                        case "O":
                            for (int i = 1; i < 10; i += 2)
                            {
                                key = i.ToString();
                                keys.Add(key);
                            }
                            break;

                        case "L":
                            for (int i = 0; i < 10; i++)
                            {
                                if (i < 5 && i >= 0)
                                {
                                    key = i.ToString();
                                    keys.Add(key);
                                }
                            }
                            break;

                        case "H":
                            for (int i = 0; i < 10; i++)
                            {
                                if (i >= 5 && i <= 9)
                                {
                                    key = i.ToString();
                                    keys.Add(key);
                                }
                            }
                            break;
                    }


                    break;
            }

            // Each key is checked against its own per-seat cap. The aggregate balance test was
            // already done above, because ValidateSingleBet only compares one chip with balance.
            foreach (string numKey in keys)
            {
                int bet = curChip;
                try
                {
                    ValidateSingleBet(bet, numKey);
                }
                catch (System.Exception e)
                {
                    Debug.Log(e.ToString());
                    // Rethrowing with "throw e" passes the failure to the caller after logging it,
                    // and it resets the exception's stack trace to this point.
                    throw e;
                }
            }
        }

        /// <summary>
        /// Validates row or column bets that place curChip on several seats at once. The seat keys
        /// depend on game type, on row against column, on section and tab, and on name.
        /// </summary>
        public void ValidateMultiBet(int section, bool row, int tab, string name)
        {

            // Default cost of a full line of ten seats. The GameJJ and LC12 branches overwrite it
            // with their own seat counts.
            int coins = curChip * 10;
            string key = null;

            switch (UIManager.Instance.gameType)
            {
                case UIManager.GameType.GameJJ:
                    // A GameJJ row covers three keys j+tab, so tab 2 gives "02", "12" and "22".
                    // The balance check with curChip*3 repeats inside the loop but always tests
                    // the same value.
                    if (row)
                    {
                        for (int j = 0; j < 3; j++)
                        {
                            coins = curChip * 3;
                            if (coins > this.balance)
                                throw new NotEnoughCoinsException();

                            key = j + "" + tab;

                            try
                            {
                                ValidateSingleBet(curChip, key);
                            }
                            catch (System.Exception e)
                            {
                                Debug.Log(e.ToString());
                                throw e;
                            }
                        }
                    }
                    else
                    {
                        // A GameJJ column covers four keys tab+j, so tab 1 gives "10", "11", "12"
                        // and "13", and the cost is curChip*4.
                        for (int j = 0; j < 4; j++)
                        {
                            coins = curChip * 4;
                            if (coins > this.balance)
                                throw new NotEnoughCoinsException();

                            key = tab + "" + j;
                            try
                            {
                                ValidateSingleBet(curChip, key);
                            }
                            catch (System.Exception e)
                            {
                                Debug.Log(e.ToString());
                                throw e;
                            }
                        }
                    }

                    break;

                case UIManager.GameType.LC12:
                    if (row)
                    {
                        // LC12 takes its seat keys from the ConnectButtons of the scene object
                        // named by name, so that object must exist and carry a GroupBtnLC. A row
                        // costs curChip*3 and any other group costs curChip*4.
                        foreach (string key1 in GameObject.Find(name).GetComponent<GroupBtnLC>().ConnectButtons)
                        {
                            coins = curChip * 3;
                            if (coins > this.balance)
                                throw new NotEnoughCoinsException();

                            key = key1;
                            try
                            {
                                ValidateSingleBet(curChip, key);
                            }
                            catch (System.Exception e)
                            {
                                Debug.Log(e.ToString());
                                throw e;
                            }
                        }
                    }
                    else
                    {
                        foreach (string key1 in GameObject.Find(name).GetComponent<GroupBtnLC>().ConnectButtons)
                        {
                            coins = curChip * 4;
                            if (coins > this.balance)
                                throw new NotEnoughCoinsException();

                            key = key1;

                            try
                            {
                                ValidateSingleBet(curChip, key);
                            }
                            catch (System.Exception e)
                            {
                                Debug.Log(e.ToString());
                                throw e;
                            }
                        }
                    }
                    break;

                default:


                    // The whole ten-seat line must be affordable before any single key is checked.
                    if (coins > this.balance)
                        throw new NotEnoughCoinsException();

                    for (int j = 0; j < 10; j++)
                    {
                        int bet = curChip;
                        key = null;
                        // For a row in section 2, name 3 gives j+30, so the keys are "30" to "39",
                        // padded to two digits. For a column, j*10+3 gives "03", "13" … "93".
                        if (row)
                        {
                            if (section == 2)
                            {
                                key = (j + Convert.ToInt32(name) * 10).ToString("D2");
                            }
                            else if (section == 3)
                            {
                                // Section 3 shifts keys into the tab's hundred. With tab 2 and
                                // name 4, a row gives "240" to "249" and a column gives "204",
                                // "214" … "294".
                                int startRange = tab == 0 ? 0 : tab * 100;
                                key = (startRange + (j + Convert.ToInt32(name) * 10)).ToString("D3");
                            }
                        }
                        else
                        {
                            if (section == 2)
                            {
                                key = (j * 10 + Convert.ToInt32(name)).ToString("D2");
                            }
                            else if (section == 3)
                            {
                                int startRange = tab == 0 ? 0 : tab * 100;
                                key = (startRange + (j * 10 + Convert.ToInt32(name))).ToString("D3");
                            }
                        }
                        try
                        {
                            ValidateSingleBet(bet, key);
                        }
                        catch (System.Exception e)
                        {
                            Debug.Log(e.ToString());
                            throw e;
                        }
                    }
                    break;
            }

        }

        /// <summary>
        /// Checks a random bet of randBetChip chips spread over distinct seats of one section. It
        /// throws only if not even one chip of curChip could be afforded.
        /// </summary>
        public void ValidateRandBet(int section, int randBetChip)
        {
            List<string> slots = null;
            List<string> resultSlots = new List<string>();
            int startRange = 0;
            int endRange = 0;
            // Sections 1, 2 and 4 copy their full slot lists, so the removals below do not change
            // the stored lists.
            if (section == 1)
            {
                startRange = 0;
                endRange = section1Slots.Count;
                slots = new List<string>(section1Slots);
            }
            else if (section == 2)
            {
                startRange = 0;
                endRange = section2Slots.Count;
                slots = new List<string>(section2Slots);
            }
            else if (section == 3)
            {
                // Section 3 uses only the current tab's window of section3Slots, so
                // tripleBetTabIndex 1 gives indices 100 to 199.
                startRange = tripleBetTabIndex * 100;
                endRange = (tripleBetTabIndex + 1) * 100;
                slots = new List<string>();
                for (var i = startRange; i < endRange; i++)
                {
                    slots.Add(section3Slots[i]);
                }
            }
            else if (section == 4)
            {
                startRange = 0;
                endRange = section4Slots.Count;
                slots = new List<string>(section4Slots);
            }

            // Chips already on this section's slots are added to the balance allowance used below.
            int totalPreviousChips = 0;
            foreach (var slot in slots)
            {
                if (seatBetDict.ContainsKey(slot))
                {
                    totalPreviousChips += seatBetDict[slot];
                }
            }

            // Random.Range with int arguments excludes the upper bound, and removing each chosen
            // slot keeps the picks distinct.
            for (int j = 0; j < randBetChip; j++)
            {
                int r = UnityEngine.Random.Range(0, slots.Count);
                string seat = slots[r];
                resultSlots.Add(seat);
                slots.Remove(seat);
            }
            int coins = 0;
            int count = 0;

            // Counts how many picks fit within balance plus the section's existing chips. With
            // curChip 100, balance 150, no previous chips and three picks, the running cost is 100
            // (fits), then 200 and 300 (do not fit), so count is 1 and nothing is thrown.
            foreach (string res in resultSlots)
            {
                coins += curChip;
                if (coins <= this.balance + totalPreviousChips)
                {
                    count++;
                }
            }

            if (count <= 0)
                throw new NotEnoughCoinsException();
        }

        /// <summary>
        /// Checks that current stakes can be doubled. A running sum over seat stakes and then group
        /// stakes records each key whose cumulative total still fits in balance.
        /// </summary>
        public void ValidateDoubleBet()
        {
            int coins = 0;
            List<string> slots = new List<string>();
            foreach (KeyValuePair<string, int> slot in seatBetDict)
            {
                coins += slot.Value;
                if (coins <= this.balance)
                {
                    slots.Add(slot.Key);
                }
            }

            foreach (KeyValuePair<string, int> slot in groupBetDict)
            {
                coins += slot.Value;
                if (coins <= this.balance)
                {
                    slots.Add(slot.Key);
                }
            }

            // It throws only when no key fitted, which happens when the first stake enumerated
            // already exceeds balance or when both dictionaries are empty.
            if (slots.Count <= 0)
                throw new NotEnoughCoinsException();
        }

        /// <summary>
        /// Checks that the previous round's seat and group stakes can be placed again. The throw
        /// depends only on that previous total compared with the current balance.
        /// </summary>
        public void ValidateRebet()
        {
            int coins = 0;
            int prevCoins = 0;

            foreach (KeyValuePair<string, int> slot in seatBetDict)
            {
                coins += slot.Value;
            }

            foreach (KeyValuePair<string, int> slot in previousBet)
            {
                prevCoins += slot.Value;
            }

            foreach (KeyValuePair<string, int> slot in groupBetDict)
            {
                coins += slot.Value;
            }


            foreach (KeyValuePair<string, int> slot in previousGroupBet)
            {
                prevCoins += slot.Value;
            }

            // With previous stakes totalling 300 and a balance of 250, the check throws
            // NotEnoughCoinsException.
            if (prevCoins > this.balance)
            {
                throw new NotEnoughCoinsException();
            }
        }

        /// <summary>
        /// Places one chip of curChip on a single seat. Validation runs before any change, so a
        /// rejected bet leaves balance, inPlay and seatBetDict untouched and reaches onError.
        /// </summary>
        public void SendBetRequest(string seat, Action<Exception> onError)
        {
            if (playstatus)
            {
                try
                {
                    // curChip is read once so that validation, deduction and the stored total all
                    // use the same value.
                    int chip = curChip;
                    ValidateSingleBet(chip, seat);

                    inPlay += chip;
                    balance -= chip;

                    GameUI.Instance.UpdateBalance(balance);
                    GameUI.Instance.UpdateInPlayChips(inPlay);

                    // Builds the seat's new running total, which becomes both the dictionary value
                    // and the amount shown on the seat.
                    int totalBetValueForSeat = 0;
                    if (seatBetDict.ContainsKey(seat))
                    {
                        totalBetValueForSeat = seatBetDict[seat];
                    }

                    totalBetValueForSeat += chip;

                    seatBetDict[seat] = totalBetValueForSeat;
                    UpdateChipsOnSeat(seat, totalBetValueForSeat);
                }
                catch (System.Exception e)
                {
                    Debug.Log(e.ToString());
                    onError(e);
                }
            }
        }

        /// <summary>
        /// Places one chip on a group key. The total is stored in groupBetDict under seat but
        /// displayed on the object named GroupName.
        /// </summary>
        public void SendGroupBetRequest(string seat, string GroupName, Action<Exception> onError)
        {
            if (playstatus)
            {
                try
                {
                    int chip = curChip;
                    // Validates with curChip directly, which is the same value as chip read just
                    // above.
                    ValidateGroupBet(curChip, seat, true);

                    inPlay += chip;
                    balance -= chip;

                    GameUI.Instance.UpdateBalance(balance);
                    GameUI.Instance.UpdateInPlayChips(inPlay);

                    int totalBetValueForSeat = 0;
                    if (groupBetDict.ContainsKey(seat))
                    {
                        totalBetValueForSeat = groupBetDict[seat];
                    }

                    totalBetValueForSeat += chip;

                    groupBetDict[seat] = totalBetValueForSeat;
                    UpdateChipsOnSeat(GroupName, totalBetValueForSeat);
                }
                catch (System.Exception e)
                {
                    Debug.Log("single Bet request" + e.ToString());
                    onError(e);
                }
            }
        }

        /// <summary>
        /// Places curChip on every seat covered by a multi-seat selection. Each game type validates
        /// with the matching validator before writing. totalPlayerBet collects one curChip per seat
        /// written, and balance and inPlay change once after the loop.
        /// </summary>
        public void SendBetArrayRequest(int section, bool row, int tab, string name, Action<Exception> onError)
        {
            if (playstatus)
            {
                int totalPlayerBet = 0;
                try
                {
                    int totalChip = curChip;
                    string key = null;

                    switch (UIManager.Instance.gameType)
                    {
                        // These types reach the default branch of ValidateMultiBet, which builds
                        // the same ten keys as the loop below. A validation throw therefore comes
                        // before any seat is written.
                        case UIManager.GameType.JEETO:
                        case UIManager.GameType.DOUBLE_CHANCE_P:
                            ValidateMultiBet(section, row, tab, name);
                            for (int i = 0; i < 10; i++)
                            {
                                key = null;
                                if (row)
                                {
                                    if (section == 2)
                                    {
                                        key = (i + Convert.ToInt32(name) * 10).ToString("D2");
                                    }
                                    else if (section == 3)
                                    {
                                        int startRange = tab == 0 ? 0 : tab * 100;
                                        key = (startRange + (i + Convert.ToInt32(name) * 10)).ToString("D3");
                                    }
                                }
                                else
                                {
                                    if (section == 2)
                                    {
                                        key = (i * 10 + Convert.ToInt32(name)).ToString("D2");
                                    }
                                    else if (section == 3)
                                    {
                                        int startRange = tab == 0 ? 0 : tab * 100;
                                        key = (startRange + (i * 10 + Convert.ToInt32(name))).ToString("D3");
                                    }
                                }

                                totalChip = curChip;

                                if (seatBetDict.ContainsKey(key))
                                {
                                    totalChip += seatBetDict[key];
                                }

                                // The seat display receives the new running total, and the
                                // dictionary then stores that same value.
                                UpdateChipsOnSeat(key, totalChip);
                                seatBetDict[key] = totalChip;
                                totalPlayerBet += curChip;
                            }

                            // Ten seats were written, so for example curChip 50 subtracts 500 from
                            // balance and adds 500 to inPlay.
                            balance -= totalPlayerBet;
                            inPlay += totalPlayerBet;
                            GameUI.Instance.UpdateBalance(balance);
                            GameUI.Instance.UpdateInPlayChips(inPlay);

                            GroupBtnScript.RefreshInfoUI();
                            break;

                        case UIManager.GameType.GameS2W_P:
                        case UIManager.GameType.GameS2W2_P:
                            // ValidateOEBet takes its default branch for these types. It checks
                            // the same digit sets that the loop below writes: L is 0–4, H is 5–9,
                            // E is even and O is odd.
                            ValidateOEBet(section, row, tab, name);
                            // The loop visits every digit 0–9, but only digits in the named set
                            // are written and charged.
                            for (int i = 0; i < 10; i++)
                            {
                                key = null;
                                switch (name)
                                {
                                    case "L":
                                        if (i < 5 && i >= 0)
                                        {
                                            key = i.ToString();

                                            totalChip = curChip;

                                            if (seatBetDict.ContainsKey(key))
                                            {
                                                totalChip += seatBetDict[key];
                                            }

                                            UpdateChipsOnSeat(key, totalChip);
                                            seatBetDict[key] = totalChip;
                                            totalPlayerBet += curChip;
                                        }
                                        break;

                                    case "H":
                                        if (i >= 5 && i <= 9)
                                        {
                                            key = i.ToString();

                                            totalChip = curChip;

                                            if (seatBetDict.ContainsKey(key))
                                            {
                                                totalChip += seatBetDict[key];
                                            }

                                            UpdateChipsOnSeat(key, totalChip);
                                            seatBetDict[key] = totalChip;
                                            totalPlayerBet += curChip;
                                        }
                                        break;

                                    case "E":
                                        if (i % 2 == 0)
                                        {
                                            key = i.ToString();

                                            totalChip = curChip;

                                            if (seatBetDict.ContainsKey(key))
                                            {
                                                totalChip += seatBetDict[key];
                                            }

                                            UpdateChipsOnSeat(key, totalChip);
                                            seatBetDict[key] = totalChip;
                                            totalPlayerBet += curChip;
                                        }
                                        break;

                                    case "O":
                                        if (i % 2 != 0)
                                        {
                                            key = i.ToString();

                                            totalChip = curChip;

                                            if (seatBetDict.ContainsKey(key))
                                            {
                                                totalChip += seatBetDict[key];
                                            }

                                            UpdateChipsOnSeat(key, totalChip);
                                            seatBetDict[key] = totalChip;
                                            totalPlayerBet += curChip;
                                        }
                                        break;
                                }

                            }

                            balance -= totalPlayerBet;
                            inPlay += totalPlayerBet;
                            GameUI.Instance.UpdateBalance(balance);
                            GameUI.Instance.UpdateInPlayChips(inPlay);

                            GroupBtnScript.RefreshInfoUI();
                            break;

                        case UIManager.GameType.GameJJ:
                            // Validation uses GameJJ keys built from tab, while the seats written
                            // below come from the group button's ConnectButtons.
                            ValidateMultiBet(section, row, tab, name);
                            key = null;

                            // Records the group bet on the group button by increasing its bet
                            // count and adding the chip value to chipValueHistory.
                            GroupButtonJJ groupButtonJJ = GameObject.Find(name).GetComponent<GroupButtonJJ>();
                            groupButtonJJ.GroupbetCount += 1;

                            groupButtonJJ.chipValueHistory.Add(curChip);

                            foreach (string key1 in groupButtonJJ.ConnectButtons)
                            {
                                ButtonJJ buttonJJ1 = GameObject.Find(key1).GetComponent<ButtonJJ>();
                                buttonJJ1.groupBetCount += 1;
                                // Each child keeps the groups it was bet through and whether the
                                // last one was a row.
                                buttonJJ1.parentName.Add(name);
                                buttonJJ1.lastbetGroup = row;

                                // The parent found here is the group just appended, so this
                                // increments its childBetValue. A row indexes by the first digit
                                // of the child's name and a column by the second, so child "21"
                                // gives index 2 for a row and 1 for a column. Child names must
                                // therefore start with two digits.
                                if (buttonJJ1.lastbetGroup == true)
                                {
                                    GameObject.Find(buttonJJ1.parentName[buttonJJ1.parentName.Count - 1]).GetComponent<GroupButtonJJ>().childBetValue[(int.Parse(buttonJJ1.name.Substring(0, 1)))]++;
                                }
                                else
                                {
                                    GameObject.Find(buttonJJ1.parentName[buttonJJ1.parentName.Count - 1]).GetComponent<GroupButtonJJ>().childBetValue[(int.Parse(buttonJJ1.name.Substring(1, 1)))]++;
                                }

                                totalChip = curChip;

                                if (seatBetDict.ContainsKey(key1))
                                {
                                    totalChip += seatBetDict[key1];
                                }

                                UpdateChipsOnSeat(key1, totalChip);
                                seatBetDict[key1] = totalChip;
                                totalPlayerBet += curChip;
                            }

                            balance -= totalPlayerBet;
                            inPlay += totalPlayerBet;
                            GameUI.Instance.UpdateBalance(balance);
                            GameUI.Instance.UpdateInPlayChips(inPlay);


                            // After balance changes, the group totals on the Joker game component
                            // are recomputed.
                            UIManager.Instance.game.GetComponent<GameJoker>().UpdateTotalBalanceGroup();
                            break;

                        // Each LC12 set validates inside its own case. A name not listed does
                        // nothing, so totalPlayerBet stays 0 and balance is unchanged.
                        case UIManager.GameType.LC12:

                            key = null;

                            GameLC12 lC12Game = UIManager.Instance.game.GetComponent<GameLC12>();

                            switch (name)
                            {
                                case "R":
                                    // The red and black cases validate through ValidateOEBet,
                                    // which checks balance with the multiplier of 6 and then
                                    // checks each key's cap.
                                    ValidateOEBet(section, row, tab, name);
                                    for (int i = 0; i < lC12Game.redButtonKeys.Length; i++)
                                    {
                                        key = lC12Game.redButtonKeys[i];

                                        totalChip = curChip;

                                        if (seatBetDict.ContainsKey(key))
                                        {
                                            totalChip += seatBetDict[key];
                                        }

                                        UpdateChipsOnSeat(key, totalChip);
                                        seatBetDict[key] = totalChip;
                                        totalPlayerBet += curChip;
                                    }

                                    break;

                                case "B":
                                    ValidateOEBet(section, row, tab, name);
                                    for (int i = 0; i < lC12Game.blackButtonKeys.Length; i++)
                                    {
                                        key = lC12Game.blackButtonKeys[i];

                                        totalChip = curChip;

                                        if (seatBetDict.ContainsKey(key))
                                        {
                                            totalChip += seatBetDict[key];
                                        }

                                        UpdateChipsOnSeat(key, totalChip);
                                        seatBetDict[key] = totalChip;
                                        totalPlayerBet += curChip;
                                    }
                                    break;
                                // As in ValidateOEBet, "E" takes betButtonKeys at odd indices and
                                // "O" at even indices.
                                case "E":
                                    ValidateOEBet(section, row, tab, name);
                                    for (int i = 0; i < lC12Game.betButtonKeys.Length; i++)
                                    {
                                        if (i % 2 != 0)
                                        {
                                            key = lC12Game.betButtonKeys[i];

                                            totalChip = curChip;

                                            if (seatBetDict.ContainsKey(key))
                                            {
                                                totalChip += seatBetDict[key];
                                            }

                                            UpdateChipsOnSeat(key, totalChip);
                                            seatBetDict[key] = totalChip;
                                            totalPlayerBet += curChip;
                                        }
                                    }
                                    break;
                                case "O":
                                    ValidateOEBet(section, row, tab, name);
                                    for (int i = 0; i < lC12Game.betButtonKeys.Length; i++)
                                    {
                                        if (i % 2 == 0)
                                        {
                                            key = lC12Game.betButtonKeys[i];

                                            totalChip = curChip;

                                            if (seatBetDict.ContainsKey(key))
                                            {
                                                totalChip += seatBetDict[key];
                                            }

                                            UpdateChipsOnSeat(key, totalChip);
                                            seatBetDict[key] = totalChip;
                                            totalPlayerBet += curChip;
                                        }
                                    }
                                    break;

                                case "R1":
                                case "R2":
                                case "R3":
                                    // ValidateMultiBet's LC12 branch reads the same ConnectButtons
                                    // of the named GroupBtnLC that are written below. Its
                                    // bookkeeping mirrors the GameJJ case: counts, chip history,
                                    // parent names and childBetValue indexed by the first or
                                    // second digit of the child's name.
                                    ValidateMultiBet(section, row, tab, name);
                                    key = null;

                                    GroupBtnLC groupBn = GameObject.Find(name).GetComponent<GroupBtnLC>();
                                    groupBn.GroupbetCount += 1;

                                    groupBn.chipValueHistory.Add(curChip);
                                    foreach (string key1 in groupBn.ConnectButtons)
                                    {
                                        ButtonLC12 button = GameObject.Find(key1).GetComponent<ButtonLC12>();
                                        button.groupBetCount += 1;
                                        button.parentName.Add(name);
                                        button.lastbetGroup = row;

                                        if (button.lastbetGroup == true)
                                        {
                                            GameObject.Find(button.parentName[button.parentName.Count - 1]).GetComponent<GroupBtnLC>().childBetValue[(int.Parse(button.name.Substring(0, 1)))]++;
                                        }
                                        else
                                        {
                                            GameObject.Find(button.parentName[button.parentName.Count - 1]).GetComponent<GroupBtnLC>().childBetValue[(int.Parse(button.name.Substring(1, 1)))]++;
                                        }

                                        totalChip = curChip;

                                        if (seatBetDict.ContainsKey(key1))
                                        {
                                            totalChip += seatBetDict[key1];
                                        }

                                        UpdateChipsOnSeat(key1, totalChip);
                                        seatBetDict[key1] = totalChip;
                                        totalPlayerBet += curChip;
                                    }

                                    break;
                            }

                            // The deduction happens once for the whole LC12 set, after every key
                            // has been written.
                            balance -= totalPlayerBet;
                            inPlay += totalPlayerBet;
                            GameUI.Instance.UpdateBalance(balance);
                            GameUI.Instance.UpdateInPlayChips(inPlay);

                            UIManager.Instance.game.GetComponent<GameLC12>().UpdateTotalBalanceGroup();
                            break;
                    }


                }
                catch (System.Exception e)
                {
                    // A throw from validation arrives here before any balance or dictionary
                    // change. A later failure, such as a missing scene object, can leave seats
                    // partly written.
                    Debug.Log(e.ToString());
                    onError(e);
                }
            }
        }
    }
}
