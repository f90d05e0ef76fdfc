/*
 * Tests SFSConnect against the server without the program around it. Each test resets the engine,
 * builds a connected SFSConnect, subscribes to its events, sends a login request and runs frames
 * until the awaited callback fires. The connection is closed in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using Xunit;

namespace Galnevio.Tests
{
    [Collection("engine")]
    public class SFSConnectTests
    {
        // Runs frames in real time until the condition holds (at most 5 s).
        static void RunUntil(Func<bool> condition)
        {
            // The deadline is wall-clock time, so slow frames mean fewer frames run, not a longer
            // wait.
            DateTime deadline = DateTime.UtcNow.AddSeconds(5);
            while (!condition() && DateTime.UtcNow < deadline)
            {
                Engine.RunFrame();
                Thread.Sleep(10);
            }
            // Checked again after the loop, so a condition that became true on the last frame
            // passes and a timeout fails the test.
            Assert.True(condition());
        }

        // SFSConnect as the program has it, connected as LoginController.Reconnect does.
        static SFSConnect Connect()
        {
            Engine.Reset();
            SFSConnect sfsConnect = new GameObject("SFSConnect").AddComponent<SFSConnect>();
            // Null means no answer yet; the handler stores true or false, so the wait ends on
            // either outcome and the assert below separates them.
            bool? connected = null;
            sfsConnect.onConnection += success => connected = success;
            sfsConnect.InitSmartFox();
            sfsConnect.Connect();
            RunUntil(() => connected != null);
            Assert.True(connected);
            return sfsConnect;
        }

        [Fact]
        public void LoginGivesTheLobbyDataAndTheLobby()
        {
            SFSConnect sfsConnect = Connect();
            try
            {
                List<string> events = new List<string>();
                sfsConnect.onLoginSuccess += () => events.Add("login");
                sfsConnect.onLobbyDataRecieved += (name, balance, rooms) => events.Add(name + " " + balance + " " + rooms);
                sfsConnect.onUDPInitSuccess += () => events.Add("lobby");
                sfsConnect.SendLoginRequest("demo", "demo123");
                RunUntil(() => events.Contains("lobby"));

                // Events are recorded in arrival order, so this also checks that login comes
                // before the lobby data, which comes before the lobby.
                Assert.Equal(new[] { "login", "demo 10000 TC1,DC1,LC12_1,JJ1,STW1,STW2,RT1,RT2,RT3", "lobby" }, events);
                Assert.Equal("demo", sfsConnect.MySelf().Name);
            }
            finally
            {
                // Closing in finally lets a failed assertion still end the connection before the
                // next test in the collection.
                sfsConnect.OnApplicationQuit();
            }
        }

        [Fact]
        public void AWrongPasswordIsALoginError()
        {
            SFSConnect sfsConnect = Connect();
            try
            {
                string[] error = null;
                sfsConnect.onLoginError += (message, code) => error = new[] { message, code };
                sfsConnect.SendLoginRequest("demo", "wrong");
                RunUntil(() => error != null);

                Assert.Equal(new[] { "Incorrect pasword", "201" }, error);
            }
            finally
            {
                sfsConnect.OnApplicationQuit();
            }
        }
    }
}
