// Stand-in for the SmartFox 2X client API (Sfs2X.SmartFox with its events, requests, ConfigData and
// SFSErrorCodes). It talks to stubs/GameServer over TCP, one message per line: an SFSObject in the JSON form of
// SFSObject.ToJson, whose "m" names the message.
//   client -> server: login {zone, user, pass, params}, logout, leaveRoom {room}, ext {cmd, params, room}, ping
//   server -> client: login {user}, loginError {code, args}, logout, roomJoin {room}, roomJoinError {errorMessage},
//   userExitRoom {room, user}, userVars {user, vars}, ext {cmd, params}, pong
// (room = {id, name, isGame}, user = {id, name}; the room of leaveRoom/ext is the room's id.)
// Messages are read on a network thread and queued; ProcessEvents applies and dispatches them (ThreadSafeMode).
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Entities.Managers;
using Sfs2X.Entities.Variables;
using Sfs2X.Requests;
using Sfs2X.Util;

namespace Sfs2X
{
    public class SmartFox
    {
        private readonly Dictionary<string, EventListenerDelegate> listeners = new Dictionary<string, EventListenerDelegate>();
        private readonly ConcurrentQueue<Action> events = new ConcurrentQueue<Action>();
        private readonly SFSUserManager userManager = new SFSUserManager();
        private readonly List<Room> joinedRooms = new List<Room>();
        private readonly Queue<long> pings = new Queue<long>();     // when each unanswered ping went out
        private TcpClient socket;
        private StreamWriter writer;
        private volatile bool connected;
        private volatile bool connecting;
        /// <summary>
        /// In this stub the reason is only ever "manual" (after Disconnect) or "unknown"; the
        /// SmartFox API can also report reasons such as idle, kick or ban.
        /// </summary>
        private volatile string disconnectReason = "unknown";
        private Timer lagTimer;

        public bool ThreadSafeMode { get; set; } = true;
        public bool IsConnected { get { return connected; } }
        public bool IsConnecting { get { return connecting; } }
        public bool UdpInited { get { return false; } }    // this stand-in has no UDP channel
        public string CurrentZone { get; private set; }
        public User MySelf { get; private set; }
        public Room LastJoinedRoom { get { return joinedRooms.LastOrDefault(); } }
        public IUserManager UserManager { get { return userManager; } }

        public void AddEventListener(string eventType, EventListenerDelegate listener)
        {
            listeners.TryGetValue(eventType, out EventListenerDelegate current);
            listeners[eventType] = current + listener;
        }

        public void RemoveAllEventListeners()
        {
            listeners.Clear();
        }

        /// <summary>
        /// Connect reads only Host, Port and Zone from the config, so Debug and UseBlueBox change
        /// nothing in this stub; the SmartFox API logs its traffic when Debug is set and, with
        /// UseBlueBox, falls back to HTTP tunnelling if the socket connection fails.
        /// </summary>
        public void Connect(ConfigData cfg)
        {
            CurrentZone = cfg.Zone;
            connecting = true;
            disconnectReason = "unknown";
            new Thread(() => Run(cfg.Host, cfg.Port)) { IsBackground = true, Name = "SmartFox" }.Start();
        }

        public void Send(IRequest request)
        {
            Write(((BaseRequest)request).message);
        }

        public void ProcessEvents()
        {
            while (events.TryDequeue(out Action evt))
            {
                evt();
            }
        }

        // Sends a ping every interval seconds, answered or not; each pong raises PING_PONG with the round trip (ms)
        // of its own ping, so a server that stops answering shows as long as it keeps the ping waiting (queueSize,
        // the count of values the SmartFox API averages, is not used). It stops on logout and on disconnection.
        public void EnableLagMonitor(bool enabled, int interval, int queueSize)
        {
            lagTimer?.Dispose();
            lagTimer = null;
            lock (pings)
            {
                pings.Clear();
            }
            if (enabled)
            {
                lagTimer = new Timer(_ => Ping(), null, interval * 1000, interval * 1000);
            }
        }

        public void Disconnect()
        {
            disconnectReason = "manual";
            socket?.Close();
        }

        // Drops the connection as if the network failed.
        public void KillConnection()
        {
            socket?.Close();
        }

