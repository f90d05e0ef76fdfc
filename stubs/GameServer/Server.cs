// Stand-in for the game server: the SmartFoxServer 2X zone "CalsaRa" with its extension (login with the version
// check, lobby, game rooms and their rounds (Rounds.cs), password change) and the HTTP services (the installer of
// the served version, the reports), on 127.0.0.1. It speaks the line protocol of the Sfs2X
// stand-in (stubs/Sfs2X/SmartFox.cs). Accounts (name, password, balance, rooms) come from accounts.json; a
// changed password is kept in memory for the server's lifetime.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using System.Threading;
using Sfs2X.Entities.Data;

namespace GameServer
{
    internal class Account
    {
        public string Name { get; set; }
        public string Password { get; set; }
        public int Balance { get; set; }
        public List<string> Rooms { get; set; }
        public bool AutoClaim { get; set; }
    }

    // A client connection and the user logged in on it.
    internal class Session
    {
        public readonly TcpClient Client;
        public readonly StreamWriter Writer;
        public Account Account;
        public int UserId;
        public string GameRoom;

        public Session(TcpClient client)
        {
            Client = client;
            Writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\n" };
        }

        public void Send(ISFSObject message)
        {
            // Each message goes out as one newline-terminated line of JSON text, whereas
            // SmartFoxServer 2X itself sends SFSObjects over TCP in its binary serialization.
            Writer.WriteLine(message.ToJson());
        }

        public SFSObject User()
        {
            SFSObject user = new SFSObject();
            user.PutInt("id", UserId);
            user.PutUtfString("name", Account.Name);
            return user;
        }
    }

    public partial class Server
    {
        public const string Zone = "CalsaRa";
        public const int SmartFoxPort = 9938;
        public static readonly int[] HttpPorts = { 8088, 8081 };
        public static readonly string[] GameRooms = { "TC1", "DC1", "LC12_1", "JJ1", "STW1", "STW2", "RT1", "RT2", "RT3" };
        // The new version's installer (a blank placeholder), served over HTTP for the client's update dialog.
        private const string InstallerPath = "/calsara/download/TripleChance.exe";
        private static readonly byte[] Installer = new byte[256 * 1024];

        // The client version the server serves (GALNEVIO_GAME_VERSION; by default the example's Application.version).
        private static string GameVersion
        {
            get { return Environment.GetEnvironmentVariable("GALNEVIO_GAME_VERSION") ?? "1.0"; }
        }

        private readonly object gate = new object();
        private readonly Dictionary<string, Account> accounts;
        private readonly Dictionary<string, SFSObject> rooms = new Dictionary<string, SFSObject>();
        private readonly SFSObject lobby;
        private readonly List<Session> sessions = new List<Session>();
        private readonly List<HttpListener> httpListeners = new List<HttpListener>();
        private TcpListener listener;
        private int lastUserId;

        public Server(string accountsFile = null)
        {
            string json = File.ReadAllText(accountsFile ?? Path.Combine(AppContext.BaseDirectory, "accounts.json"));
            accounts = JsonSerializer.Deserialize<List<Account>>(json, new JsonSerializerOptions { PropertyNameCaseInsensitive = true })
                .ToDictionary(a => a.Name);
            lobby = RoomData(0, "Lobby", false);
            for (int i = 0; i < GameRooms.Length; i++)
            {
                rooms[GameRooms[i]] = RoomData(i + 1, GameRooms[i], true);
            }
        }

        public void Start()
        {
            listener = new TcpListener(IPAddress.Loopback, SmartFoxPort);
            listener.Start();
            Background(AcceptClients);
            foreach (int port in HttpPorts)
            {
                HttpListener http = new HttpListener();
                http.Prefixes.Add("http://127.0.0.1:" + port + "/");
                http.Start();
                httpListeners.Add(http);
                Background(() => ServeHttp(http));
            }
            StartRounds();
        }

        // Stops the players' games ("stop"), then closes every connection.
        public void Stop()
        {
            running = false;
            listener.Stop();
            httpListeners.ForEach(h => h.Close());
            httpListeners.Clear();
            lock (gate)
            {
                sessions.Where(s => s.Account != null && s.GameRoom != null).ToList().ForEach(s => Send(s, "stop", new SFSObject()));
                sessions.ForEach(s => s.Client.Close());
            }
        }

        private static void Background(ThreadStart run)
        {
            new Thread(run) { IsBackground = true }.Start();
        }

        private static SFSObject RoomData(int id, string name, bool isGame)
        {
            SFSObject room = new SFSObject();
            room.PutInt("id", id);
            room.PutUtfString("name", name);
            room.PutBool("isGame", isGame);
            return room;
        }

        private static SFSObject Message(string name)
        {
            SFSObject message = new SFSObject();
            message.PutUtfString("m", name);
            return message;
        }

