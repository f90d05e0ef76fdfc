/*
 * End-to-end tests that start the program against the run's game server and steer it only through
 * ProgramTest's text commands: log in, click, type, toggle, key, wait and quit. They check the
 * lines of object paths and texts that the program prints. The path runs from login errors and
 * remember-me, through the lobby, password change, a refused version, mute and tabs, to logout,
 * quit and a lost connection. Tests that stop the shared server or set environment variables undo
 * that in a finally block, because later tests share both.
 */
using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;

namespace Galnevio.Tests
{
    /// <summary>
    /// The session jobs, each from the start of the program as example/ joins it, driven by its input commands
    /// and checked on what its "show" command prints.
    /// </summary>
    [Collection("engine")]
    public class SessionTests : ProgramTest
    {
        /// <summary>
        /// The server of the whole test run; some tests stop it and start it again.
        /// </summary>
        readonly GameServerFixture fixture;

        public SessionTests(GameServerFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void LogInShowsNameAndBalanceOrWhyNot()
        {
            // Three refused logins each get their own message, then the demo account logs in and
            // the header shows the upper-cased name and 10000 points.
            LogIn("demo", "");
            UntilShown("Canvas/FrontPanel/Login/LoginErrorTxt: \"Empty username or password..\"");
            LogIn("nobody", "secret");
            UntilShown("Canvas/FrontPanel/Login/LoginErrorTxt: \"Invalid Username\"");
            LogIn("demo", "wrong");
            UntilShown("Canvas/FrontPanel/Login/LoginErrorTxt: \"Incorrect pasword\"");

            LogIn("demo", "demo123");
            UntilShown("Canvas/Header/UsernameTxt: \"Welcome, DEMO\"");
            string screen = Screen();
            Assert.Contains("Canvas/Header/Balance/BalChipTxt: \"10000\"", screen);
            Assert.DoesNotContain("Canvas/FrontPanel/Login/", screen);
        }

        [Fact]
        public void RememberMeFillsTheFormAtTheNextStart()
        {
            // Remember-me is switched on before the login, and the program is quit and started
            // again to see what it loads into the form.
            Run("toggle RememberMe");
            LogIn("demo", "demo123");
            UntilShown("\"Welcome, DEMO\"");
            Run("quit");
            StartProgram();
            string screen = Screen();
            Assert.Contains("Canvas/FrontPanel/Login/NameInput: input \"demo\"", screen);
            Assert.Contains("Canvas/FrontPanel/Login/PasswordInput: input \"demo123\"", screen);
            Assert.Contains("Canvas/FrontPanel/Login/RememberMe: toggle on", screen);

            // The form is still filled, so switching the box off and clicking Login logs in again.
            // The next start must show an empty form, and the stored preferences file must no
            // longer hold the password.
            Run("toggle RememberMe");
            Run("click LoginButton");
            UntilShown("\"Welcome, DEMO\"");
            Run("quit");
            StartProgram();
            screen = Screen();
            Assert.Contains("Canvas/FrontPanel/Login/NameInput: input \"\"", screen);
            Assert.Contains("Canvas/FrontPanel/Login/PasswordInput: input \"\"", screen);
            Assert.Contains("Canvas/FrontPanel/Login/RememberMe: toggle off", screen);
            Assert.DoesNotContain("demo123", File.ReadAllText(PlayerPrefs.FilePath));
        }

        [Fact]
        public void TheLobbyShowsTheAssignedGamesAndJoinsOne()
        {
            // The wheels account has four assigned rooms; their buttons are listed, and the other
            // rooms are absent from the lobby.
            LogIn("wheels", "wheels123");
            UntilShown("\"Welcome, WHEELS\"");
            string screen = Screen();
            foreach (string room in new[] { "TC1", "DC1", "STW1", "STW2" })
            {
                Assert.Contains("Canvas/FrontPanel/Lobby/" + room + "/Text:", screen);
            }
            foreach (string room in new[] { "LC12_1", "JJ1", "RT1", "RT2", "RT3" })
            {
                Assert.DoesNotContain("Canvas/FrontPanel/Lobby/" + room + "/", screen);
            }

            // Joining DC1 sets the game type and shows the loader while the game loads.
            Run("click DC1");
            RunUntil(() => UIManager.Instance.gameType == UIManager.GameType.DOUBLE_CHANCE_P);
            Assert.Contains("Canvas/GameLoader/Text: \"Loading...\"", Screen());
        }

        [Fact]
        public void ChangePasswordChecksTheFieldsAndChangesIt()
        {
            LogIn("broke", "broke123");
            UntilShown("\"Welcome, BROKE\"");
            // The dialog's checks come in this order: empty fields, then a confirmation that
            // differs from the new password, then a wrong current password, and finally a success
            // that closes the dialog.
            Run("click KeyBtn");
            Run("click ChangeButton");
            UntilShown("Canvas/AlertDialog/Message: \"Password can't be empty!\"");
            Run("click Canvas/AlertDialog/CloseButton");
            Run("type CurPassword broke123");
            Run("type NewPassword fresh456");
            Run("type ConfirmPassword fresh457");
            Run("click ChangeButton");
            UntilShown("Canvas/AlertDialog/Message: \"Confirm password is not same as current password!\"");
            Run("click Canvas/AlertDialog/CloseButton");
            Run("type ConfirmPassword fresh456");
            Run("type CurPassword broke124");
            Run("click ChangeButton");
            UntilShown("Canvas/AlertDialog/Message: \"Please check your current password!\"");
            Run("click Canvas/AlertDialog/CloseButton");
            Run("type CurPassword broke123");
            Run("click ChangeButton");
            UntilShown("Canvas/AlertDialog/Message: \"Your password has been changed SUCCESSFULLY!\"");
            Assert.DoesNotContain("Canvas/PasswordDialog/", Screen());
            Run("click Canvas/AlertDialog/CloseButton");

            // After logging out, only the new password logs in.
            Run("click ExitBtn");
            Run("click YesButton");
            UntilShown("Canvas/FrontPanel/Login/NameInput");
            LogIn("broke", "broke123");
            UntilShown("Canvas/FrontPanel/Login/LoginErrorTxt: \"Incorrect pasword\"");
            LogIn("broke", "fresh456");
            UntilShown("\"Welcome, BROKE\"");

            // back to the password the other tests know
            Run("click KeyBtn");
            Run("type CurPassword fresh456");
            Run("type NewPassword broke123");
            Run("type ConfirmPassword broke123");
            // Return submits the dialog just as the Change button does.
            Run("key Return");
            UntilShown("SUCCESSFULLY");
        }

        [Fact]
        public void AnotherVersionGetsTheInstallerAndNoLogin()
        {
            // TEMP is pointed at a new folder, where the installer is expected, and the game
            // version variable is set to 1.1. The login is then expected to be refused with the
            // upgrade message.
            string temp = Directory.CreateTempSubdirectory().FullName;
            Environment.SetEnvironmentVariable("TEMP", temp);
            Environment.SetEnvironmentVariable("GALNEVIO_GAME_VERSION", "1.1");
            try
            {
                LogIn("demo", "demo123");
                UntilShown("Canvas/UpdateDialog/Text: \"Saved in disk\"");
                Assert.Contains("LoginErrorTxt: \"Please upgrade to the latest version to continue playing Triple Chance.\"", Screen());
                // The saved installer must be 256 × 1024 = 262144 bytes.
                Assert.Equal(256 * 1024, new FileInfo(Path.Combine(temp, "Triple Chance.exe")).Length);
                Run("click Canvas/UpdateDialog/CloseButton");
                // A second login runs the same download again and still never reaches the header.
                Run("click LoginButton");
                UntilShown("Canvas/UpdateDialog/Text: \"Saved in disk\"");
                Assert.DoesNotContain("Canvas/Header/", Screen());

                // a download that fails is neither saved nor started
                File.Delete(Path.Combine(temp, "Triple Chance.exe"));
                // Appending .missing to the dialog's address makes the next download fail.
                UIManager.Instance.updateDialog.GetComponent<UpdateDialog>().url += ".missing";
                Run("click Canvas/UpdateDialog/CloseButton");
                Run("click LoginButton");
                UntilShown("Canvas/UpdateDialog/Text: \"Download failed\"");
                Assert.False(File.Exists(Path.Combine(temp, "Triple Chance.exe")));
            }
            finally
            {
                // Setting a variable to null removes it from the process, so later tests run
                // without the version and temp folder set here.
                Environment.SetEnvironmentVariable("GALNEVIO_GAME_VERSION", null);
                Environment.SetEnvironmentVariable("TEMP", null);
                Directory.Delete(temp, true);
            }
        }

        // The server stand-in run alone (as `dotnet run --project stubs/GameServer`) in place of the run's one, and
        // a fresh start of the program on it with TC1 open.
        Process GameOnServerAlone()
        {
            // The shared server is stopped first, then a separate process is started from the test
            // output folder with the accounts file.
            fixture.Server.Stop();
            Process server = Process.Start(new ProcessStartInfo("dotnet", "GameServer.dll test-accounts.json")
            {
                WorkingDirectory = AppContext.BaseDirectory, RedirectStandardInput = true, RedirectStandardOutput = true
            });
            // Reading the server's first output line waits until it has written something, and
            // only then does the program connect.
            server.StandardOutput.ReadLine();
            StartProgram();
            LogIn("demo", "demo123");
            UntilShown("\"Welcome, DEMO\"");
            Run("click TC1");
            UntilShown("Canvas/Header/TCTab/Text: \"TRIPLE CHANCE TIMER\"", 5, "Canvas/Header");
            return server;
        }

        void BackToTheRunsServer(Process server)
        {
            // The process is killed only if it is still running, and it is awaited either way, so
            // the shared server starts only after this one has ended.
            if (!server.HasExited)
            {
                server.Kill();
            }
            server.WaitForExit();
            fixture.Server.Start();
        }

        [Fact]
        public void TheServerShuttingDownStopsTheGame()
        {
            Process server = GameOnServerAlone();
            try
            {
                // An empty line on the server's standard input is how this test makes the server
                // shut down. The program is then expected to report the loss and fall back to the
                // login screen.
                server.StandardInput.WriteLine();
                UntilShown("Canvas/AlertDialog/Message: \"Unable to connect server...\"");
                Assert.Contains("Canvas/FrontPanel/Login/LoginButton", Screen());
            }
            finally
            {
                BackToTheRunsServer(server);
            }
        }

        [Fact]
        public void AServerThatKeepsThePingWaitingOverFiveSecondsStopsTheGame()
        {
            Process server = GameOnServerAlone();
            try
            {
                UntilShown("Canvas/Game90/MsgTxt: \"Place your chips\"", 40, "Canvas/Game90/MsgTxt");
                // 7 s: the first ping of the pause goes out within the monitor's 2 s and waits over 5 s
                Process.Start("kill", "-STOP " + server.Id).WaitForExit();
                Run("wait 7");
                // SIGCONT resumes the server that SIGSTOP froze for the whole wait; by then the
                // game is expected to have given up on the connection.
                Process.Start("kill", "-CONT " + server.Id).WaitForExit();
                UntilShown("Canvas/AlertDialog/Message: \"Unable to connect server...\"");
                Assert.Contains("Canvas/FrontPanel/Login/LoginButton", Screen());
            }
            finally
            {
                BackToTheRunsServer(server);
            }
        }

        [Fact]
        public void MuteSilencesEverySourceAndTheNextClickBringsThemBack()
        {
            LogIn("demo", "demo123");
            UntilShown("\"Welcome, DEMO\"");
            // A win effect is started first so that at least one source is playing when mute is
            // clicked. Mute must leave every source disabled and silent, and the second click
            // enables them all again.
            AudioManager.Instance.PlayEffects(AudioManager.Effects.WIN);
            Run("click MuteButton");
            Assert.All(UnityEngine.Object.FindObjectsOfType<AudioSource>(), source => Assert.False(source.enabled || source.isPlaying));
            Run("click MuteButton");
            Assert.All(UnityEngine.Object.FindObjectsOfType<AudioSource>(), source => Assert.True(source.enabled));
        }

        [Fact]
        public void AGameOpensWithItsTabAndHidesTheLobbyWhoseTabCannotBeClicked()
        {
            LogIn("demo", "demo123");
            UntilShown("\"Welcome, DEMO\"");
            Run("click TC1");
            UntilShown("Canvas/Header/TCTab/Text: \"TRIPLE CHANCE TIMER\"", 5, "Canvas/Header");
            Assert.DoesNotContain("Canvas/FrontPanel/", Screen());

            // Run returns what the command printed; clicking a button that cannot be interacted
            // with prints this refusal and changes nothing on screen.
            Assert.Equal("LobbyTab is not interactable", Run("click LobbyTab").Trim());
            Assert.DoesNotContain("Canvas/FrontPanel/", Screen());
        }

        [Fact]
        public void LogOutThenExitQuits()
        {
            LogIn("demo", "demo123");
            UntilShown("\"Welcome, DEMO\"");
            // Exit inside the session logs out to the login screen without quitting; the same exit
            // on the login screen then asks the engine to quit.
            Run("click ExitBtn");
            Run("click YesButton");
            UntilShown("Canvas/FrontPanel/Login/LoginButton/Text: \"LOGIN\"");
            Assert.DoesNotContain("Canvas/Header/", Screen());
            Assert.False(Engine.QuitRequested);

            Run("click ExitButton");
            Run("click YesButton");
            Assert.True(Engine.QuitRequested);
        }

        [Fact]
        public void ALostConnectionRetriesThenShowsTheNetworkError()
        {
            LogIn("demo", "demo123");
            UntilShown("\"Welcome, DEMO\"");
            // With the server stopped, the program first shows its reconnect message over the
            // login screen, then, within 10, the network error. The error's close button quits.
            fixture.Server.Stop();
            try
            {
                UntilShown("Canvas/RetryConnection/Text: \"Connection lost. Reconnecting...\"");
                Assert.Contains("Canvas/FrontPanel/Login/LoginButton", Screen());
                UntilShown("Canvas/NetworkErrorPanel/AlertDialog/Message:", 10);
                Assert.DoesNotContain("Canvas/RetryConnection/", Screen());
                Run("click Canvas/NetworkErrorPanel/AlertDialog/CloseButton");
                Assert.True(Engine.QuitRequested);
            }
            finally
            {
                fixture.Server.Start();
            }
        }
    }
}