        private void Run(string host, int port)
        {
            TcpClient client = new TcpClient();
            try
            {
                client.Connect(host, port);
            }
            catch (SocketException)
            {
                connecting = false;
                Enqueue(() => Dispatch(SFSEvent.CONNECTION, "success", false));
                return;
            }
            socket = client;
            writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\n" };
            connected = true;
            connecting = false;
            Enqueue(() => Dispatch(SFSEvent.CONNECTION, "success", true));
            try
            {
                StreamReader reader = new StreamReader(client.GetStream());
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    Receive(SFSObject.NewFromJsonData(line));
                }
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException)
            {
            }
            client.Close();
            connected = false;
            EnableLagMonitor(false, 0, 0);
            string reason = disconnectReason;
            Enqueue(() =>
            {
                MySelf = null;
                joinedRooms.Clear();
                Dispatch(SFSEvent.CONNECTION_LOST, "reason", reason);
            });
        }

        private void Ping()
        {
            lock (pings)
            {
                pings.Enqueue(Stopwatch.GetTimestamp());
            }
            SFSObject ping = new SFSObject();
            ping.PutUtfString("m", "ping");
            Write(ping);
        }

        private void Write(ISFSObject message)
        {
            if (!connected)
            {
                return;
            }
            try
            {
                lock (writer)
                {
                    writer.WriteLine(message.ToJson());
                }
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException)
            {
                // the reading thread reports the lost connection
            }
        }

        private void Receive(ISFSObject msg)
        {
            if (msg.GetText("m") == "pong")
            {
                lock (pings)
                {
                    if (pings.Count > 0)
                    {
                        int lag = (int)Stopwatch.GetElapsedTime(pings.Dequeue()).TotalMilliseconds;
                        Enqueue(() => Dispatch(SFSEvent.PING_PONG, "lagValue", lag));
                    }
                }
            }
            else
            {
                Enqueue(() => Apply(msg));
            }
        }

        private void Enqueue(Action evt)
        {
            if (ThreadSafeMode)
            {
                events.Enqueue(evt);
            }
            else
            {
                evt();
            }
        }

        // Updates the client's state from a server message and raises its event.
        private void Apply(ISFSObject msg)
        {
            switch (msg.GetText("m"))
            {
                case "login":
                    SFSUser me = GetUser(msg.GetSFSObject("user"));
                    me.IsItMe = true;
                    MySelf = me;
                    // The LOGIN event here carries only "user" in its Params; the SmartFox API's
                    // LOGIN event also carries a "data" object from the server.
                    Dispatch(SFSEvent.LOGIN, "user", me);
                    break;
                case "loginError":
                    short code = (short)msg.GetInt("code");
                    Dispatch(SFSEvent.LOGIN_ERROR, "errorCode", code, "errorMessage", SFSErrorCodes.GetErrorMessage(code, msg.GetSFSArray("args")));
                    break;
                case "logout":
                    EnableLagMonitor(false, 0, 0);
                    MySelf = null;
                    joinedRooms.Clear();
                    Dispatch(SFSEvent.LOGOUT);
                    break;
                case "roomJoin":
                    Room room = new Room(msg.GetSFSObject("room"));
                    joinedRooms.Add(room);
                    Dispatch(SFSEvent.ROOM_JOIN, "room", room);
                    break;
                case "roomJoinError":
                    Dispatch(SFSEvent.ROOM_JOIN_ERROR, "errorMessage", msg.GetText("errorMessage"));
                    break;
                case "userExitRoom":
                    ISFSObject roomData = msg.GetSFSObject("room");
                    Room left = joinedRooms.Find(r => r.Id == roomData.GetInt("id")) ?? new Room(roomData);
                    SFSUser user = GetUser(msg.GetSFSObject("user"));
                    if (user.IsItMe)
                    {
                        joinedRooms.Remove(left);
                    }
                    Dispatch(SFSEvent.USER_EXIT_ROOM, "room", left, "user", user);
                    break;
                case "userVars":
                    SFSUser owner = GetUser(msg.GetSFSObject("user"));
                    SFSObject vars = (SFSObject)msg.GetSFSObject("vars");
                    foreach (string name in vars.GetKeys())
                    {
                        owner.variables[name] = new UserVariable(name, vars.Get<object>(name));
                    }
                    Dispatch(SFSEvent.USER_VARIABLES_UPDATE, "user", owner, "changedVars", vars.GetKeys().ToList());
                    break;
                case "ext":
                    Dispatch(SFSEvent.EXTENSION_RESPONSE, "cmd", msg.GetText("cmd"), "params", msg.GetSFSObject("params"));
                    break;
            }
        }

