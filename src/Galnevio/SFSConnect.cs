/*
 * Keeps one SmartFox client for the whole app and turns its events into plain C# actions that
 * screens such as the login controller subscribe to. Awake sets up the singleton and the
 * connection settings. InitSmartFox must run before Connect or any Send, because each of these
 * uses the static client. In thread-safe mode the client queues events, and FixedUpdate hands them
 * to the handlers here, which invoke the matching actions. A failed or lost connection sets a
 * retry flag, and Update turns that into a fresh client and a new connect after a few seconds, up
 * to a small attempt limit.
 */
using System;
using System.Net.NetworkInformation;
using System.Collections.Generic;
using UnityEngine;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Requests;
using Sfs2X.Entities.Data;
using Sfs2X.Util;
using LitJson;
using Sfs2X.Entities;
using Sfs2X.Entities.Variables;
using System.Net.Sockets;

namespace Galnevio
{
    public class SFSConnect : MonoBehaviour
    {
		#region Client Configuration
		//constants
		private const string defaultHost = "203.0.113.16";
		private const string defaultZone = "CalsaRa";
		private const int defaultTcpPort = 9938;

		//public constants
		public static readonly string baseURL = ServerAddress("http://203.0.113.16:8088/calsara/printerGameResultREST/");
		public static readonly string baseReportURL = ServerAddress("http://203.0.113.16:8088/calsara/");

		// GALNEVIO_SERVER (a host name or IP), when set, replaces the host of a fixed server address or URL.
		public static string ServerAddress(string address)
		{
			string host = Environment.GetEnvironmentVariable("GALNEVIO_SERVER");
			return string.IsNullOrEmpty(host) ? address : System.Text.RegularExpressions.Regex.Replace(address, "^(\\w+://)?[^:/]+", "${1}" + host);
		}
		#endregion

		#region methods and member of the class

		//singleton
		private static SFSConnect mInstance;
		/// <summary>
		/// Static, so the client outlives any one instance, and IsInitialized and IsConnected can
		/// read it without the singleton.
		/// </summary>
		private static SmartFox sfs;

		//Actions
		public System.Action<string> onError;
		public System.Action<string, string> onLoginError;
		public System.Action<string> onRoomJoined;
		public System.Action onLoginSuccess;
		public System.Action onLogout;
		public System.Action<string, string, string> onLobbyDataRecieved;
		public System.Action onUDPInitSuccess;
		public System.Action<string> onUDPInitFailure;
		public System.Action<bool> onConnection;
		public System.Action<string> onConnectionLost;
		public System.Action<string> onConStatusUpdate;
		public System.Action<string, ISFSObject> onExtensionResponse;
        public System.Action<int> onPingPong;
        public System.Action onUserLeaveRoom;

		// Sets up all the class members which include Smarfox instance.
		private ConfigData cfg;
		/// <summary>
		/// Attempt counter shared by failed connects and lost connections. With a limit of 2, only
		/// the first failure after a success schedules an automatic retry.
		/// </summary>
		private const int MAX_RETRY_ATTEMPTS = 2;
		private int noOfRetryAttempts = 0;
		/// <summary>
		/// Update uses timeLeft as a one-second countdown, counts expired seconds in
		/// reconnectCounter, and reconnects when the count reaches RECONNECT_WAIT_TIME.
		/// </summary>
		private int reconnectCounter = 0;
		private const int RECONNECT_WAIT_TIME = 3;
		private float timeLeft = 1.0f;
		/// <summary>
		/// Set by a failed connect or a lost connection while attempts remain. It is cleared by a
		/// successful connect or when Update starts the retry.
		/// </summary>
		private bool canAttempt = false;
		/// <summary>
		/// Time.time readings taken at Connect and at the CONNECTION event; their difference
		/// decides slowInternetConnectivity.
		/// </summary>
		private double conAttemptStartTime;
		private double conAttemptEndTime;
		private bool slowInternetConnectivity = false;
		void Awake()
		{
			// The first instance survives scene loads. Any later copy destroys its own object and
			// returns before touching the config.
			if (mInstance == null)
			{
				mInstance = this;
				DontDestroyOnLoad(gameObject);        // don't destroy when load new scene
			}
			else if (mInstance != this)
			{     // if already exist, destroy it
				Destroy(gameObject);
				return;
			}

			cfg = new ConfigData();
			cfg.Host = ServerAddress(defaultHost);
			cfg.Port = defaultTcpPort;
			cfg.Zone = defaultZone;
			cfg.Debug = false;
			cfg.UseBlueBox = false;





			// Replaces the client-side messages for these login error codes, so LOGIN_ERROR's
			// errorMessage carries this text. The login controller also handles 204 and 206
			// specially.
			SFSErrorCodes.SetErrorMessage(200, "Empty username or password..");
			SFSErrorCodes.SetErrorMessage(201, "Incorrect pasword");
			SFSErrorCodes.SetErrorMessage(202, "Invalid Username");
			SFSErrorCodes.SetErrorMessage(203, "User already logged In");
			SFSErrorCodes.SetErrorMessage(204, "Please upgrade to the latest version to continue playing Triple Chance.");
            SFSErrorCodes.SetErrorMessage(206, "Please Contact Office");

		}
		
