/*
 * Drives the login screen and reacts to SFSConnect events to move the UI between login, lobby and
 * game. Start registers handlers on the SFSConnect singleton and calls Reconnect, which locks the
 * login fields until the connection callback unlocks them. The login button sends the credentials,
 * and the server's answers come back as events. These are login success or error, lobby data taken
 * from user variables, and room joins that pick a game type. Logout, leaving a room or losing the
 * connection tears down the GameController and returns to login or lobby. Game state is shared
 * through the UIManager and GameController singletons.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Galnevio
{
	public class LoginController : MonoBehaviour
	{
		public InputField nameInput;
		public InputField passInput;
		public Button loginButton;
		public Text errorText;
		public Text loginErrorTxt;
		public GameObject msgBox;
		public Image signalBG;
		public Text signalStatusMsg;
		public Text LobbyUserNameTxt;
		public Text LobbyBalanceTxt;
		public Sprite offlineSprite;
		public Sprite onlineSprite;

		void Start()
		{
			UIManager.Instance.frontPanel.SetActive(true);
			// OnLogout and OnConnectionLost use this same call and arguments to return to login.
			// OnUserLeaveRoom passes (false, true) instead before re-entering the lobby.
			UIManager.Instance.RestLoginAndLobby(true, false);
			Application.runInBackground = true;		// this line is needed for Unity

			// Register SmartFox events listeners. Do this every time the Login scene is loaded.
			SFSConnect.Instance.onConnection += OnConnection;
			SFSConnect.Instance.onConnectionLost += OnConnectionLost;
			SFSConnect.Instance.onLogout += OnLogout;
			SFSConnect.Instance.onUDPInitSuccess += OnUDPInitSuccess;
			SFSConnect.Instance.onUDPInitFailure += OnUDPInitFailure;
			SFSConnect.Instance.onError += ShowErrorAndMsg;
			SFSConnect.Instance.onLoginError += OnLoginError;
			SFSConnect.Instance.onLoginSuccess += OnLoginSuccess;
			SFSConnect.Instance.onLobbyDataRecieved += OnLobbyDataRecieved;
			SFSConnect.Instance.onRoomJoined += OnRoomJoined;
			SFSConnect.Instance.onConStatusUpdate += OnUpdateConnectionStatus;
			SFSConnect.Instance.onUserLeaveRoom += OnUserLeaveRoom;
			errorText.text = string.Empty;
			// Either reuses a live connection or starts a new one. The login fields stay disabled
			// until OnConnection(true).
			Reconnect();
		}

		/******************************************
		 *      *** UI CONTROL BELOW  ***
		 ******************************************/


		public void Reconnect()
		{
			// The inputs stay locked until OnConnection(true) calls EnableLoginUI(true). A failed
			// attempt leaves them locked and goes to the retry or network error panel instead.
			EnableLoginUI(false);

            // There are three cases. With no client yet, one is created and connected. With a
            // client already connected, the connected path runs directly with no new handshake.
            // With a client that exists but is not connected, it is rebuilt, since InitSmartFox
            // drops the old client's listeners, and connected again.
            if (!SFSConnect.IsInitialized)
            {
                SFSConnect.Instance.InitSmartFox();
                SFSConnect.Instance.Connect();
            }
            else if(SFSConnect.IsConnected)
            {
                OnConnection(true);
            }
            else
            {
                SFSConnect.Instance.InitSmartFox();
                SFSConnect.Instance.Connect();
            }
		}

		public void OnLoginButtonClick()
		{
            // Clears the previous login error and starts the loader; OnLoginSuccess or
            // OnLoginError stops it again.
            loginErrorTxt.text = string.Empty;
            UIManager.Instance.login.GetComponent<Login>().PlayLoaderAnim();
            // The server's answer arrives later as an SFSConnect event, not as a return value.
            SFSConnect.Instance.SendLoginRequest(nameInput.text, passInput.text);
        }

        /// <summary>
        /// Toggles all three login controls together. Focus moves to the name field even when they
        /// are being disabled.
        /// </summary>
        private void EnableLoginUI(bool enable)
        {
            nameInput.interactable = enable;
            passInput.interactable = enable;
            loginButton.interactable = enable;
            nameInput.Select();
            nameInput.ActivateInputField();
        }

		/// <summary>
		/// Also handles onError and UDP init failure. It hides the game loader along with showing
		/// the message.
		/// </summary>
		public void ShowErrorAndMsg(string msg)
		{
			msgBox.SetActive(true);
			errorText.text = msg;
			UIManager.Instance.gameLoader.SetActive(false);
		}

        /// <summary>
        /// Maps the joined room's name to a UIManager game type; a name not listed here leaves the
        /// current view unchanged. SFSConnect raises this only for rooms flagged as game rooms.
        /// </summary>
        private void OnRoomJoined(String roomName)
        {
            Debug.Log("roomName: " + roomName);
            if (roomName.Equals("TC1"))
            {
                UIManager.Instance.SwitchGame(UIManager.GameType.JEETO);
            }
            else if (roomName.Equals("STW1"))
            {
                UIManager.Instance.SwitchGame(UIManager.GameType.GameS2W_P);
            }
            else if (roomName.Equals("STW2"))
            {
                UIManager.Instance.SwitchGame(UIManager.GameType.GameS2W2_P);
            }
            else if (roomName.Equals("DC1"))
            {
                UIManager.Instance.SwitchGame(UIManager.GameType.DOUBLE_CHANCE_P);
            }
            else if (roomName.Equals("JJ1"))
            {
                UIManager.Instance.SwitchGame(UIManager.GameType.GameJJ);
            }
            else if (roomName.Equals("RT1"))
            {
                UIManager.Instance.SwitchGame(UIManager.GameType.RT1);
            }
            else if (roomName.Equals("RT2"))
            {
                UIManager.Instance.SwitchGame(UIManager.GameType.RT2);
            }
            else if (roomName.Equals("RT3"))
            {
                UIManager.Instance.SwitchGame(UIManager.GameType.RT3);
            }
            else if (roomName.Equals("LC12_1"))
            {
                UIManager.Instance.SwitchGame(UIManager.GameType.LC12);
            }
        }

		private void OnLobbyDataRecieved(string username, string balance, string rooms)
		{
			// rooms is a comma-separated list, and every entry is appended to
			// GameController.assginedGames.
			String[] assginedGames = rooms.Split(',');
            foreach (String game in assginedGames)
            {
                GameController.Instance.assginedGames.Add(game);
            }
			UIManager.Instance.header.GetComponent<Header>().usernameTxt.text = "Welcome, "+ username.ToUpper();
            GameController.Instance.userName = username;
			UIManager.Instance.header.GetComponent<Header>().balChipTxt.text = balance;
			// balance is shown as received and also parsed with Convert.ToInt32, so it must be a
			// decimal integer string.
			GameController.Instance.balance = Convert.ToInt32(balance);
            // The in-play and unclaimed totals are reset to zero on every lobby data update.
            GameController.Instance.inPlay = 0;
			GameController.Instance.unClaimedAmount = 0;
            GameController.Instance.unclaimedBetInplay = 0;
		}

		/// <summary>
		/// errorCode arrives as text from SFSConnect and is parsed here. 204 opens the update
		/// dialog and starts its upgrade, and 206 also shows the message as a popup. Any other code
		/// only shows the message in loginErrorTxt.
		/// </summary>
		private void OnLoginError(string msg, string errorCode)
		{
			loginErrorTxt.text = msg;
            UIManager.Instance.login.GetComponent<Login>().StopLoaderAnim();
            if (Convert.ToInt32(errorCode) == 204)
            {
                UIManager.Instance.ShowUpdateDialog();
                UIManager.Instance.updateDialog.GetComponent<UpdateDialog>().Upgrade();
            }
            else if (Convert.ToInt32(errorCode) == 206)
            {
                UIManager.Instance.ShowMsgPopUp(msg);
            }
		}

		private void OnLoginSuccess()
		{
            UnityEngine.Debug.Log("OnLogin Success");
			// SaveUser runs before the fields may be cleared below; with rememberMe off the inputs
			// are emptied afterwards.
			UIManager.Instance.SaveUser();
			if (!UIManager.Instance.rememberMe)
			{
				nameInput.text = string.Empty;
				passInput.text = string.Empty;
			}
            UIManager.Instance.lobby.GetComponent<LobbyCS>().showBanner = true;
            UIManager.Instance.login.GetComponent<Login>().StopLoaderAnim();
		}

		/// <summary>
		/// User logged out from this device
		/// </summary>
		private void OnLogout()
		{
            // Needs an active object named "Main Camera" that carries a GameController; otherwise
            // Find returns null and the next line throws. The teardown stops the game and clears
            // its history and coroutines. CancelInvoke on SFSConnect stops the repeating session
            // keep-alive started on room join.
            GameController gController = GameObject.Find("Main Camera").GetComponent<GameController>();
            gController.RemoveListener();
            gController.StopGame();
            gController.ClearHistory();
            gController.Clear(false);
            gController.StopAllCoroutines();
            gController.Reset();
            SFSConnect.Instance.CancelInvoke();
            UIManager.Instance.lobby.GetComponent<LobbyCS>().showBanner = true;
            UIManager.Instance.EnableHeader(false);
            UIManager.Instance.frontPanel.SetActive(true);
            UIManager.Instance.RestLoginAndLobby(true, false);
            // Unloads the current game scene by name, or passes an empty name when no game is set.
            UIManager.Instance.UnloadGameScene(UIManager.Instance.game != null ? UIManager.Instance.game.name : string.Empty);
		}

        /// <summary>
        /// Runs when this user leaves a game room. It does the same GameController teardown as
        /// OnLogout, but the UI goes back to the lobby instead of login, and the header is left as
        /// it is.
        /// </summary>
        private void OnUserLeaveRoom()
        {
            GameController gController = GameObject.Find("Main Camera").GetComponent<GameController>();
            gController.RemoveListener();
            gController.ClearHistory();
            gController.Clear(false);
            gController.StopGame();
            gController.StopAllCoroutines();
            gController.Reset();
            SFSConnect.Instance.CancelInvoke();
            UIManager.Instance.frontPanel.SetActive(true);
            UIManager.Instance.RestLoginAndLobby(false, true);
            UIManager.Instance.lobby.GetComponent<LobbyCS>().OnLobbyJoined();
            UIManager.Instance.UnloadGameScene(UIManager.Instance.game != null ? UIManager.Instance.game.name : string.Empty);
        }

		/// <summary>
		/// SFSConnect raises this for every non-game room join, whatever the UDP state, so joining
		/// the lobby room opens the lobby.
		/// </summary>
		private void OnUDPInitSuccess()
		{
			// just load lobby scene
			UIManager.Instance.lobby.GetComponent<LobbyCS>().OnLobbyJoined();
		}
		private void OnUDPInitFailure(string message)
		{
			ShowErrorAndMsg(message);
		}
        /// <summary>
        /// Tears down like OnLogout but does not unload the game scene. It shows the retry panel,
        /// while SFSConnect's Update schedules the automatic reconnect.
        /// </summary>
        private void OnConnectionLost(string message)
        {
            GameController gController = GameObject.Find("Main Camera").GetComponent<GameController>();
            gController.RemoveListener();
            gController.ClearHistory();
            gController.Clear(false);
            gController.StopGame();
            gController.StopAllCoroutines();
            gController.Reset();
            SFSConnect.Instance.CancelInvoke();
            UIManager.Instance.lobby.GetComponent<LobbyCS>().showBanner = true;
            UIManager.Instance.EnableHeader(false);
            UIManager.Instance.RestLoginAndLobby(true, false);
            UIManager.Instance.frontPanel.SetActive(true);
            UIManager.Instance.retryConPanel.SetActive(true);
        }

		public void OnUpdateConnectionStatus(String message)
		{
		}		

		/// <summary>
		/// Called by SFSConnect after a connect attempt, and directly by Reconnect when a client is
		/// already connected.
		/// </summary>
		private void OnConnection(bool connected)
		{
			if (connected)
			{
                UIManager.Instance.retryConPanel.SetActive(false);
                // The slow flag is set when the handshake took 8 seconds or more. The warning is
                // shown but login is still enabled.
                if (SFSConnect.Instance.IsSlowInternetConnectivity)
                {
                    UnityEngine.Debug.Log("SLow Connectivity");
                    ShowErrorAndMsg("Slow Internet Connectivity. Playing " + Application.productName +
                        " is not recommended on this connection");
                }
                EnableLoginUI(true);
			}
			else
			{
                // false only arrives once SFSConnect's retries are used up. Closing the network
                // error panel's dialog quits the app.
                UIManager.Instance.retryConPanel.SetActive(false);
                UIManager.Instance.networkErrorPanel.SetActive(true);
			}
		}
	}
}