        private SFSUser GetUser(ISFSObject data)
        {
            User user = userManager.GetUserById(data.GetInt("id"));
            if (user == null)
            {
                user = new SFSUser(data);
                userManager.users[user.Id] = user;
            }
            return (SFSUser)user;
        }

        // Raises an event with the given key/value pairs as its Params.
        private void Dispatch(string type, params object[] keysAndValues)
        {
            Hashtable args = new Hashtable();
            for (int i = 0; i < keysAndValues.Length; i += 2)
            {
                args[keysAndValues[i]] = keysAndValues[i + 1];
            }
            if (listeners.TryGetValue(type, out EventListenerDelegate listener))
            {
                listener(new SFSEvent(type, args));
            }
        }
    }
}

namespace Sfs2X.Core
{
    public delegate void EventListenerDelegate(BaseEvent evt);

    public class BaseEvent
    {
        public string Type { get; private set; }
        public IDictionary Params { get; private set; }

        public BaseEvent(string type, IDictionary args)
        {
            Type = type;
            Params = args;
        }
    }

    public class SFSEvent : BaseEvent
    {
        public const string CONNECTION = "connection";
        public const string CONNECTION_LOST = "connectionLost";
        /// <summary>
        /// This stub never raises CONNECTION_RETRY or CONNECTION_RESUME, so any loss of the socket,
        /// including KillConnection, goes straight to CONNECTION_LOST; the SmartFox API raises
        /// these two while it tries to reconnect after an unexpected loss.
        /// </summary>
        public const string CONNECTION_RETRY = "connectionRetry";
        public const string CONNECTION_RESUME = "connectionResume";
        public const string LOGIN = "login";
        public const string LOGIN_ERROR = "loginError";
        public const string LOGOUT = "logout";
        public const string ROOM_JOIN = "roomJoin";
        public const string ROOM_JOIN_ERROR = "roomJoinError";
        public const string USER_EXIT_ROOM = "userExitRoom";
        public const string USER_VARIABLES_UPDATE = "userVariablesUpdate";
        public const string EXTENSION_RESPONSE = "extensionResponse";
        public const string PING_PONG = "pingPong";

        public SFSEvent(string type, IDictionary args) : base(type, args)
        {
        }
    }
}

namespace Sfs2X.Requests
{
    public interface IRequest
    {
    }

    // A request is the message it sends.
    public abstract class BaseRequest : IRequest
    {
        internal readonly SFSObject message = new SFSObject();

        protected BaseRequest(string name)
        {
            message.PutUtfString("m", name);
        }
    }

    public class LoginRequest : BaseRequest
    {
        public LoginRequest(string userName, string password, string zoneName, ISFSObject parameters) : base("login")
        {
            message.PutUtfString("zone", zoneName);
            message.PutUtfString("user", userName);
            message.PutUtfString("pass", password);
            message.PutSFSObject("params", parameters);
        }
    }

    public class LogoutRequest : BaseRequest
    {
        public LogoutRequest() : base("logout")
        {
        }
    }

    public class LeaveRoomRequest : BaseRequest
    {
        public LeaveRoomRequest(Room room) : base("leaveRoom")
        {
            message.PutInt("room", room.Id);
        }
    }

    // useUDP is ignored: this stand-in only has the TCP channel.
    public class ExtensionRequest : BaseRequest
    {
        public ExtensionRequest(string extCmd, ISFSObject parameters, Room room, bool useUDP) : base("ext")
        {
            message.PutUtfString("cmd", extCmd);
            message.PutSFSObject("params", parameters);
            if (room != null)
            {
                message.PutInt("room", room.Id);
            }
        }
    }
}

namespace Sfs2X.Util
{
    public class ConfigData
    {
        public string Host { get; set; }
        public int Port { get; set; }
        public string Zone { get; set; }
        public bool Debug { get; set; }
        public bool UseBlueBox { get; set; }
    }

    // Error messages by code; "{0}", "{1}", ... in a message are filled from the server's parameters.
    public static class SFSErrorCodes
    {
        private static readonly Dictionary<int, string> messages = new Dictionary<int, string>();

        public static void SetErrorMessage(int code, string message)
        {
            messages[code] = message;
        }

        internal static string GetErrorMessage(int code, ISFSArray args)
        {
            string message = messages.TryGetValue(code, out string m) ? m : "Error " + code;
            return string.Format(message, args.Cast<object>().ToArray());
        }
    }
}