        private void AcceptClients()
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    Background(() => Serve(client));
                }
            }
            catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
            {
                // stopped
            }
        }

        private void Serve(TcpClient client)
        {
            Session session = new Session(client);
            lock (gate)
            {
                sessions.Add(session);
            }
            try
            {
                StreamReader reader = new StreamReader(client.GetStream());
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    ISFSObject message = SFSObject.NewFromJsonData(line);
                    lock (gate)
                    {
                        Handle(session, message);
                    }
                }
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException)
            {
            }
            lock (gate)
            {
                sessions.Remove(session);
            }
            client.Close();
        }

        private void Handle(Session session, ISFSObject message)
        {
            switch (message.GetText("m"))
            {
                case "login":
                    Login(session, message.GetText("user"), message.GetText("pass"), message.GetSFSObject("params").GetText("game_version"));
                    break;
                case "ping":
                    session.Send(Message("pong"));
                    break;
                case "logout":
                    session.Account = null;
                    session.GameRoom = null;
                    session.Send(Message("logout"));
                    break;
                case "leaveRoom":
                    ExitGameRoom(session);
                    break;
                case "ext":
                    if (session.Account != null)
                    {
                        Extension(session, message.GetText("cmd"), message.GetSFSObject("params"));
                    }
                    break;
            }
        }

        // Error codes as the client's SFSConnect names them: 200 empty name or password, 201 wrong password,
        // 202 unknown user, 203 already logged in, 204 a client version the server does not serve.
        private void Login(Session session, string name, string password, string version)
        {
            accounts.TryGetValue(name ?? string.Empty, out Account account);
            int code = string.IsNullOrEmpty(name) || string.IsNullOrEmpty(password) ? 200
                : version != GameVersion ? 204
                : account == null ? 202
                : account.Password != password ? 201
                : sessions.Any(s => s.Account == account) ? 203
                : 0;
            if (code != 0)
            {
                SFSObject error = Message("loginError");
                error.PutInt("code", code);
                SFSArray args = new SFSArray();
                args.AddUtfString(name);
                error.PutSFSArray("args", args);
                session.Send(error);
                return;
            }
            session.Account = account;
            session.UserId = ++lastUserId;
            SFSObject login = Message("login");
            login.PutSFSObject("user", session.User());
            session.Send(login);

            SFSObject vars = new SFSObject();
            vars.PutUtfString("name", account.Name);
            vars.PutUtfString("balance", account.Balance.ToString());
            vars.PutUtfString("rooms", string.Join(",", account.Rooms));
            SFSObject update = Message("userVars");
            update.PutSFSObject("user", session.User());
            update.PutSFSObject("vars", vars);
            session.Send(update);

            SFSObject join = Message("roomJoin");
            join.PutSFSObject("room", lobby);
            session.Send(join);
        }

        // The zone extension, by command; in a game room, its round's commands.
        private void Extension(Session session, string cmd, ISFSObject data)
        {
            games.TryGetValue(session.GameRoom ?? string.Empty, out Room game);
            switch (cmd)
            {
                case "spawn" when game != null:
                    Spawn(session, game);
                    break;
                case "current_time" when game != null:
                    CurrentTime(session, game);
                    break;
                case "PRINTER_BET" when game != null:
                    PlaceBet(session, game, data);
                    break;
                case "bet" when game != null:
                    PlaceBet(session, game, data, true);
                    break;
                case "PRINTER_CLAIM_TICKET":
                    ClaimTicket(session, data);
                    break;
                case "PRINTER_CLAIM_TODAY_TICKETS" when game != null:
                    ClaimTodayTickets(session, game, data);
                    break;
                case "PRINTER_DELETE" when game != null:
                    DeleteTicket(session, game, data);
                    break;
                case "PRINTER_AUTO_CLAIM":
                    AutoClaim(session, data);
                    break;
                case "join_room":
                    JoinGameRoom(session, data.GetText("room_name"));
                    break;
                case "close_game":
                    ExitGameRoom(session);
                    break;
                case "password_change":
                    ChangePassword(session, data);
                    break;
                // check_network_delay, dummy and resume are accepted; the client expects no answer.
            }
        }

        // A wrong current password is refused; the answer tells whether the password was changed.
        private static void ChangePassword(Session session, ISFSObject data)
        {
            bool changed = data.GetText("cur_password") == session.Account.Password;
            if (changed)
            {
                session.Account.Password = data.GetText("new_password");
            }
            SFSObject answer = new SFSObject();
            answer.PutBool("changed", changed);
            Send(session, "password_change", answer);
        }

        private void JoinGameRoom(Session session, string roomName)
        {
            if (!session.Account.Rooms.Contains(roomName) || !rooms.TryGetValue(roomName, out SFSObject room))
            {
                SFSObject error = Message("roomJoinError");
                error.PutUtfString("errorMessage", "Room " + roomName + " is not assigned to " + session.Account.Name);
                session.Send(error);
                return;
            }
            ExitGameRoom(session);
            session.GameRoom = roomName;
            SFSObject join = Message("roomJoin");
            join.PutSFSObject("room", room);
            session.Send(join);
        }

        // The user leaves its game room and stays in the lobby.
        private void ExitGameRoom(Session session)
        {
            if (session.GameRoom == null)
            {
                return;
            }
            SFSObject exit = Message("userExitRoom");
            exit.PutSFSObject("room", rooms[session.GameRoom]);
            exit.PutSFSObject("user", session.User());
            session.GameRoom = null;
            session.Send(exit);
        }

        private void ServeHttp(HttpListener http)
        {
            try
            {
                while (true)
                {
                    Answer(http.GetContext());
                }
            }
            catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException)
            {
                // stopped
            }
        }

        // The HTTP services (ports 8088 and 8081) answer here: the installer, and the report services (Reports.cs).
        private void Answer(HttpListenerContext context)
        {
            if (context.Request.Url.AbsolutePath != InstallerPath)
            {
                Report(context);
                return;
            }
            context.Response.ContentType = "application/octet-stream";
            context.Response.ContentLength64 = Installer.Length;
            context.Response.OutputStream.Write(Installer, 0, Installer.Length);
            context.Response.Close();
        }
    }
}
