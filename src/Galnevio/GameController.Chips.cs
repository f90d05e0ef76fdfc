/*
 * Handles round results and bet-table changes for a set of game types chosen by
 * UIManager.Instance.gameType. WaitForGameOver waits for gameTime to run out, reads the result
 * object, shows winnings, refreshes balance and in-play figures, resets highlights and starts the
 * wheel. Bet edits (random bets, clearing one bet, undoing a group of bets, doubling) change the
 * shared seatBetDict, groupBetDict, balance and inPlay. Each edit then pushes the new per-seat
 * total to the scene buttons through UpdateChipsOnSeat or OnUndo. Every request object built here
 * carries its command under the "cmd" key.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using System.Collections;
using System.Collections.Generic;
using Sfs2X.Entities.Data;
using System;
using Sfs2X.Core;
using Sfs2X;

namespace Galnevio
{
	public partial class GameController : MonoBehaviour 
	{	
		/// <summary>
		/// Coroutine run once per round result. It checks gameTime once per frame and continues
		/// only after gameTime reaches zero or below, which has to happen outside this method. The
		/// "tc" text must be an integer string, or int.Parse throws and the coroutine stops before
		/// any display or balance update.
		/// </summary>
		IEnumerator WaitForGameOver(ISFSObject dt)
		{	
			Debug.Log("WaitForGameOver " + gameTime);
			while (gameTime > 0)
			{
				yield return null;
			}
		
			string winStr = dt.GetText ("tc");
			int singleW = 0;
			int doubleW = 0;
			int tripleW = 0;
		
			int winningSeat = int.Parse (winStr);
			

			int win = 0;
			// With a "win" key, each game type shows the amount in its own way. LC12 updates the
			// won-chips label, the RT types only log it, and the S2W types show it after a delay
			// through UpdateWin. JEETO and DOUBLE_CHANCE_P also read the single, double and triple
			// won counts that are later passed to StartWheelRotation. A game type not listed here
			// leaves win at 0.
			if(dt.ContainsKey("win"))
			{
				Debug.Log("win : " + dt.GetInt("win"));
				
				switch(UIManager.Instance.gameType)
				{
					case UIManager.GameType.LC12:
						win = dt.GetInt("win");
						UIManager.Instance.UpdateWonChips (win.ToString());
						break;		
					case UIManager.GameType.RT3:
					case UIManager.GameType.RT1:
						win = dt.GetInt("win");
						Debug.Log(win);
					break;
					case UIManager.GameType.RT2:
						win = dt.GetInt("win");
						Debug.Log(win);
					break;
					case UIManager.GameType.JEETO:
						singleW = dt.GetInt("single_bet_won");
						doubleW = dt.GetInt("double_bet_won");
						tripleW = dt.GetInt("triple_bet_won");
						win = dt.GetInt("win");
						UIManager.Instance.winTxt("WIN: " + win);
					break;
					case UIManager.GameType.GameJJ:
						win = dt.GetInt("win");
						UIManager.Instance.winTxt (win.ToString ());
					break;
					case UIManager.GameType.GameS2W_P:
						win = dt.GetInt("win");
						StartCoroutine(UpdateWin(win));
					break;
					case UIManager.GameType.DOUBLE_CHANCE_P:
						win = dt.GetInt("win");
						singleW = dt.GetInt("single_bet_won");
						doubleW = dt.GetInt("double_bet_won");
						tripleW = dt.GetInt("triple_bet_won");
						UIManager.Instance.winTxt(win.ToString());
					break;
					case UIManager.GameType.GameS2W2_P:
						win = dt.GetInt("win");
						StartCoroutine(UpdateWin(win));
					break;
				}
			}
			else
			{
				Debug.Log("no Win");
			
				// Without a win, RT3, RT1 and GameS2W_P zero the label only when no unclaimed
				// amount is pending. RT2 and every other type fall to the default and are zeroed
				// unconditionally.
				switch(UIManager.Instance.gameType)
				{
					case UIManager.GameType.RT3:
					case UIManager.GameType.RT1:
					case UIManager.GameType.GameS2W_P:
						if(unClaimedAmount <= 0)
						{
							UIManager.Instance.winTxt("0");
						}
					break;
					default : 	
						UIManager.Instance.winTxt("0");
					break;
				}

				
			}

			// The balance is replaced only when the server sends one, but afterluckybal copies the
			// current balance either way. This keeps the post-result values in step even when the
			// server omits "balance".
			if(dt.ContainsKey("balance"))
			{
				balance = dt.GetInt("balance");
			}
			afterluckybal = balance;
			afterluckyInPlay = dt.GetInt ("inplay");

			HighlightReset ();

			// Reset data is applied only when something has stored it in resetData beforehand.
			if (resetData != null) 
			{
				PopulateResetData ();
			}

			GameObject game = UIManager.Instance.game;
			// Uses the same gate as the no-win label above. For RT3, RT1 and GameS2W_P with a
			// positive unClaimedAmount, no wheel rotation is started here. Every other type starts
			// it with the parsed result and the win counts.
			switch(UIManager.Instance.gameType)
			{
				case UIManager.GameType.RT3:
				case UIManager.GameType.RT1:
				case UIManager.GameType.GameS2W_P:
					if(unClaimedAmount <= 0)
					{
						StartWheelRotation(winStr,win,singleW,doubleW,tripleW);
					}
				break;
				default : 	
					StartWheelRotation(winStr,win,singleW,doubleW,tripleW);	
				break;
			}
		}

		/// <summary>
		/// Clears board highlights after a result. GameJJ uses its HighLightJJ component, while
		/// LC12 and the three RT types do nothing. Every remaining type expects a Highlight
		/// component on UIManager.Instance.highlight.
		/// </summary>
		private void HighlightReset()
		{
			switch (UIManager.Instance.gameType) 
			{
			case UIManager.GameType.LC12:
				break;
			case UIManager.GameType.GameJJ:
				HighLightJJ hljj = UIManager.Instance.highlight.GetComponent<HighLightJJ>();
				hljj.Reset ();
				break;
			case UIManager.GameType.RT3:
			case UIManager.GameType.RT2:
			case UIManager.GameType.RT1:
				break;
			default : 	
				Highlight hl = UIManager.Instance.highlight.GetComponent<Highlight>();
				hl.Reset (); 
				break;
			}

		}

		/// <summary>
		/// Shows 0 at once and replaces it with the real win after 11 seconds of scaled game time.
		/// The win therefore appears only after that delay.
		/// </summary>
		IEnumerator UpdateWin(int win)
		{
			UIManager.Instance.winTxt ("0");
			yield return new WaitForSeconds (11f);
			UIManager.Instance.winTxt (win.ToString ());
		}

		/// <summary>
		/// Places curChip on `chip` distinct random seats of one section. `chip` is a seat count
		/// here, not a chip value. If ValidateRandBet or any later step throws, the exception goes
		/// to onError and NONE is returned. Chips already on the section's seats count as
		/// spendable. Example: balance 100, existing bets 20, curChip 50, chip 3 gives req 50 and
		/// 100, which are accepted against a limit of 120. The third seat brings req to 150, which
		/// is rejected, so two bets are sent and PARTIAL is returned.
		/// </summary>
		public RandomBet GenRandomBet (int section,int chip,Action<Exception> onError)
		{
			int req = 0, seatBetPlaced=0;
			ISFSArray RandomBets= new SFSArray();
			try
			{
				ValidateRandBet(section, chip);

				List<string> list = null;
				List<string> RandomSeats = new List<string>();

				int From = 0, To = 0;
				// Sections 1, 2 and 4 copy their whole slot list. Section 3 takes a 100-slot
				// window of section3Slots chosen by tripleBetTabIndex, so tab 2 yields indices 200
				// to 299. The copy lets picks be removed without touching the source lists.
				if (section == 1)
				{
					From = 0;
					To = section1Slots.Count;
					list = new List<string>(section1Slots);
				}
				else if (section == 2)
				{
					From = 0;
					To = section2Slots.Count;
					list = new List<string>(section2Slots);
				}
				else if (section == 3)
				{
					From = tripleBetTabIndex * 100;
					To = (tripleBetTabIndex + 1) * 100;
					list = new List<string>();
					for (int i = From; i < To; i++)
					{
						list.Add(section3Slots[i]);
					}
				}
				else if (section == 4)
				{
					From = 0;
					To = section4Slots.Count;
					list = new List<string>(section4Slots);
				}

				List<string> seatRemovalList = new List<string>();
				
				// Seats in this section that already hold bets add their amounts to seatBetPlaced
				// and go into seatRemovalList, which is passed on with the request.
				foreach(string s in list)
				{
					if(seatBetDict.ContainsKey(s))
					{
						seatBetPlaced +=  seatBetDict[s];
						seatRemovalList.Add(s);
					}
				}

					
				// Each pick is removed from the list, so no seat is chosen twice. Random.Range
				// with int arguments excludes the upper bound. If chip exceeds the section size,
				// the list empties, list[0] throws, and the catch returns NONE.
				for (int i = 0; i < chip; i++)
				{
					int num = UnityEngine.Random.Range(0, list.Count);
					string pos = list[num];
					RandomSeats.Add(pos);
					list.Remove(pos);
				}
				
				// req grows by curChip for every chosen seat, including seats that no longer fit.
				// Only seats reached while the running total still fits become bets, and the full
				// req is what SendRandomBetRequest receives.
				foreach (string str in RandomSeats)
				{
					req += curChip;
					if (req <= balance+seatBetPlaced)
					{
						ISFSObject RandomSeatBet = new SFSObject();
						RandomSeatBet.PutText("seat", str);
						RandomSeatBet.PutInt("bet", curChip);
						RandomBets.AddSFSObject(RandomSeatBet);
					}
				}

				SendRandomBetRequest (section, RandomBets, tripleBetTabIndex, seatBetPlaced, seatRemovalList, req, seatBetPlaced);
			
			}

			catch (Exception e)
			{
				onError(e);
				return RandomBet.NONE;
			}

			// FULL means every chosen seat fit, PARTIAL means at least one bet was built, and NONE
			// means none were.
			if(req<=balance + seatBetPlaced)
				return RandomBet.FULL;
			if(RandomBets.Count>0)
				return RandomBet.PARTIAL;
			return RandomBet.NONE;
		}

		
		/// <summary>
		/// Clears the UISetup on the object named seatNo when it has one. Otherwise "50" to "900"
		/// map to indices 0 to 9 of notResBtns, for example "300" to notResBtns[3]. Any other name
		/// leaves switchId at 0.
		/// </summary>
		void RevertUISelectionSystem(string seatNo)
		{
			if (GameObject.Find (seatNo).GetComponent<UISetup> ()) 
			{
				UISetup UiSetS = GameObject.Find (seatNo).GetComponent<UISetup> ();
				UiSetS.clear ();
			}
			else
			{
				int switchId = 0;
				switch (seatNo) 
				{
				case "50":
					switchId = 0;
					break;
				case "100":
					switchId = 1;
					break;
				case "200":
					switchId = 2;
					break;
				case "300":
					switchId = 3;
					break;
				case "400":
					switchId = 4;
					break;
				case "500":
					switchId = 5;
					break;
				case "600":
					switchId = 6;
					break;
				case "700":
					switchId = 7;
					break;
				case "800":
					switchId = 8;
					break;
				case "900":
					switchId = 9;
					break;
				}

				UISetup UiSetS = notResBtns [switchId].GetComponent<UISetup> ();
				UiSetS.clear ();
			}
		}

		/// <summary>
		/// Shows the total left on a seat after chips are removed. Callers pass the remaining
		/// amount, not the removed one. JEETO three-character seats are found through a tab: the
		/// first digit picks the tab on RightPanel, so "245" resolves to InnerFrame/245 inside tab
		/// 2. Shorter JEETO seats are found by name. The S2W types search under BetContainer, while
		/// GameJJ and the RT types try the single-seat component before the group one. LC12 assumes
		/// a ButtonLC12 is present.
		/// </summary>
		void OnUndo(string seatNo, int chip)
		{
			switch(UIManager.Instance.gameType)
			{
				case UIManager.GameType.JEETO:
					int len = seatNo.Length;
					if (len == 3)
					{
						int tabId = Convert.ToInt32(seatNo.Substring(0, 1));
						tripleNumberPanelSwitch TripleRightPan = GameObject.Find ("RightPanel").GetComponent<tripleNumberPanelSwitch> ();
	
						GameObject Tab = TripleRightPan.GetTabById (tabId);
						UISetup UISetS = Tab.transform.Find ("InnerFrame/" + seatNo).GetComponent<UISetup> ();
						UISetS.OnUndo (chip);
	
					}
					else
					{
						if (GameObject.Find (seatNo).GetComponent<UISetup> ()) {
							UISetup UiSetS = GameObject.Find (seatNo).GetComponent<UISetup> ();
							UiSetS.OnUndo (chip);
						}
					}
				break;
				case UIManager.GameType.DOUBLE_CHANCE_P:
				if (GameObject.Find (seatNo).GetComponent<UISetup> ()) {
					UISetup UiSetS = GameObject.Find (seatNo).GetComponent<UISetup> ();
					UiSetS.OnUndo (chip);
				}
				break;
				case UIManager.GameType.GameS2W_P:
				if (GameObject.Find ("BetContainer/" + seatNo).GetComponent<UISetup> ()) {
					UISetup UiSetS = GameObject.Find ("BetContainer/" + seatNo).GetComponent<UISetup> ();
					UiSetS.OnUndo (chip);
				}
				break;
				case UIManager.GameType.GameS2W2_P:
					if (GameObject.Find ("BetContainer/" + seatNo).GetComponent<UISetup> ()) {
						UISetup UiSetS = GameObject.Find ("BetContainer/" + seatNo).GetComponent<UISetup> ();
						UiSetS.OnUndo (chip);
					}
					break;
				case UIManager.GameType.GameJJ:
					if (GameObject.Find (seatNo).GetComponent<ButtonJJ> ()) {
						ButtonJJ btjj = GameObject.Find (seatNo).GetComponent<ButtonJJ> ();
						btjj.OnUndo (chip);
					} else if (GameObject.Find (seatNo).GetComponent<GroupButtonJJ> ()) {
						GroupButtonJJ gbjj = GameObject.Find (seatNo).GetComponent<GroupButtonJJ> ();
						gbjj.OnUndo (chip);
					}
				break;
				case UIManager.GameType.RT3:
				case UIManager.GameType.RT2:
				case UIManager.GameType.RT1:
					if (GameObject.Find (seatNo).GetComponent<BetButton> ()) {
						BetButton btbutton = GameObject.Find (seatNo).GetComponent<BetButton> ();
						Debug.Log (btbutton.name + " undoButton");
					btbutton.OnUndo(chip);
				    } else if (GameObject.Find (seatNo).GetComponent<ButtonConnecter> ()) {
						ButtonConnecter gbjj = GameObject.Find (seatNo).GetComponent<ButtonConnecter> ();
						Debug.Log (gbjj.seat + " undoButton group " + chip);
						gbjj.OnUndo (chip);
					}
					break;
				case UIManager.GameType.LC12:
					ButtonLC12 btbuttonlc12 = GameObject.Find (seatNo).GetComponent<ButtonLC12> ();
					btbuttonlc12.OnUndo(chip);
				break;
			}
		}

		/// <summary>
		/// Shows the new total chip value on a seat, using the same per-game lookups as OnUndo.
		/// Unless initBet is set, the win label is hidden first. initBet changes the call only for
		/// the S2W and RT3/RT1 buttons, which get the three-argument valueUpdates. GameJJ and LC12
		/// also switch their game's play or bet sprite before updating the button.
		/// </summary>
		void UpdateChipsOnSeat(string seatNo,int chip,bool initBet=false)
		{
			if (!initBet) 
			{
				UIManager.Instance.EnableWinLabel (false);
			}
			switch(UIManager.Instance.gameType)
			{
				case UIManager.GameType.JEETO:
				int len = seatNo.Length;
				if (len == 3)
				{
					int tabId = Convert.ToInt32(seatNo.Substring(0, 1));
					tripleNumberPanelSwitch TripleRightPan = GameObject.Find ("RightPanel").GetComponent<tripleNumberPanelSwitch> ();
					
					GameObject Tab = TripleRightPan.GetTabById (tabId);
					UISetup UISetS = Tab.transform.Find ("InnerFrame/" + seatNo).GetComponent<UISetup> ();
					UISetS.valueUpdates (chip);
					
				}
				else
				{
					if (GameObject.Find (seatNo).GetComponent<UISetup> ()) {
						UISetup UISetS = GameObject.Find (seatNo).GetComponent<UISetup> ();
						UISetS.valueUpdates (chip);
					}
				}
				break;
				case UIManager.GameType.GameS2W_P:
				case UIManager.GameType.GameS2W2_P:
				UISetup UiSetS = GameObject.Find ("BetContainer/" + seatNo).GetComponent<UISetup> ();
				if (UiSetS) {
					if (initBet) {
						UiSetS.valueUpdates (chip, false, initBet);
					} else {
						UiSetS.valueUpdates (chip);
					}
				}
				break;
				case UIManager.GameType.DOUBLE_CHANCE_P:
				if (GameObject.Find (seatNo).GetComponent<UISetup> ()) {
					UISetup UISetS = GameObject.Find (seatNo).GetComponent<UISetup> ();
					UISetS.valueUpdates (chip);
				}
				break;
				case UIManager.GameType.GameJJ:
				UIManager.Instance.game.GetComponent<GameJoker>().SwitchSpritePlayWin(false);
				if (GameObject.Find (seatNo).GetComponent<ButtonJJ> ()) {
					ButtonJJ btjj = GameObject.Find (seatNo).GetComponent<ButtonJJ> ();
					btjj.valueUpdates (chip);
				} else if (GameObject.Find (seatNo).GetComponent<GroupButtonJJ> ()) {
					GroupButtonJJ gbjj = GameObject.Find (seatNo).GetComponent<GroupButtonJJ> ();
					gbjj.valueUpdates (chip);
				}
				break;
				case UIManager.GameType.RT2:
					if (GameObject.Find (seatNo).GetComponent<BetButton> ()) {
						BetButton btbutton = GameObject.Find (seatNo).GetComponent<BetButton> ();
						btbutton.valueUpdates (chip);
					} else if (GameObject.Find (seatNo).GetComponent<ButtonConnecter> ()) {
						ButtonConnecter gbjj = GameObject.Find (seatNo).GetComponent<ButtonConnecter> ();
						gbjj.valueUpdates (chip);
					}
					break;
				case UIManager.GameType.RT3:
				case UIManager.GameType.RT1:
				if (GameObject.Find (seatNo).GetComponent<BetButton> ()) {
					BetButton btbutton = GameObject.Find (seatNo).GetComponent<BetButton> ();
					if (initBet) {
						btbutton.valueUpdates (chip,false, initBet);
					} else {
						btbutton.valueUpdates (chip);
					}
				} else if (GameObject.Find (seatNo).GetComponent<ButtonConnecter> ()) {
					ButtonConnecter gbjj = GameObject.Find (seatNo).GetComponent<ButtonConnecter> ();
					if (initBet) {
						gbjj.valueUpdates (chip,false, initBet);
					} else {
						gbjj.valueUpdates (chip);
					}
				}
				break;
				case UIManager.GameType.LC12:
					UIManager.Instance.game.GetComponent<GameLC12>().SwitchBetButtonSprite();
					ButtonLC12 btbuttonlc12 = GameObject.Find (seatNo).GetComponent<ButtonLC12> ();
					btbuttonlc12.valueUpdates(chip);
				break;
			}
		}

		private void HandleHistory(ISFSObject dt)
		{
		}

		#region  ================Request Methods

		#region Clear Single & Group Bets
		/// <summary>
		/// Builds a "clrsb" request and refunds lastBet locally before touching the bet tables.
		/// When lastBet is positive, the seat's entry in groupBetDict or seatBetDict (chosen by
		/// Group) must already exist, or the dictionary indexer throws. Example: a seat holding 150
		/// with lastBet 50 becomes 100, and OnUndo(seat, 100) redraws it. The entry stays in the
		/// dictionary even when it reaches zero.
		/// </summary>
		public void SendClearSingleBetRequest(int lastBet, string seat, bool Group = false)
		{
				SFSObject dt = new SFSObject();
				dt.PutText("seatno", seat);
				dt.PutInt("lastbet", lastBet);
				dt.PutUtfString ("cmd", "clrsb");
				
				balance = balance + lastBet;
				inPlay = inPlay - lastBet;	
				GameUI.Instance.UpdateBalance(balance);
				GameUI.Instance.UpdateInPlayChips(inPlay);
				
				if (lastBet > 0) 
				{
					int resValue;
					if (Group) {
						resValue = groupBetDict [seat];
						Debug.Log (resValue + " netCHip" + seat + " " + groupBetDict [seat]);
						resValue -= lastBet;
						groupBetDict [seat] = resValue;
						OnUndo (seat, resValue);
					} else {
						resValue = seatBetDict [seat];
						resValue -= lastBet;
						seatBetDict [seat] = resValue;
						OnUndo (seat, resValue);
					}
				}
		}

		/// <summary>
		/// Undoes several bets at once, with the same steps for JEETO, DOUBLE_CHANCE_P, GameJJ,
		/// LC12 and both S2W types. Each bet's amount is taken from its seat in seatBetDict and
		/// added to the refund, then OnUndo redraws the seat with what remains. groupBetDict is not
		/// changed. The RT types fall through the switch and nothing happens. A null or empty array
		/// refunds nothing but still refreshes the balance display and info UI.
		/// </summary>
		public void SendUndoGroupBetRequest (ISFSArray betArray)
		{
			SFSObject dtUndoGrs = new SFSObject ();
			int resValue = 0;
			switch (UIManager.Instance.gameType)
			{
			case UIManager.GameType.JEETO:
				dtUndoGrs.PutSFSArray ("undobets", betArray);
				dtUndoGrs.PutUtfString ("cmd", "clrmb");
				int TotalChips = 0;
				if (betArray != null) 
				{
					if (betArray.Count > 0)
					{
						foreach (SFSObject bet in betArray) 
						{
							int chip = bet.GetInt ("bet");
							string seat = bet.GetText ("seat");
							TotalChips = TotalChips + chip;
							resValue = seatBetDict [seat];
							resValue -= chip;
							seatBetDict [seat] = resValue;
							OnUndo (seat, resValue);
						}

					}
				}
				balance = balance + TotalChips;
				inPlay = inPlay - TotalChips;	
				GameUI.Instance.UpdateBalance(balance);
				GameUI.Instance.UpdateInPlayChips(inPlay);
				GroupBtnScript.RefreshInfoUI();
				// Entries are decremented, not removed, so this count drops to zero only if the
				// dictionary was emptied elsewhere. When it does, the play buttons are disabled.
				if( gameController.seatBetDict.Count<=0 )
				{
					UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR,false);
					UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE,false);
					UIManager.Instance.EnablePlayButton(UIManager.ButtonType.BET,false);
				}
				break;
			case UIManager.GameType.DOUBLE_CHANCE_P:
				dtUndoGrs.PutSFSArray ("undobets", betArray);
				dtUndoGrs.PutUtfString ("cmd", "clrmb");
				TotalChips = 0;
				if (betArray != null) 
				{
					if (betArray.Count > 0)
					{
						foreach (SFSObject bet in betArray) 
						{
							int chip = bet.GetInt ("bet");
							string seat = bet.GetText ("seat");
							TotalChips = TotalChips + chip;
							resValue = seatBetDict [seat];
							resValue -= chip;
							seatBetDict [seat] = resValue;
							OnUndo (seat, resValue);
						}
						
					}
				}
				balance = balance + TotalChips;
				inPlay = inPlay - TotalChips;	
				GameUI.Instance.UpdateBalance(balance);
				GameUI.Instance.UpdateInPlayChips(inPlay);
				GroupBtnScript.RefreshInfoUI();
				if( gameController.seatBetDict.Count<=0 )
				{
					UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR,false);
					UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE,false);
					UIManager.Instance.EnablePlayButton(UIManager.ButtonType.BET,false);
				}
				break;
			case UIManager.GameType.GameS2W_P:
			case UIManager.GameType.GameS2W2_P:
				dtUndoGrs.PutSFSArray ("undobets", betArray);
				dtUndoGrs.PutUtfString ("cmd", "clrmb");
				TotalChips = 0;
				if (betArray != null) 
				{
					if (betArray.Count > 0)
					{
						foreach (SFSObject bet in betArray) 
						{
							int chip = bet.GetInt ("bet");
							string seat = bet.GetText ("seat");
							TotalChips = TotalChips + chip;
							resValue = seatBetDict [seat];
							resValue -= chip;
							seatBetDict [seat] = resValue;
							OnUndo (seat, resValue);
						}
						
					}
				}
				balance = balance + TotalChips;
				inPlay = inPlay - TotalChips;	
				GameUI.Instance.UpdateBalance(balance);
				GameUI.Instance.UpdateInPlayChips(inPlay);
				GroupBtnScript.RefreshInfoUI();
				// The S2W types disable REMOVE in place of the BET button that the other types
				// disable.
				if( seatBetDict.Count<=0 )
				{
					UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR,false);
					UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE,false);
					UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REMOVE,false);
				}
				Debug.Log(seatBetDict.Count + " seatbet" );
				break;
			case UIManager.GameType.GameJJ:
				dtUndoGrs.PutSFSArray ("undobets", betArray);
				dtUndoGrs.PutUtfString ("cmd", "clrmb");
				TotalChips = 0;
				if (betArray != null) 
				{
					if (betArray.Count > 0)
					{
						foreach (SFSObject bet in betArray) 
						{
							int chip = bet.GetInt ("bet");
							string seat = bet.GetText ("seat");
							TotalChips = TotalChips + chip;
							resValue = seatBetDict [seat];
							resValue -= chip;
							seatBetDict [seat] = resValue;
							OnUndo (seat, resValue);
						}
						
					}
				}
				balance = balance + TotalChips;
				inPlay = inPlay - TotalChips;	
				GameUI.Instance.UpdateBalance(balance);
				GameUI.Instance.UpdateInPlayChips(inPlay);
				GroupBtnScript.RefreshInfoUI();
				if( gameController.seatBetDict.Count<=0 )
					{
						UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR,false);
						UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE,false);
						UIManager.Instance.EnablePlayButton(UIManager.ButtonType.BET,false);
					}
				break;
			case UIManager.GameType.LC12:
				dtUndoGrs.PutSFSArray ("undobets", betArray);
				dtUndoGrs.PutUtfString ("cmd", "clrmb");
				TotalChips = 0;
				if (betArray != null) 
				{
					if (betArray.Count > 0)
					{
						foreach (SFSObject bet in betArray) 
						{
							int chip = bet.GetInt ("bet");
							string seat = bet.GetText ("seat");
							TotalChips = TotalChips + chip;
							resValue = seatBetDict [seat];
							resValue -= chip;
							seatBetDict [seat] = resValue;
							OnUndo (seat, resValue);
						}
						
					}
				}
				balance = balance + TotalChips;
				inPlay = inPlay - TotalChips;	
				GameUI.Instance.UpdateBalance(balance);
				GameUI.Instance.UpdateInPlayChips(inPlay);
				GroupBtnScript.RefreshInfoUI();
				if( gameController.seatBetDict.Count<=0 )
				{
					UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR,false);
					UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE,false);
					UIManager.Instance.EnablePlayButton(UIManager.ButtonType.BET,false);
				}
				break;
			}
		}
		#endregion


		#region Double Request
		/// <summary>
		/// Doubles the current bets while playstatus is set, with any exception passed to onError.
		/// First it walks seatBetDict and then groupBetDict, keeping a seat only while the running
		/// total of existing bets stays within balance. Example: balance 300 with seats of 100, 150
		/// and 100 gives totals of 100, 250 and 350, so only the first two are doubled and 250 is
		/// charged.
		/// </summary>
		public void SendDoubleRequest(Action<Exception> onError)
		{
				if (playstatus)
				{
						try
						{
							ValidateDoubleBet();

							ISFSObject dtDouble = new SFSObject ();
							dtDouble.PutUtfString ("cmd", "double");
							
							int chipsReq = 0;
						
							List<string> seatList = new List<string>();
							foreach (var kvp in seatBetDict) 
							{
								chipsReq = chipsReq + kvp.Value;
								if(chipsReq<=balance)
								{
									seatList.Add(kvp.Key);
								}
							}

							foreach (var kvp in groupBetDict) 
							{
								chipsReq = chipsReq + kvp.Value;
								if(chipsReq<=balance)
								{
									seatList.Add(kvp.Key);
								}
							}

						Debug.Log ("chipsRequired after: " + chipsReq);

						
							
						int chipsTotal = 0;
						bool limitExceeded = false;
						foreach (string seat in seatList) 
						{
							bool sectionLimitExceeded = false;

							int Chipvalue = 0;

							// A key present in both dictionaries is read from seatBetDict.
							if (seatBetDict.ContainsKey (seat)) 
							{
								Chipvalue = seatBetDict [seat];
							} 
							else 
							{
								Chipvalue = groupBetDict [seat];
							}
							int doubledChips = Chipvalue * 2;

							Debug.Log ("doubledChips: " + doubledChips + ",tripleBetLimit: " + tripleBetLimit);
							
							// The RT types cap a doubled seat at 50000 and GameJJ at 10000. Other
							// types pick singleBetLimit, doubleBetLimit or tripleBetLimit by the
							// seat name's length of 1, 2 or 3; other lengths have no cap. A seat
							// over its cap is left unchanged and only raises limitExceeded.
							switch (UIManager.Instance.gameType) 
							{
							case UIManager.GameType.RT3:
							case UIManager.GameType.RT2:
							case UIManager.GameType.RT1:
								sectionLimitExceeded = doubledChips > 50000 ? true : false;								
								break;
							case UIManager.GameType.GameJJ:
								sectionLimitExceeded = doubledChips > 10000 ? true : false;
								break;							
							default: 
								switch (seat.Length) {				
								case 1:
									sectionLimitExceeded = doubledChips > singleBetLimit ? true : false;
									break;
								case 2:
									sectionLimitExceeded = doubledChips > doubleBetLimit ? true : false;									
									break;
								case 3:
									sectionLimitExceeded = doubledChips > tripleBetLimit ? true : false;
									break;
								}
								break;
							}

							

							// The added amount equals the seat's old value, so that value is what
							// chipsTotal charges. Where the new value is stored is decided by
							// isGroupKey, not by the dictionary it was read from.
							if (!sectionLimitExceeded) 
							{
								UpdateChipsOnSeat (seat, doubledChips);
								if (isGroupKey (seat)) 
								{
									groupBetDict [seat] = doubledChips;
								} 
								else 
								{
									seatBetDict [seat] = doubledChips;
								}
								chipsTotal = chipsTotal + Chipvalue;
							} 
							else 
							{
								// Set only in this branch, where sectionLimitExceeded is true, so
								// one capped seat keeps the flag set for the rest of the loop.
								limitExceeded = sectionLimitExceeded;
							}
						}

						GameObject game = UIManager.Instance.game;
						if(null!=game)
						{
							Debug.Log("chipsRequired: " + chipsReq + ", balance: " + balance);
							// chipsReq includes the seats that were skipped, so going over balance
							// here means at least one seat was left undoubled. The status messages
							// are shown only when a game object is active.
							if (chipsReq > balance)
							{
								UIManager.Instance.UpdateStatusMsg(Constants.NOT_ENOUGH_POINTS);
								UIManager.Instance.Blink();
							}
							if (limitExceeded)
							{
								UIManager.Instance.UpdateStatusMsg(Constants.MAX_LIMIT_REACHED);
								UIManager.Instance.Blink();
							}
						}

						balance = balance - chipsTotal;
						inPlay = inPlay + chipsTotal;	
						GameUI.Instance.UpdateBalance(balance);
						GameUI.Instance.UpdateInPlayChips(inPlay);

						
							switch(UIManager.Instance.gameType)
							{
							case UIManager.GameType.GameJJ:
								UIManager.Instance.game.GetComponent<GameJoker>().UpdateTotalBalanceGroup();
								break;
							}
						}

						catch (Exception e)
						{
							onError(e);
						}
				}
		}

		/// <summary>
		/// Tells group keys from single seats per game type. For GameJJ the seven listed keys are
		/// groups. For the RT types the strings "0" to "37" are single seats and every other key is
		/// a group. Other game types treat no key as a group.
		/// </summary>
		bool isGroupKey(string key)
		{
			bool isGrouped = false;
			switch (UIManager.Instance.gameType) {
			case UIManager.GameType.GameJJ:
				if (key == "AK" || key == "AQ" || key == "AJ" || key == "AH" || key == "AD" || key == "AC" || key == "AS") {
					isGrouped = true;
				} else {
					isGrouped = false;
				}
				break;			
			case UIManager.GameType.RT3:
			case UIManager.GameType.RT2:
			case UIManager.GameType.RT1:
				if (key == "0" || key == "37" || key == "1" || key == "2" || key == "3" || key == "4" || key == "5" || key == "6" || key == "7" || key == "8" || key == "9" || key == "10" || key == "11" || key == "12" || key == "13" || key == "14" || key == "15" || key == "16" || key == "17" || key == "18" || key == "19" || key == "20" || key == "21" || key == "22" || key == "23" || key == "24" || key == "25" || key == "26" || key == "27" || key == "28" || key == "29" || key == "30" || key == "31" || key == "32" || key == "33" || key == "34" || key == "35" || key == "36") {
					isGrouped = false;
				} else {
					
					isGrouped = true;
				}
				break;
			}
			return isGrouped;
		}
		#endregion

		#region History
		public void SendHistoryRequest()
		{
				HandleHistory(null);
		}

		#endregion 
		
		#region PaySlip
		/// <summary>
		/// Sends a "paySlip" extension request carrying only its command, and only while playstatus
		/// is set.
		/// </summary>
		public void SendPaySlipRequest()
		{
				if (playstatus)
				{

				ISFSObject dt = new SFSObject ();
					dt.PutUtfString ("cmd", "paySlip");
					SFSConnect.Instance.SendExtensionRequest ("paySlip", dt);
				}
		}
		#endregion

		#endregion
	}
}
