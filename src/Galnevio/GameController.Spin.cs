/*
 * Turns a drawn result string into the spin, result and win sequence for whichever game variant
 * UIManager.Instance.gameType names. StartWheelRotation parses the string into single digits or
 * one whole number and hands them to the wheels, giving each SpinWheelnew its drawnNumber before
 * calling startRotation. For some variants it also updates unClaimedAmount, allowBetting,
 * betClaimed and the status message, then starts the Highlight coroutine. Highlight waits fixed
 * delays per variant before showing highlights, calling HighlightWonNumber, enabling the win label
 * and showing spin history. showResultTxt prepares the result label and starts res or resJJ; all
 * three switch on gameType, and StartCoroutine runs Highlight up to its first yield at once, so
 * its branch is chosen in the same frame as the spin.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;


namespace Galnevio
{
	public partial class GameController : MonoBehaviour
	{
		/// <summary>
		/// Starts one round's spin for the current variant; luckyNo's expected shape differs per
		/// case (three digits, two digits or one whole number), and single, doubleW and triple are
		/// only passed on to HighlightWonNumber through Highlight.
		/// </summary>
		public void StartWheelRotation (string luckyNo, int totalWon, int single, int doubleW, int triple)
		{
			UIManager uiCtrl = UIManager.Instance;
			switch (UIManager.Instance.gameType) {
			case UIManager.GameType.JEETO:

				GameObject nextSpinWheel = uiCtrl.game.GetComponent<Game> ().spinWheelCtrl;
				SpinWheelnew nextInnerWheel = uiCtrl.game.GetComponent<Game> ().spinScriptCS;
				GameObject nextSpinWheel2 = uiCtrl.game.GetComponent<Game> ().spinWheelCtrl2;
				SpinWheelnew nextInnerWheel2 = uiCtrl.game.GetComponent<Game> ().spinScriptCS2;
				GameObject nextSpinWheel3 = uiCtrl.game.GetComponent<Game> ().spinWheelCtrl3;
				SpinWheelnew nextInnerWheel3 = uiCtrl.game.GetComponent<Game> ().spinScriptCS3;

				uiCtrl.wheel.GetComponent<Wheel> ().CancelTweens ();
				int num1, num2, num3;
				string WinningNum1;
				// Each wheel takes one character, so "472" gives num1 = 4, num2 = 7, num3 = 2; a
				// string shorter than three characters makes Substring throw
				// ArgumentOutOfRangeException, and a non-digit makes int.Parse throw
				// FormatException.
				WinningNum1 = luckyNo.Substring(0,1);
				num1 = int.Parse(WinningNum1);
				WinningNum1 = luckyNo.Substring (1, 1);
				num2 = int.Parse (WinningNum1);
				WinningNum1 = luckyNo.Substring(2,1);
				num3 = int.Parse(WinningNum1);

				wheelSpinSound.Play ();
				uiCtrl.GetResultTxt ().text = " ";

				nextInnerWheel.drawnNumber = num1;
				nextInnerWheel2.drawnNumber = num2;
				nextInnerWheel3.drawnNumber = num3;
				// showResultTxt runs before the wheels start; in this variant it hides the result
				// label and writes the number into it, so the label is filled but not visible
				// while the wheels turn.
				showResultTxt (luckyNo, totalWon, powerSpinValue);
				// The second argument pairs the wheels with 1, 2 and 3 in the same order as the
				// digit positions.
				nextInnerWheel.startRotation (num1.ToString (), 1);
				nextInnerWheel2.startRotation (num2.ToString (), 2);
				nextInnerWheel3.startRotation (num3.ToString (), 3);

				// wheelAnimToggle is flipped once per spin in every case except LC12.
				wheelAnimToggle = !wheelAnimToggle;

				if (uiCtrl.game != null && uiCtrl.gameType == UIManager.GameType.JEETO) {
					uiCtrl.wheel.GetComponent<Wheel> ().StartCenterWheelRotation ("twoxthreexanim_g2");
				}

				// The digits are passed as separate strings; Highlight joins them again as outer +
				// mid + inner, so "472" reaches HighlightWonNumber unchanged.
				StartCoroutine (Highlight (num1.ToString (), num2.ToString (), num3.ToString (), totalWon, single, doubleW, triple));
				break;
			case UIManager.GameType.GameS2W2_P:
				nextSpinWheel3 = uiCtrl.game.GetComponent<GameSpin2> ().spinWheelCtrl3;
				nextInnerWheel3 = uiCtrl.game.GetComponent<GameSpin2> ().spinScriptCS3;

				// The status message depends only on whether any seat or group bet is recorded for
				// this round.
				if (seatBetDict.Count > 0 || groupBetDict.Count > 0) {
					uiCtrl.UpdateStatusMsg (Constants.REAL_GAME);
				} else {
					uiCtrl.UpdateStatusMsg (Constants.FOR_AMUSE_ONLY);
				}

				uiCtrl.wheel.GetComponent<WheelSTW> ().CancelTweens ();
				// A win is stored as unclaimed, and betting is switched off until the win is
				// taken; within this file, only the losing branch of Highlight sets allowBetting
				// back to true.
				unClaimedAmount = totalWon;
				if (totalWon > 0) {
					allowBetting = false;
					betClaimed = false;
				}

				string WinningNumS;
				WinningNumS = luckyNo;

				int numS1, numS2, numS3;
				// The whole string is parsed as one number, so all three values are equal and
				// leading zeros are dropped: "07" becomes 7, and Highlight later joins the three
				// copies into "777".
				numS1 = int.Parse (WinningNumS);
				numS2 = int.Parse (WinningNumS);
				numS3 = int.Parse (WinningNumS);
				wheelSpinSound.Play ();
				uiCtrl.GetResultTxt ().text = string.Empty;

				// Only the third wheel spins in this variant.
				nextInnerWheel3.drawnNumber = numS3;
				showResultTxt (WinningNumS, totalWon, powerSpinValue);
				nextInnerWheel3.startRotation (numS3.ToString (), 3);
				wheelAnimToggle = !wheelAnimToggle;

				if (uiCtrl.game != null) {
					uiCtrl.wheel.GetComponent<WheelSTW> ().StartCenterWheelRotation ("2xAnim");
				}

				StartCoroutine (Highlight (numS1.ToString (), numS2.ToString (), numS3.ToString (), totalWon, single, doubleW, triple));
				break;
			case UIManager.GameType.GameS2W_P:
				nextSpinWheel3 = uiCtrl.game.GetComponent<GameSpinPrint> ().spinWheelCtrl3;
				nextInnerWheel3 = uiCtrl.game.GetComponent<GameSpinPrint> ().spinScriptCS3;

				if (seatBetDict.Count > 0 || groupBetDict.Count > 0) {
					uiCtrl.UpdateStatusMsg (Constants.REAL_GAME);
				} else {
					uiCtrl.UpdateStatusMsg (Constants.FOR_AMUSE_ONLY);
				}

				uiCtrl.wheel.GetComponent<WheelSTW> ().CancelTweens ();
					unClaimedAmount = totalWon;
				if (totalWon > 0) {
					allowBetting = false;
					betClaimed = false;
				}

				string WinningNum;
				WinningNum = luckyNo;

				int num1S, num2S, num3S;
				// As in the variant above, the whole luckyNo becomes one number copied three
				// times, and only the third wheel is driven with it.
				num1S = int.Parse (WinningNum);
				num2S = int.Parse (WinningNum);
				num3S = int.Parse (WinningNum);

			
				wheelSpinSound.Play ();

				uiCtrl.GetResultTxt ().text = string.Empty;

				nextInnerWheel3.drawnNumber = num3S;
				showResultTxt (WinningNum, totalWon, powerSpinValue);

				nextInnerWheel3.startRotation (num3S.ToString (), 3);
				wheelAnimToggle = !wheelAnimToggle;

				if (uiCtrl.game != null) {
					uiCtrl.wheel.GetComponent<WheelSTW> ().StartCenterWheelRotation ("FunCentre");
				}

				StartCoroutine (Highlight (num1S.ToString (), num2S.ToString (), num3S.ToString (), totalWon, single, doubleW, triple));
				break;
			case UIManager.GameType.DOUBLE_CHANCE_P:
				nextSpinWheel2 = uiCtrl.game.GetComponent<GameDC> ().spinWheelCtrl2;
				nextInnerWheel2 = uiCtrl.game.GetComponent<GameDC> ().spinScriptCS2;
				nextSpinWheel3 = uiCtrl.game.GetComponent<GameDC> ().spinWheelCtrl3;
				nextInnerWheel3 = uiCtrl.game.GetComponent<GameDC> ().spinScriptCS3;

				uiCtrl.wheel.GetComponent<Wheel> ().CancelTweens ();
				string SpinLabel;
				int  numDC1, numDC2, numDC3;
				// Only the first two characters are read, and only wheels 2 and 3 spin: for "58",
				// numDC2 = 5 drives wheel 2 and numDC3 = 8 drives wheel 3.
				SpinLabel = luckyNo.Substring(0,1);
				numDC1 = int.Parse (SpinLabel);
				SpinLabel = luckyNo.Substring (0, 1);
				numDC2 = int.Parse (SpinLabel);
				SpinLabel = luckyNo.Substring(1,1);
				numDC3 = int.Parse (SpinLabel);

				wheelSpinSound.Play ();
				uiCtrl.GetResultTxt ().text = string.Empty;

				nextInnerWheel2.drawnNumber = numDC2;
				nextInnerWheel3.drawnNumber = numDC3;
				showResultTxt (luckyNo, totalWon, powerSpinValue);
				nextInnerWheel2.startRotation (numDC2.ToString (), 2);
				nextInnerWheel3.startRotation (numDC3.ToString (), 3);

				wheelAnimToggle = !wheelAnimToggle;

				uiCtrl.wheel.GetComponent<Wheel> ().StartCenterWheelRotation ("2xAnim");

				StartCoroutine (Highlight (numDC1.ToString (), numDC2.ToString (), numDC3.ToString (), totalWon, single, doubleW, triple));
				break;
			case UIManager.GameType.GameJJ:
				nextSpinWheel = uiCtrl.game.GetComponent<GameJoker> ().spinWheelCtrl0;
				nextInnerWheel = uiCtrl.game.GetComponent<GameJoker> ().spinScriptCS0;
				nextSpinWheel2 = uiCtrl.game.GetComponent<GameJoker> ().spinWheelCtrl1;
				nextInnerWheel2 = uiCtrl.game.GetComponent<GameJoker> ().spinScriptCS1;

				uiCtrl.wheel.GetComponent<WheelJJ> ().CancelTweens ();
				Debug.Log (luckyNo +" : lucky number");
				// Reads the first two digits; for "74", num1 = 7 and num2 = 4 before they are
				// reduced below.
				SpinLabel = luckyNo.Substring(0,1);
				num1 = int.Parse (SpinLabel);
				SpinLabel = luckyNo.Substring (1, 1);
				num2 = int.Parse (SpinLabel);
				SpinLabel = luckyNo.Substring(1,1);
				num3 = int.Parse (SpinLabel);

				wheelSpinSound.Play ();

				// Clears the joker result text; it is filled again later through Highlight,
				// showResultTxt and resJJ.
				uiCtrl.GetJokerResult (string.Empty);

				// Reduces the first digit to its remainder after dividing by 3, giving 0, 1 or 2;
				// 7 becomes 1.
				switch (num1) 
				{
				case 0:
				case 3:
				case 6:
				case 9:
					num1 = 0;
					break;
				case 1:
				case 4:
				case 7:
					num1 = 1;
					break;
				case 2:
				case 5:
				case 8:
					num1 = 2;
					break;
				}

				// Reduces the second digit to its remainder after dividing by 4, giving 0 to 3; 4
				// becomes 0.
				switch (num2) 
				{
				case 0:
				case 4:
				case 8:
					num2 = 0;
					break;
				case 1:
				case 5:
				case 9:
					num2 = 1;
					break;
				case 2:
				case 6:
					num2 = 2;
					break;
				case 3:
				case 7:
					num2 = 3;
					break;
				}

				// drawnNumber keeps the raw digits while startRotation gets the reduced values, so
				// "74" sets drawnNumber 7 and 4 but starts the rotations with "1" and "0".
				nextInnerWheel.drawnNumber = int.Parse (luckyNo.Substring (0, 1));
				nextInnerWheel2.drawnNumber = int.Parse (luckyNo.Substring (1, 1));
				nextInnerWheel.startRotation (num1.ToString (), 1);
				nextInnerWheel2.startRotation (num2.ToString (), 2);

				wheelAnimToggle = !wheelAnimToggle;

				if (uiCtrl.game != null) {
					uiCtrl.wheel.GetComponent<WheelJJ> ().StartCenterWheelRotation ("2xAnim");
				}

				// The whole luckyNo is passed as outer with empty mid and inner, so Highlight's
				// concatenations give back luckyNo itself.
				StartCoroutine (Highlight (luckyNo, string.Empty, string.Empty, totalWon, single, doubleW, triple));
				break;
			case UIManager.GameType.RT1:
				string WinningNumberR = luckyNo;
				// "00" is rewritten as "37" so it parses to a number distinct from "0";
				// showResultTxt turns 37 back into "00" for display and colour lookup.
				if (WinningNumberR == "00") {
					WinningNumberR = "37";
				}
				int SpinLabelR;

				SpinLabelR = int.Parse (WinningNumberR);

				unClaimedAmount = totalWon;
				if (totalWon > 0) {
					allowBetting = false;
					betClaimed = false;
				}
				if (seatBetDict.Count > 0 || groupBetDict.Count > 0) {
					uiCtrl.UpdateStatusMsg (Constants.REAL_GAME);
				} else {
					uiCtrl.UpdateStatusMsg (Constants.FOR_AMUSE_ONLY);
				}

				// WheelR1 receives the raw luckyNo, so it still sees "00" where the other calls
				// here see "37".
				uiCtrl.wheel.GetComponent<WheelR1> ().SpinWheel (luckyNo, totalWon);

				wheelSpinSound.Play ();
				Debug.Log ("wheelSpinning");
				uiCtrl.GetResultTxt ().text = " ";
				showResultTxt (WinningNumberR, totalWon, powerSpinValue);
				uiCtrl.game.GetComponent<GameR> ().pillerAnim.Play ("Knob1");
				wheelAnimToggle = !wheelAnimToggle;

				StartCoroutine (Highlight (SpinLabelR.ToString (), string.Empty, string.Empty, totalWon, single, doubleW, triple));
				break;
			case UIManager.GameType.RT2:
				string WinningNumberR2 = luckyNo;
				if (WinningNumberR2 == "00") {
					WinningNumberR2 = "37";
				}
				int SpinLabelR2;

				SpinLabelR2 = int.Parse (WinningNumberR2);
				SpinWheelnew spinScript = uiCtrl.game.GetComponent<GameR2> ().spinScriptCS;

				wheelSpinSound.Play ();
				spinScript.drawnNumber = SpinLabelR2;
				// Both the inner SpinWheelnew and the second wheel get the parsed number, which is
				// 37 when luckyNo was "00".
				spinScript.startRotation (SpinLabelR2.ToString (), 1);

				uiCtrl.game.GetComponent<GameR2>().secondSpinWheel.StartSpin(SpinLabelR2);
				uiCtrl.wheel.GetComponent<WheelR2> ().SpinWheel (luckyNo, totalWon);
				wheelSpinSound.Play ();
				Debug.Log ("wheelSpinning");
				showResultTxt (WinningNumberR2, totalWon, powerSpinValue);
				wheelAnimToggle = !wheelAnimToggle;

				StartCoroutine (Highlight (SpinLabelR2.ToString (), string.Empty, string.Empty, totalWon, single, doubleW, triple));
				break;
			
		
			case UIManager.GameType.RT3:
				string WinningNumberR3 = luckyNo;
				if (WinningNumberR3 == "00") {
					WinningNumberR3 = "37";
				}
				int SpinLabelR3;
				SpinLabelR3 = int.Parse (WinningNumberR3);

				unClaimedAmount = totalWon;
				if (totalWon > 0) {
					allowBetting = false;
					betClaimed = false;
				}
				if (seatBetDict.Count > 0 || groupBetDict.Count > 0) {
					// Uses different status constants from the other variants that show a status
					// message.
					uiCtrl.UpdateStatusMsg (Constants.NOW_GAME_START);
				} else {
					uiCtrl.UpdateStatusMsg (Constants.DEMO_GAME_BETOK);
				}

				uiCtrl.wheel.GetComponent<WheelR3> ().SpinWheel (luckyNo, totalWon);

				wheelSpinSound.Play ();
				Debug.Log ("wheelSpinning");
				uiCtrl.GetResultTxt ().text = " ";
				showResultTxt (WinningNumberR3, totalWon, powerSpinValue);
				uiCtrl.game.GetComponent<GameR3> ().pillerAnim.Play ("Diamond");
				wheelAnimToggle = !wheelAnimToggle;

				StartCoroutine (Highlight (SpinLabelR3.ToString (), string.Empty, string.Empty, totalWon, single, doubleW, triple));
				break;
			
			case UIManager.GameType.LC12:
				Debug.Log ("start spin ");
				// LC12 hands the whole spin to UIManager.StartLCSPin along with powerSpinValue;
				// wheelAnimToggle is not flipped here and no spin sound is played.
				uiCtrl.StartLCSPin (luckyNo, totalWon, powerSpinValue);
				StartCoroutine (Highlight (luckyNo, string.Empty, string.Empty, totalWon, single, doubleW, triple));
				break;
			}
		}

		/// <summary>
		/// Drives the timed reveal after a spin; each branch ends with EnableWinLabel(true) and
		/// ShowSpinHistory, and every branch except LC12 calls UpdatePowerModeOnSpin part way
		/// through and UpdatePowerModeAfterSpin near the end.
		/// </summary>
		IEnumerator Highlight (string outer, string mid, string inner, int totalWon, int single, int doubleW, int triple)
		{
			GameObject game = UIManager.Instance.game;
			switch (UIManager.Instance.gameType) {
			case UIManager.GameType.JEETO:
				// The outer highlight appears 5 s after the spin starts, the mid one at 6 s and
				// the inner one with the frame at 7.6 s.
				yield return new WaitForSeconds (5f);
				UIManager.Instance.highlight.SetActive (true);

				if (game != null) {
					AudioManager.Instance.PlayEffects (AudioManager.Effects.WHEEL2);
				}

				// Each highlight object's first child must carry a Text component, or GetComponent
				// returns null and setting text throws.
				UIManager.Instance.highlight.GetComponent<Highlight> ().outerHighlight.SetActive (true);
				UIManager.Instance.highlight.GetComponent<Highlight> ().outerHighlight.transform.GetChild (0).GetComponent<Text> ().text = outer;
				yield return new WaitForSeconds (1f);
				UIManager.Instance.highlight.GetComponent<Highlight> ().midHighlight.SetActive (true);

				if (game != null) {
					AudioManager.Instance.PlayEffects (AudioManager.Effects.WHEEL2);
				}

				UIManager.Instance.highlight.GetComponent<Highlight> ().midHighlight.transform.GetChild (0).GetComponent<Text> ().text = mid;
				UIManager.Instance.UpdatePowerModeOnSpin (powerSpinValue, powerSpinMode);

				yield return new WaitForSeconds (1.6f);

				UIManager.Instance.highlight.GetComponent<Highlight> ().innerHighlight.SetActive (true);

				if (game != null) {
					AudioManager.Instance.PlayEffects (AudioManager.Effects.WHEEL2);
				}

				UIManager.Instance.highlight.GetComponent<Highlight> ().innerHighlight.transform.GetChild (0).GetComponent<Text> ().text = inner;
				UIManager.Instance.highlight.GetComponent<Highlight> ().frame.SetActive (true);
				// The three digits are joined again here, so "4" + "7" + "2" reaches
				// HighlightWonNumber as "472".
				UIManager.Instance.HighlightWonNumber (outer + mid + inner, totalWon, single, doubleW, triple);

				if (game != null) {
					UIManager.Instance.wheel.GetComponent<Wheel> ().StopCenterWheelRotation ("wheelinneranimationidle");
					// Coins are thrown only when the game's totalBetWinChips is at least 900; the
					// other variants use different amounts and fields for this check.
					if (game.GetComponent<Game> ().totalBetWinChips >= 900) {
						game.GetComponent<Game> ().wheel.GetComponent<Wheel> ().ThrowCoins ();

					}
				}

				UIManager.Instance.EnableWinLabel (true);
				UIManager.Instance.UpdatePowerModeAfterSpin (powerSpinMode, powerSpinValue);
				UIManager.Instance.game.GetComponent<Game> ().frameSparkle.Play ("FrameWin");
				UIManager.Instance.game.GetComponent<Game> ().highSparkle.Play ("HighSparkle");
				ShowSpinHistory ();
				break;
			case UIManager.GameType.DOUBLE_CHANCE_P:
				// The outer highlight is never filled in this variant; the mid one appears at 6 s,
				// the inner one at 7.6 s, and the highlight animation stops 8.5 s later, at 16.1
				// s.
				yield return new WaitForSeconds (5f);
				UIManager.Instance.highlight.SetActive (true);
				yield return new WaitForSeconds (1f);
				UIManager.Instance.highlight.GetComponent<Highlight> ().midHighlight.SetActive (true);
				AudioManager.Instance.PlayEffects (AudioManager.Effects.WHEEL2);
				UIManager.Instance.highlight.GetComponent<Highlight> ().midHighlight.transform.GetChild (0).GetComponent<Text> ().text = mid;

				UIManager.Instance.UpdatePowerModeOnSpin (powerSpinValue, powerSpinMode);

				yield return new WaitForSeconds (1.6f);

				UIManager.Instance.highlight.GetComponent<Highlight> ().innerHighlight.SetActive (true);
				AudioManager.Instance.PlayEffects (AudioManager.Effects.WHEEL2);
				UIManager.Instance.highlight.GetComponent<Highlight> ().PlayHighlightAnim ();
				UIManager.Instance.highlight.GetComponent<Highlight> ().innerHighlight.transform.GetChild (0).GetComponent<Text> ().text = inner;
				UIManager.Instance.HighlightWonNumber (outer + mid + inner, totalWon, single, doubleW, triple);

				if (game != null) {
					UIManager.Instance.wheel.GetComponent<Wheel> ().StopCenterWheelRotation ("winAnim");

					if (game.GetComponent<GameDC> ().totalBetWinChips >= 900) {
						game.GetComponent<GameDC> ().wheel.GetComponent<Wheel> ().ThrowCoins ();
					}
				}

				UIManager.Instance.EnableWinLabel (true);
				UIManager.Instance.UpdatePowerModeAfterSpin (powerSpinMode, powerSpinValue);
				ShowSpinHistory ();
				yield return new WaitForSeconds (8.5f);
				UIManager.Instance.highlight.GetComponent<Highlight> ().StopHighlightAnim ();
				// Returns the centre wheel to its idle animation after the win animation that
				// started at 7.6 s.
				UIManager.Instance.wheel.GetComponent<Wheel> ().StopCenterWheelRotation ("centreIdle");
				break;
			case UIManager.GameType.GameJJ:
				yield return new WaitForSeconds (5f);

				UIManager.Instance.highlight.SetActive (true);

				// Shows the joined digits through showResultTxt, which starts resJJ, so the joker
				// result appears 3 s later, at 8 s, at the same moment as the frame.
				showResultTxt (outer + mid, totalWon, powerSpinValue);
				yield return new WaitForSeconds (1f);

				UIManager.Instance.UpdatePowerModeOnSpin (powerSpinValue, powerSpinMode);

				// The win sprite switch and the highlight background are only shown on a win.
				if (totalWon > 0)
					UIManager.Instance.game.GetComponent<GameJoker> ().SwitchSpritePlayWin (true);

				yield return new WaitForSeconds (2f);

				UIManager.Instance.highlight.GetComponent<HighLightJJ> ().frame.SetActive (true);
				UIManager.Instance.highlight.GetComponent<HighLightJJ> ().PlayHighlightAnim ();

				if (totalWon > 0)
					UIManager.Instance.highlight.GetComponent<HighLightJJ> ().HighLightBG.SetActive (true);

				UIManager.Instance.game.GetComponent<GameJoker> ().Result.gameObject.SetActive (true);
				UIManager.Instance.HighlightWonNumber (outer + mid + inner, totalWon, single, doubleW, triple);

				if (game != null) {
					UIManager.Instance.wheel.GetComponent<WheelJJ> ().StopCenterWheelRotation ("wheelinneranimationidle");
					// The coin throw here is decided by totalWon and not by the game's chip
					// totals.
					if (totalWon >= 900) {
						game.GetComponent<GameJoker> ().wheel.GetComponent<WheelJJ> ().ThrowCoins ();
					}
				}

				UIManager.Instance.EnableWinLabel (true);
				UIManager.Instance.UpdatePowerModeAfterSpin (powerSpinMode, powerSpinValue);
				ShowSpinHistory ();
				break;
			case UIManager.GameType.GameS2W_P:
				yield return new WaitForSeconds (5f);
				// At 5 s the status changes only if bets were placed; at 6 s the win or loss
				// branch below runs whether or not bets exist.
				if (seatBetDict.Count > 0 || groupBetDict.Count > 0) {
					if (totalWon > 0) {
						UIManager.Instance.UpdateStatusMsg (Constants.CONG_YOU_WIN);
					} else {
						UIManager.Instance.UpdateStatusMsg (Constants.GAME_OVER_PREV_BET);
					}
				}
				yield return new WaitForSeconds (1f);
				UIManager.Instance.UpdatePowerModeOnSpin (powerSpinValue, powerSpinMode);
				if (totalWon > 0) {
					// On a win the TAKE button is enabled and TAKE_WIN_AMOUNT is the last message
					// sent; betting stays off, as StartWheelRotation set it.
					UIManager.Instance.UpdateStatusMsg (Constants.CONG_YOU_WIN);
					UIManager.Instance.EnablePlayButton (UIManager.ButtonType.TAKE, true);
					UIManager.Instance.UpdateStatusMsg (Constants.TAKE_WIN_AMOUNT);
				} else {
					// On a loss the bets are cleared with SendClearRequest(false), REPEAT is
					// offered and betting is allowed again.
					SendClearRequest (false);
					UIManager.Instance.EnablePlayButton (UIManager.ButtonType.REPEAT, true);
					allowBetting=true;
					UIManager.Instance.UpdateStatusMsg (Constants.GAME_OVER_PREV_BET);
				}
				UIManager.Instance.highlight.GetComponent<Highlight> ().frame.SetActive (true);
				UIManager.Instance.highlight.GetComponent<Highlight> ().PlayHighlightAnim ();
				UIManager.Instance.highlight.GetComponent<Highlight> ().HighLightBG.SetActive (true);
				UIManager.Instance.HighlightWonNumber (outer + mid + inner, totalWon, single, doubleW, triple);
				if (game != null) {
					// The coin throw depends on singleBetWinChips rather than on totalWon.
					if (game.GetComponent<GameSpinPrint> ().singleBetWinChips >= 900) {
						game.GetComponent<GameSpinPrint> ().wheel.GetComponent<WheelSTW> ().ThrowCoins ();
					}
				}

				UIManager.Instance.EnableWinLabel (true);
				UIManager.Instance.UpdatePowerModeAfterSpin (powerSpinMode, powerSpinValue);
				ShowSpinHistory ();

				yield return new WaitForSeconds (8.5f);
				UIManager.Instance.highlight.GetComponent<Highlight> ().HighLightBG.SetActive (false);
				UIManager.Instance.highlight.GetComponent<Highlight> ().StopHighlightAnim ();
				break;
			case UIManager.GameType.GameS2W2_P:
				// Sounds play at 5 s and 6 s, the frame and win highlight appear at 10 s, and the
				// background and animation are removed 6 s after that, at 16 s.
				yield return new WaitForSeconds (5f);
				UIManager.Instance.highlight.SetActive (true);

					AudioManager.Instance.PlayEffects (AudioManager.Effects.WHEEL2);

				yield return new WaitForSeconds (1f);

				AudioManager.Instance.PlayEffects (AudioManager.Effects.WHEEL2);
				UIManager.Instance.UpdatePowerModeOnSpin (powerSpinValue, powerSpinMode);
				yield return new WaitForSeconds (4f);
				AudioManager.Instance.PlayEffects (AudioManager.Effects.WHEEL2);
				UIManager.Instance.highlight.GetComponent<Highlight> ().frame.SetActive (true);
				UIManager.Instance.highlight.GetComponent<Highlight> ().PlayHighlightAnim ();
				UIManager.Instance.highlight.GetComponent<Highlight> ().HighLightBG.SetActive (true);
				UIManager.Instance.HighlightWonNumber (outer + mid + inner, totalWon, single, doubleW, triple);

				// This variant throws coins from the UIManager wheel when totalWon is at least
				// 1000.
				if (totalWon>=1000) {
					UIManager.Instance.wheel.GetComponent<WheelSTW> ().ThrowCoins ();
				}
				UIManager.Instance.EnableWinLabel (true);
				UIManager.Instance.UpdatePowerModeAfterSpin (powerSpinMode, powerSpinValue);
				ShowSpinHistory ();

				yield return new WaitForSeconds (6f);
				UIManager.Instance.highlight.GetComponent<Highlight> ().HighLightBG.SetActive (false);
				UIManager.Instance.highlight.GetComponent<Highlight> ().StopHighlightAnim ();
				break;
			case UIManager.GameType.RT1:
				// The power mode updates at 1 s and the win is shown at 6.5 s, after the wheel has
				// had time to stop.
				yield return new WaitForSeconds (1f);
				UIManager.Instance.UpdatePowerModeOnSpin (powerSpinValue, powerSpinMode);

				yield return new WaitForSeconds (5.5f);
				// The status, TAKE or REPEAT handling depends on previousBet and previousGroupBet,
				// so a round with neither skips the clear request and leaves allowBetting
				// unchanged.
				if (previousBet.Count > 0 || previousGroupBet.Count > 0) {
					if (totalWon > 0) {
						UIManager.Instance.UpdateStatusMsg (Constants.CONG_YOU_WIN);
						UIManager.Instance.EnablePlayButton (UIManager.ButtonType.TAKE, true);
						UIManager.Instance.UpdateStatusMsg (Constants.TAKE_WIN_AMOUNT);
					} else {
						SendClearRequest (false);
						allowBetting = true;
						UIManager.Instance.UpdateStatusMsg (Constants.GAME_OVER_PREV_BET);
						UIManager.Instance.EnablePlayButton (UIManager.ButtonType.REPEAT, true);
					}
				}
				Debug.Log ("showWin");
				// Only outer is passed, so for a drawn "00" the number highlighted is "37".
				UIManager.Instance.HighlightWonNumber (outer, totalWon, single, doubleW, triple);
				UIManager.Instance.EnableWinLabel (true);
				UIManager.Instance.UpdatePowerModeAfterSpin (powerSpinMode, powerSpinValue);
				ShowSpinHistory ();

				break;
			case UIManager.GameType.RT2:
				// The power mode updates at 6 s and the win is shown at 9.8 s; this variant has no
				// status or button handling.
				yield return new WaitForSeconds (6f);
				UIManager.Instance.UpdatePowerModeOnSpin (powerSpinValue, powerSpinMode);
				yield return new WaitForSeconds (3.8f);
				UIManager.Instance.HighlightWonNumber (outer, totalWon, single, doubleW, triple);
				UIManager.Instance.winTxt (totalWon.ToString ());
				UIManager.Instance.EnableWinLabel (true);
				UIManager.Instance.UpdatePowerModeAfterSpin (powerSpinMode, powerSpinValue);
				ShowSpinHistory ();

				break;
			case UIManager.GameType.RT3:
				// Same win and loss handling as RT1, but on a shorter timeline: power mode at 3 s,
				// result and win at 6 s.
				yield return new WaitForSeconds (3f);
				UIManager.Instance.UpdatePowerModeOnSpin (powerSpinValue, powerSpinMode);
				yield return new WaitForSeconds (3f);
				if (previousBet.Count > 0 || previousGroupBet.Count > 0) {
					if (totalWon > 0) {
						UIManager.Instance.UpdateStatusMsg (Constants.CONG_YOU_WIN);
						UIManager.Instance.EnablePlayButton (UIManager.ButtonType.TAKE, true);
						UIManager.Instance.UpdateStatusMsg (Constants.TAKE_WIN_AMOUNT);
					} else {
						SendClearRequest (false);
						allowBetting = true;
						UIManager.Instance.UpdateStatusMsg (Constants.GAME_OVER_PREV_BET);
						UIManager.Instance.EnablePlayButton (UIManager.ButtonType.REPEAT, true);
					}
				}
				UIManager.Instance.HighlightWonNumber (outer, totalWon, single, doubleW, triple);
				UIManager.Instance.winTxt (totalWon.ToString ());
				UIManager.Instance.EnableWinLabel (true);
				UIManager.Instance.UpdatePowerModeAfterSpin (powerSpinMode, powerSpinValue);
				ShowSpinHistory ();
				break;

			
			case UIManager.GameType.LC12:
				// LC12 shows its result at 5 s via showResultTxt, and the win label and history
				// follow 3 s later, at 8 s.
				yield return new WaitForSeconds (5f);
				showResultTxt (outer + mid, totalWon, powerSpinValue);
				yield return new WaitForSeconds (1f);
				yield return new WaitForSeconds (2f);
				UIManager.Instance.EnableWinLabel (true);
				ShowSpinHistory ();
				break;
			}
		
		}

		/// <summary>
		/// Prepares the result display for the current variant and starts the matching reveal
		/// coroutine; powerS is only used by LC12.
		/// </summary>
		void showResultTxt (string number, int totalWin, int powerS)
		{
			switch (UIManager.Instance.gameType) {
			case UIManager.GameType.JEETO:
				UIManager.Instance.GetResultTxt ().gameObject.SetActive (false);
				UIManager.Instance.GetResultTxt ().text = number;
				UIManager.Instance.EnableWinLabel (false);
				StartCoroutine (res (number, totalWin));
				break;
			case UIManager.GameType.GameS2W_P:
				UIManager.Instance.GetResultTxt ().gameObject.SetActive (false);
				// This variant shows the power-spin image but does not write the number into the
				// result text.
				UIManager.Instance.wheel.GetComponent<WheelSTW>().powerSpinImg.gameObject.SetActive(true);
				StartCoroutine (res (number, totalWin));
				break;
			case UIManager.GameType.GameS2W2_P:
				UIManager.Instance.GetResultTxt ().gameObject.SetActive (false);
				UIManager.Instance.wheel.GetComponent<WheelSTW>().powerSpinImg.gameObject.SetActive(true);
				UIManager.Instance.GetResultTxt ().text = number;
				StartCoroutine (res (number, totalWin));
				break;
			case UIManager.GameType.DOUBLE_CHANCE_P:
				UIManager.Instance.GetResultTxt ().gameObject.SetActive (false);
				UIManager.Instance.GetResultTxt ().text = number;
				UIManager.Instance.EnableWinLabel (false);
				StartCoroutine (res (number, totalWin));
				break;
			case UIManager.GameType.GameJJ:
				// The joker variant skips the shared result label and only schedules resJJ.
				StartCoroutine (resJJ (number));
				break;
			case UIManager.GameType.RT1:
				// Reverses the "00" to "37" mapping from StartWheelRotation so the number matches
				// the button IDs and the label text.
				if (number == "37") {
					Debug.Log ("37");
					number = "00";
				}
				// Colour is chosen by scanning the black and red ID arrays, with the zero check
				// applied last so it wins; a number found in neither array keeps the colour from
				// the previous result.
				for (int i = 0; i < UIManager.Instance.game.GetComponent<GameR> ().blackButtonID.Length; i++) {
					if (number == UIManager.Instance.game.GetComponent<GameR> ().blackButtonID [i]) {
						UIManager.Instance.GetResultTxt ().color = Color.yellow;

					}
				}

				for (int i = 0; i < UIManager.Instance.game.GetComponent<GameR> ().redButtonID.Length; i++) {
					if (number == UIManager.Instance.game.GetComponent<GameR> ().redButtonID [i]) {
						UIManager.Instance.GetResultTxt ().color = Color.red;

					}

				}
				if (number == "0" || number == "00" || number == "37") {
					UIManager.Instance.GetResultTxt ().color = Color.green;
				}
				UIManager.Instance.GetResultTxt ().gameObject.SetActive (false);
				UIManager.Instance.GetResultTxt ().text = number;
				UIManager.Instance.EnableWinLabel (false);
				StartCoroutine (res (number, totalWin));
				break;
			
			case UIManager.GameType.RT2:
				if (number == "37") {
					Debug.Log ("37");
					number = "00";
				}
				for (int i = 0; i < UIManager.Instance.game.GetComponent<GameR2> ().blackButtonID.Length; i++) {
					if (number == UIManager.Instance.game.GetComponent<GameR2> ().blackButtonID [i]) {
						UIManager.Instance.GetResultTxt ().color = Color.yellow;

					}
				}

				for (int i = 0; i < UIManager.Instance.game.GetComponent<GameR2> ().redButtonID.Length; i++) {
					if (number == UIManager.Instance.game.GetComponent<GameR2> ().redButtonID [i]) {
						UIManager.Instance.GetResultTxt ().color = Color.red;

					}

				}
				if (number == "0" || number == "00" || number == "37") {
					UIManager.Instance.GetResultTxt ().color = Color.green;
				}
				// This variant sets only the colour and the win label; the result text's content
				// and visibility are left as they were.
				UIManager.Instance.EnableWinLabel (false);
				StartCoroutine (res (number, totalWin));
				break;
			case UIManager.GameType.RT3:
				if (number == "37") {
					Debug.Log ("37");
					number = "00";
				}
				for (int i = 0; i < UIManager.Instance.game.GetComponent<GameR3> ().blackButtonID.Length; i++) {
					if (number == UIManager.Instance.game.GetComponent<GameR3> ().blackButtonID [i]) {
						UIManager.Instance.GetResultTxt ().color = Color.yellow;

					}
				}

				for (int i = 0; i < UIManager.Instance.game.GetComponent<GameR3> ().redButtonID.Length; i++) {
					if (number == UIManager.Instance.game.GetComponent<GameR3> ().redButtonID [i]) {
						UIManager.Instance.GetResultTxt ().color = Color.red;

					}

				}
				if (number == "0" || number == "00" || number == "37") {
					UIManager.Instance.GetResultTxt ().color = Color.green;
				}
				UIManager.Instance.GetResultTxt ().gameObject.SetActive (false);
				UIManager.Instance.GetResultTxt ().text = number;
				UIManager.Instance.EnableWinLabel (false);
				StartCoroutine (res (number, totalWin));
				break;
			case UIManager.GameType.LC12:
				// LC12 passes the power-spin value to its own result display before the shared res
				// coroutine starts.
				UIManager.Instance.game.GetComponent<GameLC12> ().UpdateResult (number, powerS);

				StartCoroutine (res (number, totalWin));
				break;
			}
		}

		/// <summary>
		/// Waits 3 s before showing the joker result; since it is only started from Highlight at 5
		/// s, the result appears 8 s after the spin.
		/// </summary>
		IEnumerator resJJ (string number)
		{
			yield return new WaitForSeconds (3f);
			UIManager.Instance.GetJokerResult (number);
		}
	}
}
