/*
 * Turns the bets held in seatBetDict and groupBetDict into SmartFoxServer extension requests,
 * choosing the payload shape from UIManager's current game type. It also applies server-chosen
 * random bets, reflects server bet updates onto seat widgets, clears bets, and disconnects. The
 * methods share balance, inPlay, previousBet, playstatus and BetSent. BetSent acts as a send lock:
 * once SendAllBetRequest has sent a non-empty bet array, further sends are refused until BetSent
 * is reset, except in GameS2W2_P.
 */
using System;
using System.Collections.Generic;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Requests;
using Sfs2X.Util;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using UnityEngine;
using UnityEngine.UI;

namespace Galnevio
{
	public partial class GameController : MonoBehaviour
	{

        #region  UI

     
		/// <summary>
		/// Sends the print bet.
		/// </summary>
		public void SendAllBetRequest(bool printerBet=false) {
			// GameS2W2_P skips the BetSent check, so it can send again after a bet has gone out.
			// Any other game type only logs "bet sent failed" while BetSent is true.
			if((!BetSent)||(UIManager.Instance.gameType.Equals(UIManager.GameType.GameS2W2_P)))//Single No 2 won't need bet lock
			{
				// All cases add to this one array. Its Count afterwards decides BetSent.
				ISFSArray betArray = new SFSArray();
				switch (UIManager.Instance.gameType)
				{
				// These labels and default share one path, so any game type not listed below also
				// sends each seat bet as a flat {seat, bet} object.
				case UIManager.GameType.GameS2W2_P:
				case UIManager.GameType.GameS2W_P:
				case UIManager.GameType.DOUBLE_CHANCE_P:
				case UIManager.GameType.JEETO:
				default:
					// With no seat bets, nothing is sent and the buttons stay unchanged, so
					// BetSent remains false.
					if(seatBetDict.Count>0){
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT,true);
						UIManager.Instance.EnablePlayButton(UIManager.ButtonType.BET,false);
						// previousBet is rebuilt as a copy of the bets being sent. Clearing it
						// first matters because Dictionary.Add throws on a key that is already
						// present.
						previousBet.Clear();
                        foreach (KeyValuePair<string,int> betSet in seatBetDict)
                        {
							previousBet.Add(betSet.Key,betSet.Value);
                        }
						// For example, seatBetDict {"3":10,"7":5} becomes bets
						// [{seat:"3",bet:10},{seat:"7",bet:5}] with cmd "bet".
						foreach (KeyValuePair<string,int> betSet in seatBetDict)
						{
							ISFSObject o = new SFSObject();
							o.PutText("seat",betSet.Key);
							o.PutInt("bet",betSet.Value);
							betArray.AddSFSObject(o);
						}
						ISFSObject dataObj = new SFSObject();
						dataObj.PutSFSArray("bets", betArray);
						dataObj.PutUtfString("cmd", "bet");
						Debug.Log("Sending printer bet");
						SFSConnect.Instance.SendExtensionRequest("PRINTER_BET", dataObj);
					}else{
						Debug.Log("No Bets Found");
					}
					break;
				// GameJJ wraps every bet in a group object holding group_id, a seats array and
				// bet. A send happens if either dictionary has entries, but previousBet and the
				// REPEAT/BET buttons change only when seat bets exist.
				case UIManager.GameType.GameJJ:				
					if(seatBetDict.Count>0 || groupBetDict.Count>0){
						if(seatBetDict.Count>0){
							UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT,true);
							UIManager.Instance.EnablePlayButton(UIManager.ButtonType.BET,false);
							previousBet.Clear();
							foreach (KeyValuePair<string,int> betSet in seatBetDict)
							{
								previousBet.Add(betSet.Key,betSet.Value);
							}
						}
						Debug.Log(seatBetDict.Count+" seat bet count");
						// Each single seat becomes a one-seat group. For example, seat "5" with 20
						// gives {group_id:"GRP1",seats:[{seat:"5"}],bet:20}.
						foreach (KeyValuePair<string,int> betSet in seatBetDict)
						{
							ISFSObject obj = new SFSObject();
							ISFSObject o = new SFSObject();
							ISFSArray temp = new SFSArray();
							Debug.Log(betSet.Key+" seatBet");
							o.PutText("group_id","GRP1");
							obj.PutText("seat",betSet.Key);
							temp.AddSFSObject(obj);
							o.PutSFSArray("seats",temp);
							o.PutInt("bet",betSet.Value);
							betArray.AddSFSObject(o);
						}
						if(groupBetDict.Count>0){
							foreach (KeyValuePair<string,int> betSet in groupBetDict)
							{
								// groupBetDict keys are scene object names. The GroupButtonJJ on
								// the object with that name supplies the seat codes the group
								// covers.
								GroupButtonJJ btn = GameObject.Find(betSet.Key).GetComponent<GroupButtonJJ>();
								ISFSObject o = new SFSObject();
								ISFSArray temp = new SFSArray();
								// The group id is GRP followed by the number of connected seats,
								// so a four-seat button yields "GRP4".
								o.PutText("group_id","GRP"+btn.ConnectButtons.Length);
								foreach (string code in btn.ConnectButtons)
								{
									ISFSObject obj = new SFSObject();
									obj.PutText("seat",code);
									temp.AddSFSObject(obj);
								}
								o.PutSFSArray("seats",temp);
								o.PutInt("bet",betSet.Value);
								betArray.AddSFSObject(o);
							}
						}
						ISFSObject dataObj = new SFSObject();
						dataObj.PutSFSArray("bets", betArray);
						dataObj.PutUtfString("cmd", "bet");
						SFSConnect.Instance.SendExtensionRequest("PRINTER_BET", dataObj);
					}else{
						Debug.Log("No Bets Found");
					}
					break;
				// RT2 builds the same groups as RT1/RT3, but sends even when both dictionaries are
				// empty. It uses extension command "bet" rather than "PRINTER_BET" and leaves
				// previousBet and the play buttons alone.
				case UIManager.GameType.RT2:
						
					foreach (KeyValuePair<string,int> betSet in seatBetDict)
					{
						ISFSObject obj = new SFSObject();
						ISFSObject o = new SFSObject();
						ISFSArray temp = new SFSArray();
						// A straight bet on one seat is a one-seat group with id R_GRP1.
						o.PutText("group_id","R_GRP1");
						obj.PutText("seat",betSet.Key);
						temp.AddSFSObject(obj);
						o.PutSFSArray("seats",temp);
						o.PutInt("bet",betSet.Value);
						betArray.AddSFSObject(o);
					}
					if(groupBetDict.Count>0){
						foreach (KeyValuePair<string,int> betSet in groupBetDict)
						{
							ButtonConnecter btn = GameObject.Find(betSet.Key).GetComponent<ButtonConnecter>();
							ISFSObject o = new SFSObject();
							ISFSArray temp = new SFSArray();								
							// The group id depends on the seat count and on _groupBetTypes. With
							// 12 seats, columns C1–C3 map to R_GRPC12 and rows R1–R3 to R_GRPR12.
							// With 18 seats, halves, colours and parity each get their own id. Any
							// other count gives R_GRP plus the count, so a 2-seat button becomes
							// R_GRP2. A 12- or 18-seat button whose type is not listed gets no
							// group_id key.
							if(btn.ConnectButtons.Length==12){
								if(btn._groupBetTypes==ButtonConnecter.GroupBetType.C1||btn._groupBetTypes==ButtonConnecter.GroupBetType.C2||btn._groupBetTypes==ButtonConnecter.GroupBetType.C3){
									o.PutText("group_id","R_GRPC12");
								}else if(btn._groupBetTypes==ButtonConnecter.GroupBetType.R1||btn._groupBetTypes==ButtonConnecter.GroupBetType.R2||btn._groupBetTypes==ButtonConnecter.GroupBetType.R3){
									o.PutText("group_id","R_GRPR12");
								}
							}else if(btn.ConnectButtons.Length==18){
								if(btn._groupBetTypes==ButtonConnecter.GroupBetType.FH){
									o.PutText("group_id","R_GRP1-18");
								}else if(btn._groupBetTypes==ButtonConnecter.GroupBetType.SH){
									o.PutText("group_id","R_GRP19-36");
								}else if(btn._groupBetTypes==ButtonConnecter.GroupBetType.RED){
									o.PutText("group_id","R_GRPR");
								}else if(btn._groupBetTypes==ButtonConnecter.GroupBetType.BLACK){
									o.PutText("group_id","R_GRPB");
								}else if(btn._groupBetTypes==ButtonConnecter.GroupBetType.ODD){
									o.PutText("group_id","R_GRPO");
								}else if(btn._groupBetTypes==ButtonConnecter.GroupBetType.EVEN){
									o.PutText("group_id","R_GRPE");
								}
							}else{
								o.PutText("group_id","R_GRP"+btn.ConnectButtons.Length);
							}
							Debug.Log(o.GetText("group_id"));
							// The seats array lists every connected code in the button's own
							// order, whatever group id was chosen.
							foreach (string code in btn.ConnectButtons)
							{
								ISFSObject obj = new SFSObject();
								obj.PutText("seat",code);
								temp.AddSFSObject(obj);
							}
							o.PutSFSArray("seats",temp);
							o.PutInt("bet",betSet.Value);
							Debug.Log(o.GetInt("bet"));
							betArray.AddSFSObject(o);
						}
					}
					// The payload carries cmd "bet" alongside the bets array, matching the other
					// cases.
					ISFSObject dataObj3 = new SFSObject();
					dataObj3.PutSFSArray("bets", betArray);
					dataObj3.PutUtfString("cmd", "bet");
					SFSConnect.Instance.SendExtensionRequest("bet", dataObj3);
					break;
				// RT3 and RT1 use the same group construction as RT2. They send only when at least
				// one dictionary has entries, and always under PRINTER_BET.
				case UIManager.GameType.RT3:
				case UIManager.GameType.RT1:
					if(groupBetDict.Count>0||seatBetDict.Count>0){
						foreach (KeyValuePair<string,int> betSet in seatBetDict)
						{
							ISFSObject obj = new SFSObject();
							ISFSObject o = new SFSObject();
							ISFSArray temp = new SFSArray();
							o.PutText("group_id","R_GRP1");
							obj.PutText("seat",betSet.Key);
							temp.AddSFSObject(obj);
							o.PutSFSArray("seats",temp);
							o.PutInt("bet",betSet.Value);
							betArray.AddSFSObject(o);
						}
						// Group bets are added after all straight bets, so the server receives the
						// single-seat groups first.
						if(groupBetDict.Count>0){
							foreach (KeyValuePair<string,int> betSet in groupBetDict)
							{
								ButtonConnecter btn = GameObject.Find(betSet.Key).GetComponent<ButtonConnecter>();
								ISFSObject o = new SFSObject();
								ISFSArray temp = new SFSArray();								
								if(btn.ConnectButtons.Length==12){
									if(btn._groupBetTypes==ButtonConnecter.GroupBetType.C1||btn._groupBetTypes==ButtonConnecter.GroupBetType.C2||btn._groupBetTypes==ButtonConnecter.GroupBetType.C3){
										o.PutText("group_id","R_GRPC12");
									}else if(btn._groupBetTypes==ButtonConnecter.GroupBetType.R1||btn._groupBetTypes==ButtonConnecter.GroupBetType.R2||btn._groupBetTypes==ButtonConnecter.GroupBetType.R3){
										o.PutText("group_id","R_GRPR12");
									}
								}else if(btn.ConnectButtons.Length==18){
									if(btn._groupBetTypes==ButtonConnecter.GroupBetType.FH){
										o.PutText("group_id","R_GRP1-18");
									}else if(btn._groupBetTypes==ButtonConnecter.GroupBetType.SH){
										o.PutText("group_id","R_GRP19-36");
									}else if(btn._groupBetTypes==ButtonConnecter.GroupBetType.RED){
										o.PutText("group_id","R_GRPR");
									}else if(btn._groupBetTypes==ButtonConnecter.GroupBetType.BLACK){
										o.PutText("group_id","R_GRPB");
									}else if(btn._groupBetTypes==ButtonConnecter.GroupBetType.ODD){
										o.PutText("group_id","R_GRPO");
									}else if(btn._groupBetTypes==ButtonConnecter.GroupBetType.EVEN){
										o.PutText("group_id","R_GRPE");
									}
								}else{
									o.PutText("group_id","R_GRP"+btn.ConnectButtons.Length);
								}
								foreach (string code in btn.ConnectButtons)
								{
									ISFSObject obj = new SFSObject();
									obj.PutText("seat",code);
									temp.AddSFSObject(obj);
								}
								o.PutSFSArray("seats",temp);
								o.PutInt("bet",betSet.Value);           
								betArray.AddSFSObject(o);
							}
						}
						ISFSObject dataObj1 = new SFSObject();
						dataObj1.PutSFSArray("bets", betArray);
						dataObj1.PutUtfString("cmd", "bet");
						SFSConnect.Instance.SendExtensionRequest("PRINTER_BET", dataObj1);
						Debug.Log("Printer bet");
					}else{
						Debug.Log("No Bets Found");
					}
					break;
				// LC12 sends seat bets as GRP1 groups like GameJJ, but ignores groupBetDict and
				// sends even when seatBetDict is empty.
				case UIManager.GameType.LC12:
					if(seatBetDict.Count>0){
						UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT,true);
						UIManager.Instance.EnablePlayButton(UIManager.ButtonType.BET,false);
						previousBet.Clear();
						foreach (KeyValuePair<string,int> betSet in seatBetDict)
						{
							previousBet.Add(betSet.Key,betSet.Value);
						}
					}
					Debug.Log(seatBetDict.Count+" seat bet count");
					foreach (KeyValuePair<string,int> betSet in seatBetDict)
					{
						ISFSObject obj = new SFSObject();
						ISFSObject o = new SFSObject();
						ISFSArray temp = new SFSArray();
						Debug.Log(betSet.Key+" seatBet");
						o.PutText("group_id","GRP1");
						obj.PutText("seat",betSet.Key);
						temp.AddSFSObject(obj);
						o.PutSFSArray("seats",temp);
						o.PutInt("bet",betSet.Value);
						betArray.AddSFSObject(o);
					}
					ISFSObject dataObj2 = new SFSObject();
					dataObj2.PutSFSArray("bets", betArray);
					dataObj2.PutUtfString("cmd", "bet");
					SFSConnect.Instance.SendExtensionRequest("PRINTER_BET", dataObj2);				
				break;
			}				
				// BetSent becomes true only if something was added. An empty send (possible for
				// RT2 and LC12) leaves it false, so a later call may send again.
				BetSent  = betArray.Count > 0;
			}else{
				Debug.Log("bet sent failed");
			}			
		}		
		
		/// <summary>
		/// Sends the random bet request.
		/// </summary>
		/// <param name="section">Section.</param>
		/// <param name="betArray">Bet array.</param>
		/// <param name="tripleBetTabIndex">Triple bet tab index.</param>
		/// <param name="prevRandBets">Previous random bets.</param>
		/// <param name="prevBetSeatList">Previous bet seat list.</param>
		/// <param name="reqChips">Req chips.</param>
		/// <param name="prevBet">PrevBet.</param>
		public void SendRandomBetRequest(int section,ISFSArray betArray,int tripleBetTabIndex, int prevRandBets, List<string> prevBetSeatList,int reqChips, int prevBet)
		{
			// Nothing at all happens unless playstatus is true.
			if(playstatus)
			{
				// Before new random bets are applied, the seats from the previous random set are
				// removed from seatBetDict and their chip display reset to zero. This keeps old
				// random bets from staying alongside the new ones.
				if(betArray!=null && betArray.Count>0)
				{				
					foreach (string seat in prevBetSeatList)
					{
						seatBetDict.Remove (seat);					
						UpdateChipsOnSeat(seat, 0,false);
					}
				}
				ISFSObject dataObj = new SFSObject();
				dataObj.PutSFSArray("bets",betArray);
				dataObj.PutInt("section",section);
				dataObj.PutInt("tab_index",tripleBetTabIndex);
				dataObj.PutUtfString("cmd","randomBet");
				// The previous random total is refunded from inPlay to balance first; accepted new
				// bets are deducted below. For example, balance 100, inPlay 20, prevRandBets 20
				// and accepted bets of 30 end at balance 90, inPlay 30.
				balance+=prevRandBets;
				inPlay -= prevRandBets;
				int bet = 0;
				bool maxLimitHit = false;
				if( betArray!=null && betArray.Count>0)
				{
					foreach (SFSObject o in betArray)
					{
						bool limitCheck = false;
						int tmpBet = o.GetInt("bet");
						string seat = o.GetText("seat");
						// The seat string's length picks the limit: one character uses the single
						// limit, two the double and three the triple. Any other length is accepted
						// without a limit check.
						switch (seat.Length)
						{
						case 1:
							if (tmpBet > singleBetLimit)
							{
								limitCheck = true;
							}
							break;
						case 2:
							if (tmpBet > doubleBetLimit)
							{
								limitCheck = true;
							}
							break;
						case 3:
							if (tmpBet > tripleBetLimit)
							{
								limitCheck = true;
							}
							break;
						}
						
						// A bet over its limit is skipped entirely: it is not recorded, shown or
						// charged. Only true is ever assigned to maxLimitHit, so one rejection is
						// enough to trigger the message.
						if (!limitCheck)
						{
							seatBetDict[seat] = tmpBet;
							UpdateChipsOnSeat (seat,tmpBet,false);
							bet+=tmpBet;
						}
						else{
							maxLimitHit = limitCheck;
						}
						
					}
				}
				// Only the bets that passed the limit check reach balance and inPlay, and both
				// displays are refreshed from these fields.
				balance-=bet;
				inPlay += bet;
				GameUI.Instance.UpdateBalance(balance);
				GameUI.Instance.UpdateInPlayChips(inPlay);

				GameObject game = UIManager.Instance.game;
				// The max-limit message and blink appear only while a game object is loaded.
				if(game!=null && maxLimitHit){
					UIManager.Instance.UpdateStatusMsg(Constants.MAX_LIMIT_REACHED);
					UIManager.Instance.Blink();
				}
			}	
		}
		
		/// <summary>
		/// Applies a server-sent bet for one seat. balance is overwritten with the server's value,
		/// and the in-play display uses the server's inplay without changing the inPlay field.
		/// seatBetDict records the bet, replacing any earlier value for that seat.
		/// </summary>
		public void uiUpdate(ISFSObject dt)
		{
			int bet = dt.GetInt("bet");
			int section = dt.GetInt("section");
			string seatno = dt.GetText ("seatno");
			balance = dt.GetInt ("balance");
			GameUI.Instance.UpdateBalance (balance);
			GameUI.Instance.UpdateInPlayChips (dt.GetInt ("inplay"));
			seatBetDict[seatno] = bet;
			int seatLen = seatno.Length;
			// Three-character seats sit on tabbed panels under RightPanel, and the first digit
			// picks the tab. For example, seat "427" uses tab 4 and the child InnerFrame/427.
			if (seatLen == 3)
			{
				
				string num =Convert.ToString((Math.Floor(Convert.ToInt32(seatno)/100f)*100) );
				int key = Convert.ToInt32(seatno.Substring(0,1));
				tripleNumberPanelSwitch tabRef = GameObject.Find("RightPanel").GetComponent<tripleNumberPanelSwitch>();
				GameObject panel = tabRef.GetTabById(key);
				UISetup ui = panel.transform.Find("InnerFrame/"+seatno).GetComponent<UISetup>();
				ui.valueUpdates(bet,false,false);
			}
			else
			{
				// For shorter seats, the object named after the seat is updated only if it carries
				// a UISetup component.
				if (GameObject.Find(seatno).GetComponent<UISetup> ())
				{
					UISetup ui = GameObject.Find(seatno).GetComponent<UISetup>();
					ui.valueUpdates(bet,false,false);
				}
			}
		}
        

        
		/// <summary>
		/// Sends the clear status.
		/// </summary>
		/// <param name="betClr">If set to <c>true</c> bet clear.</param>
		public void SendClearRequest(bool betClr=false)
		{
			// Each listed game type clears only while playstatus is true. Unlisted game types do
			// nothing.
			switch (UIManager.Instance.gameType)
			{
			case UIManager.GameType.JEETO:
				if(playstatus)
				{
					ISFSObject payload = new SFSObject();
					payload.PutUtfString("cmd", "clear");
					// With betClr, inPlay is zeroed without going back to balance. Without it,
					// inPlay is refunded first. For example, balance 80 and inPlay 20 end at 80/0
					// when betClr is true and 100/0 when it is false.
					if(betClr)
					{
						inPlay = 0;
						GameUI.Instance.UpdateInPlayChips(inPlay);
						GameUI.Instance.UpdateBalance(balance);
					}
					else
					{
						balance += inPlay;
						inPlay = 0 ;
						GameUI.Instance.UpdateInPlayChips(inPlay);
						GameUI.Instance.UpdateBalance(balance);
					}
					Clear(false, false);
				}
				break;
			case UIManager.GameType.GameS2W_P:
			case UIManager.GameType.GameS2W2_P:
				if(playstatus)
				{
					ISFSObject payload = new SFSObject();
					payload.PutUtfString("cmd", "clear");
					if(betClr)
					{
						inPlay = 0;
						GameUI.Instance.UpdateInPlayChips(inPlay);
						GameUI.Instance.UpdateBalance(balance);
					}
					else
					{
						balance += inPlay;
						inPlay = 0 ;
						GameUI.Instance.UpdateInPlayChips(inPlay);
						GameUI.Instance.UpdateBalance(balance);
					}
					Clear(false, false);					
				}
				break;
			case UIManager.GameType.DOUBLE_CHANCE_P:
				if(playstatus)
				{
					ISFSObject payload = new SFSObject();
					payload.PutUtfString("cmd", "clear");
					if(betClr)
					{
						inPlay = 0;
						GameUI.Instance.UpdateInPlayChips(inPlay);
						GameUI.Instance.UpdateBalance(balance);
					}
					else
					{
						balance += inPlay;
						inPlay = 0 ;
						GameUI.Instance.UpdateInPlayChips(inPlay);
						GameUI.Instance.UpdateBalance(balance);
					}
					Clear(false, false);					
				}
				break;
			case UIManager.GameType.GameJJ:
				if(playstatus)
				{
					ISFSObject payload = new SFSObject();
					payload.PutUtfString("cmd", "clear");
					if(betClr)
					{
						inPlay = 0;
						GameUI.Instance.UpdateInPlayChips(inPlay);
						GameUI.Instance.UpdateBalance(balance);
						// GameJJ also resets its group button values through the GameJoker
						// component on the active game object, in both branches.
						UIManager.Instance.game.GetComponent<GameJoker>().ClearGroupButtonValue();
					}
					else
					{
						balance += inPlay;
						inPlay = 0 ;
						GameUI.Instance.UpdateInPlayChips(inPlay);
						GameUI.Instance.UpdateBalance(balance);
						UIManager.Instance.game.GetComponent<GameJoker>().ClearGroupButtonValue();
					}
					Clear(false, false);
				}
				break;
			// The roulette types always refund inPlay to balance and ignore betClr.
			case UIManager.GameType.RT3:
			case UIManager.GameType.RT2:
			case UIManager.GameType.RT1:
				if(playstatus)
				{
					ISFSObject payload = new SFSObject();
					payload.PutUtfString("cmd", "clear");
					balance += inPlay;
					inPlay = 0 ;
					GameUI.Instance.UpdateInPlayChips(inPlay);
					GameUI.Instance.UpdateBalance(balance);
					Clear(false, false);
				}
				break;

			// LC12 follows GameJJ's pattern, resetting group values through GameLC12 instead.
			case UIManager.GameType.LC12:
					if(playstatus)
					{
						ISFSObject payload = new SFSObject();
						payload.PutUtfString("cmd", "clear");
						if(betClr)
						{
						inPlay = 0;
						GameUI.Instance.UpdateInPlayChips(inPlay);
						GameUI.Instance.UpdateBalance(balance);
						UIManager.Instance.game.GetComponent<GameLC12>().ClearGroupButtonValue();
						}
						else
						{
						balance += inPlay;
						inPlay = 0 ;
						GameUI.Instance.UpdateInPlayChips(inPlay);
						GameUI.Instance.UpdateBalance(balance);
						UIManager.Instance.game.GetComponent<GameLC12>().ClearGroupButtonValue();
						}
						Clear(false, false);
					}
					break;
			}			
		}
		#endregion
		#region  Call-backs
		
		/// <summary>
		/// Raises the user leave room event.
		/// </summary>
		/// <param name="evt">Evt.</param>
		private void OnUserLeaveRoom(BaseEvent evt)
		{
			// Only logs the event; room and seat state are left as they are.
			Debug.Log("OnUserLeaveRoom");
		}
		#endregion
		#region  Client-actions
		
		/// <summary>
		/// Disconnect this instance.
		/// </summary>
		public void Disconnect()
		{
			Debug.Log("player ------------ Disconnect"); 
			// Listeners are removed before the connection shutdown is requested through
			// SFSConnect's OnApplicationQuit.
			RemoveListener();
			SFSConnect.Instance.OnApplicationQuit();
		}
		
		/// <summary>
		/// Raises the application quit event.
		/// </summary>
		void OnApplicationQuit()
		{
			// Unity calls this when the application quits. Unlike Disconnect, it forwards to
			// SFSConnect without removing listeners first.
			SFSConnect.Instance.OnApplicationQuit();			
		}
		#endregion
	}
}
