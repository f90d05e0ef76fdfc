// Stand-in for the game server (SmartFoxServer 2X zone "CalsaRa" and the HTTP report services): runs
// GameServer.Server on 127.0.0.1 until Enter or Ctrl-C, which first stop the games of the players in a game room.
using System;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Server server = new Server(args.Length > 0 ? args[0] : null);
            server.Start();
            Console.WriteLine("Game server stand-in on 127.0.0.1: SmartFox port " + Server.SmartFoxPort + " (zone " + Server.Zone
                + "), HTTP ports " + string.Join(", ", Server.HttpPorts) + ". Press Enter or Ctrl-C to stop.");
            ManualResetEvent quit = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; quit.Set(); };
            new Thread(() => { if (Console.ReadLine() != null) quit.Set(); }) { IsBackground = true }.Start();
            quit.WaitOne();
            server.Stop();
        }
    }
}