		public void KillConnection()
		{
			sfs.KillConnection();
		}

        public static SFSConnect Instance { get { return mInstance; } }

		public void InitSmartFox()
		{
			// Removes the listeners from any old client so its late events cannot reach these
			// handlers, then builds a fresh client. Update calls this for every automatic retry.
			if(sfs!=null)
			{
				sfs.RemoveAllEventListeners();
				sfs = null;
			}
			sfs = new SmartFox();
			// Thread-safe mode queues events until ProcessEvents, which FixedUpdate calls, so the
			// handlers run on Unity's main thread.
			sfs.ThreadSafeMode = true;
			sfs.AddEventListener(SFSEvent.CONNECTION, OnConnection);
            sfs.AddEventListener(SFSEvent.PING_PONG, OnPingPong);
			sfs.AddEventListener(SFSEvent.CONNECTION_LOST, OnConnectionLost);
			sfs.AddEventListener(SFSEvent.LOGIN, OnLogin);
			sfs.AddEventListener(SFSEvent.LOGIN_ERROR, OnLoginError);
			sfs.AddEventListener(SFSEvent.ROOM_JOIN, OnRoomJoin);
			sfs.AddEventListener(SFSEvent.LOGOUT, OnLogout);
			sfs.AddEventListener(SFSEvent.ROOM_JOIN_ERROR, OnRoomJoinError);
			sfs.AddEventListener(SFSEvent.USER_VARIABLES_UPDATE, OnUserVarUpdate);
			sfs.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnExtensionResponse);
			sfs.AddEventListener(SFSEvent.USER_EXIT_ROOM, OnUserLeaveRoom);
			sfs.AddEventListener(SFSEvent.CONNECTION_RESUME, OnConnectionResume);
			sfs.AddEventListener(SFSEvent.CONNECTION_RETRY, OnConnectionRetry);			
		}

        public void OnPingPong(BaseEvent evt)
        {
            if (onPingPong != null)
            {
                // lagValue is unboxed straight to int. These events only come once OnLogin has
                // enabled the lag monitor.
                onPingPong((int)evt.Params["lagValue"]);
            }
        }

		public void Connect()
		{
            // Start time for the slow-connection check in OnConnection.
            conAttemptStartTime = Time.time;           
			sfs.Connect(cfg);
		}

		void Update()
		{
			// Retries only when a client exists, it is neither connected nor connecting, and a
			// failure has set canAttempt. Example from a zero count: a failure resets timeLeft to
			// 1.0, and each second that expires raises reconnectCounter. At the third it equals 3,
			// so the client is rebuilt and Connect runs. canAttempt is cleared so that only one
			// attempt starts.
			if (IsInitialized && !SFSConnect.sfs.IsConnected && !SFSConnect.sfs.IsConnecting && canAttempt)
			{
				timeLeft -= Time.deltaTime;
				if (timeLeft < 0.0f)
				{
					timeLeft = 1.0f;
					reconnectCounter++;
					if (reconnectCounter == RECONNECT_WAIT_TIME)
					{
						reconnectCounter = 0;
						canAttempt = false;
						InitSmartFox();
						Connect();
					}
				}
			}
		}

		void FixedUpdate()
		{
			// Dispatches queued SmartFox events each fixed step; nothing is delivered while sfs is
			// null.
			if (sfs != null)
			{
				sfs.ProcessEvents();
			}
		}

        void OnRoomJoinError(BaseEvent evt)
        {
            if (onError != null)
            {
                onError("Room join failed: " + (string)evt.Params["errorMessage"]);
            }
        }

		void OnConnectionRetry(BaseEvent evt)
		{
			Debug.Log("connection Retry");
		}

		void OnRoomJoin(BaseEvent evt)
		{
            // Restarts the 120-second keep-alive on every join so that repeated joins do not stack
            // extra timers.
            CancelInvoke("SendNeverExpireSessionRequest");
            InvokeRepeating("SendNeverExpireSessionRequest", 120f, 120f);
			Room room = (Room)evt.Params["room"];
			Debug.Log("OnRoomJoin Success " + room.Name);
			// Game rooms go to onRoomJoined. Any other room raises onUDPInitSuccess whether or not
			// UDP is initialised, and the login controller uses that to open the lobby.
			if (room.IsGame)
			{                               // Game room joined
				if (onRoomJoined != null)
				{
            		onRoomJoined(room.Name);
        		}
        	}
			else if(!sfs.UdpInited)
			{
				if (onUDPInitSuccess != null)
				{
					onUDPInitSuccess();
				}
			}
			else
			{
				if (onUDPInitSuccess != null)
				{
					onUDPInitSuccess();
				}
			}
		}

