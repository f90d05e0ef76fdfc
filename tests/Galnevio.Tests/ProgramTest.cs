using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using Example;
using UnityEngine;
using Xunit;

namespace Galnevio.Tests
{
    /// <summary>
    /// A test of the program from its start as example/ joins it, driven by its input commands and checked on
    /// what its "show" command prints.
    /// </summary>
    public abstract class ProgramTest : IDisposable
    {
        protected const string Balance = "Canvas/Header/Balance/BalChipTxt";
        /// <summary>
        /// Each test gets its own prefs file, so nothing the program remembers, such as a login,
        /// carries into the next test. Dispose deletes it.
        /// </summary>
        readonly string prefs = Path.Combine(Path.GetTempPath(), "galnevio-session-" + Guid.NewGuid() + ".json");

        protected ProgramTest()
        {
            // This is set before StartProgram so the program reads and writes this file from its
            // first frame on.
            PlayerPrefs.FilePath = prefs;
            StartProgram();
        }

        public void Dispose()
        {
            // Quit is asked for only if the program has not already asked for it itself.
            if (!Engine.QuitRequested)
            {
                Application.Quit();
            }
            Engine.Reset();
            File.Delete(prefs);
        }

        // A start of the player: a fresh engine, the first scene, frames until the login form is usable.
        // The SmartFox client is static in SFSConnect and outlives the engine here (a player's ends with its
        // process), so the last run's connection is closed first.
        protected static void StartProgram()
        {
            if (SFSConnect.IsConnected)
            {
                SFSConnect.Instance.OnApplicationQuit();
            }
            Stopwatch clock = Stopwatch.StartNew();
            // This waits at most 5 s for the old connection to drop. The start goes ahead either
            // way.
            while (SFSConnect.IsConnected && clock.Elapsed.TotalSeconds < 5)
            {
                Thread.Sleep(10);
            }
            Engine.Reset();
            Program.Start();
            Frame();
            RunUntil(() => GameObject.Find("LoginButton").GetComponent<UnityEngine.UI.Button>().interactable);
        }

        // One input line as the program applies it, then its frames; returns what it printed.
        protected static string Run(string line)
        {
            StringWriter output = new StringWriter();
            float wait = Program.Execute(line, output);
            Stopwatch clock = Stopwatch.StartNew();
            // The loop is a do-while so there is at least one frame even when Execute returns no
            // wait, and the line's effect shows before the output is read.
            do
            {
                Frame();
            }
            while (clock.Elapsed.TotalSeconds < wait);
            return output.ToString();
        }

        protected static void Frame()
        {
            Engine.RunFrame();
            // The sleep keeps frames near real time, which the server's round clock runs on.
            Thread.Sleep(15);
        }

        protected static string Screen()
        {
            return Run("show");
        }

        protected static void RunUntil(Func<bool> condition, double seconds = 5, string what = null)
        {
            Stopwatch clock = Stopwatch.StartNew();
            while (!condition() && clock.Elapsed.TotalSeconds < seconds)
            {
                Frame();
            }
            // The condition is checked again after the loop, so a timeout fails with the message.
            Assert.True(condition(), what);
        }

        // What the screen shows under one object (a game screen holds over a thousand seats).
        protected static string Shown(string path)
        {
            return Run("show " + path);
        }

        protected static void UntilShown(string line, double seconds = 5, string under = "")
        {
            RunUntil(() => Shown(under).Contains(line), seconds, "not shown: " + line + "\nscreen:\n" + Shown(under));
        }

        // The number that the text at the path shows.
        protected static int Number(string path)
        {
            // This takes the first quoted run of digits. int.Parse throws if there is none.
            return int.Parse(Regex.Match(Shown(path), "\"(\\d+)\"").Groups[1].Value);
        }

        protected static void LogIn(string name, string password)
        {
            Run("type NameInput " + name);
            Run("type PasswordInput " + password);
            Run("click LoginButton");
        }
    }
}