		/// <summary>
		/// Successfully logged in to server. Notify listeners and start the lag monitor.
		/// </summary>
		private void OnLogin(BaseEvent evt)
		{
			if (onLoginSuccess != null)
			{
				onLoginSuccess();
			}
            // Lag monitoring starts after listeners have been told of the login; its readings
            // arrive as PING_PONG events handled by OnPingPong.
            sfs.EnableLagMonitor(true, 2, 100);
		}

		/// <summary>
		/// User log out 
		/// </summary>
		/// <param name="evt"></param>
		private void OnLogout(BaseEvent evt)
		{
			if (onLogout != null)
			{
				onLogout();
			}
		}

		private void OnUserVarUpdate(BaseEvent evt)
		{
			// Username was assigned while user created the account, we should never have empty username now!
			string username = String.Empty, balance = String.Empty, rooms = String.Empty;
			SFSUser user = (SFSUser)evt.Params["user"];
			List<UserVariable> variables = user.GetVariables();
			foreach (UserVariable item in variables)
			{
				if (item.Name == "name")
					username = item.GetStringValue();
                if (item.Name == "rooms")
                    rooms = item.GetStringValue();
				if (item.Name == "balance")
					balance = item.GetStringValue();

			}
			// Only an update whose name variable matches this client's own user reaches
			// onLobbyDataRecieved. An update without the name variable is dropped.
			if (onLobbyDataRecieved != null && username == sfs.MySelf.Name)
			{
					onLobbyDataRecieved(username, balance, rooms);
			}
		}

		private void OnLoginError(BaseEvent evt)
		{
			if (onLoginError != null)
			{
				// The code is passed on as a string; the login controller parses it back to an
				// int.
				string errCode = evt.Params["errorCode"].ToString();
				onLoginError((string)evt.Params["errorMessage"],errCode);
			}
		}

		private void OnConnectionLost(BaseEvent evt)
		{
            Debug.Log("OnConnectionLost");
			// noOfRetryAttempts is reset only by a successful connect. A loss right after a
			// success therefore makes the count 1, below the limit, and allows one retry. A
			// further failed connect raises it to 2, and OnConnection reports false.
			noOfRetryAttempts++;
			canAttempt |= (noOfRetryAttempts < MAX_RETRY_ATTEMPTS);	// This ensures no false update will make canAttempt false. Undesirable!
			// Restarts the one-second countdown that Update uses.
			timeLeft = 1.0f;
			String reason = (String)evt.Params["reason"];
			if (onConnectionLost != null)
			{
				onConnectionLost("Connection was lost; reason is: " + reason);
			}
            
		}

        private void OnConnection(BaseEvent evt)
        {
			conAttemptEndTime = Time.time;
            if ((bool)evt.Params["success"] == true)
            {
				noOfRetryAttempts = 0;
				canAttempt = false;
				// A handshake of 8 seconds or more marks the connection as slow. Nothing in this
				// class clears the flag, so it stays set after a later fast connect.
				if ((conAttemptEndTime - conAttemptStartTime) >= 8.0)
				{
					slowInternetConnectivity = true;
				}
                if (onConnection != null)
                {
                    onConnection(true);
                }
            }
            else
            {
				timeLeft = 1.0f;
				// Example: the first failed attempt makes the count 1, below 2, so the retry panel
				// shows and Update reconnects. The second makes it 2, and listeners get
				// onConnection(false).
				noOfRetryAttempts++;
				if (noOfRetryAttempts < MAX_RETRY_ATTEMPTS)
				{
                    UIManager.Instance.retryConPanel.SetActive(true);
					canAttempt = true;
				}
                else if (onConnection != null)
                {
                    onConnection(false);
                }
            }
        }

		private void OnExtensionResponse(BaseEvent evt)
		{
			String cmd = (String)evt.Params["cmd"];
			// The params object is cast to SFSObject and handed on as ISFSObject.
			ISFSObject respData = (SFSObject)evt.Params["params"];
			if (onExtensionResponse != null)
			{
				onExtensionResponse(cmd, respData);
			}
		}

		private void OnUserLeaveRoom(BaseEvent evt)
		{
			Room room = (Room)evt.Params["room"];
			User user = (User)evt.Params["user"];
			// Only this user's own exit from a game room is forwarded. Other users leaving, or
			// anyone leaving a non-game room, is ignored.
			if(room.IsGame && user.IsItMe)
			{
				if (onUserLeaveRoom != null)
				{
					onUserLeaveRoom();
				}
			}
		}

		private void OnConnectionResume(BaseEvent evt)
		{
			// After a resumed connection, the extension of the last joined room is sent a resume
			// command.
			SFSObject sfsObject = new SFSObject();
			sfsObject.PutUtfString("cmd", "resume");
			SendExtensionRequest("resume", sfsObject);
			Debug.Log("Connection Resumed");
		}
        #endregion

		public static bool IsInitialized
		{
			get { return sfs != null; }
		}

        public static bool IsConnected
        {
            get { return sfs != null && sfs.IsConnected; }
        }

		public void SendLoginRequest(string username, string password)
		{
			ISFSObject loginParams = new SFSObject();
			// The version, the chosen adapter's MAC address and a fixed device type go with the
			// credentials, and the login targets the client's current zone.
			loginParams.PutText("game_version", Application.version);
			loginParams.PutText("mac_address", GetMacAddress());
			loginParams.PutText("device_type", "P");
			sfs.Send(new LoginRequest(username, password, sfs.CurrentZone, loginParams));
		}

		private string GetMacAddress()
        {
			string strMac = string.Empty;
			long bestSpeedSoFar = -1;
			// Picks the adapter with the highest reported Speed whose physical address has at
			// least 12 characters. On a tie the first one found wins; with no match the result is
			// empty.
			foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
			{
				string temp = adapter.GetPhysicalAddress().ToString();
				if (adapter.Speed > bestSpeedSoFar && !string.IsNullOrEmpty(temp) && temp.Length >= 12)
				{
					Debug.Log("New Max Speed = " + adapter.Speed + ", MAC: " + temp);
					bestSpeedSoFar = adapter.Speed;
					strMac = temp;
				}
			}
			return strMac;
        }

		/// <summary>
		/// Send logout request
		/// </summary>
		public void SendLogoutRequest()
		{
			sfs.Send(new LogoutRequest());
		}

        /// <summary>
        /// This request will be send every 120 sec to restart the seesion timer.
        /// </summary>
        private void SendNeverExpireSessionRequest()
        {
            // Sends the dummy request only while connected and inside a game room; otherwise the
            // tick does nothing.
            if (sfs.IsConnected)
            {
                Room room = sfs.LastJoinedRoom;
                if (room != null && room.IsGame)
                {
                    SendExtensionRequest("dummy", new SFSObject());
                }
            }
        }

		/// <summary>
		/// User clickced on any game icon on lobby screen, make a join request
		/// </summary>
		public void JoinRoom(string roomName)
		{
            Debug.Log("roomName: " + roomName);
            ISFSObject sfsObject = new SFSObject();
			sfsObject.PutText("room_name", roomName);
			sfsObject.PutText("game_version", Application.version);
			// RT2 is sent as game type D, and every other room as P.
			sfsObject.PutText("game_type", roomName == "RT2" ? "D" : "P");

			// Sent as an extension command on the last joined room rather than as a SmartFox join
			// request.
			Instance.SendExtensionRequest("join_room", sfsObject);
		}

		/// <summary>
		/// Leave the room joined 
		/// </summary>
		public void LeaveRoom()
		{
			// Leaves whichever room was joined last.
			Room room = sfs.LastJoinedRoom;
			sfs.Send(new LeaveRoomRequest(room));
		}

		/// <summary>
		/// Send Extension Request to server for the last joined room over TCP
		/// </summary>
		/// <param name="cmd"></param>
		/// <param name="requestData"></param>
		public void SendExtensionRequest(string cmd, ISFSObject requestData)
		{
			Debug.Log("Extension Request : " + cmd);

			Room room = sfs.LastJoinedRoom;

			ExtensionRequest request = new ExtensionRequest(cmd, requestData, room, false);
			sfs.Send(request);
		}

		public User MySelf()
		{
			return sfs.MySelf;
		}

		public User GetUserById(int userId)
		{
			return sfs.UserManager.GetUserById(userId);
		}

		public String GetLastJoinedRoomName()
		{
			return sfs.LastJoinedRoom.Name;
		}

		public bool IsSlowInternetConnectivity
		{
			get
			{
				return slowInternetConnectivity;
			}
		}

        /// *****************************
        /// SmartFox Client methods Below
        /// *****************************
        public void OnApplicationQuit()
        {
            // The listeners are removed before disconnecting, so the disconnect does not run the
            // connection-lost teardown during quit.
            if (IsConnected)
            {
                sfs.RemoveAllEventListeners();
                sfs.Disconnect();
            }
        }
    }
}
