/*
 * Unit tests for the shell outside a running session: the lobby after a login, loading a game
 * scene through AssetLoader, effect playback and mute, and the text files PrinterJob writes for
 * tickets, claims and reports. Each test starts and ends with an engine reset. Printer output
 * goes, through an environment variable, to a folder unique to the test instance, which Dispose
 * deletes; OnlySlip reads the one file a test is expected to print.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Galnevio.Tests
{
    /// <summary>The shell pieces: lobby, alert dialog, scene loader, audio and the printed slips.</summary>
    [Collection("engine")]
    public class ShellTests : IDisposable
    {
        readonly string printed = Path.Combine(Path.GetTempPath(), "galnevio-printed-" + Guid.NewGuid());

        public ShellTests()
        {
            Engine.Reset();
            Environment.SetEnvironmentVariable("GALNEVIO_PRINTER_DIR", printed);
        }

        public void Dispose()
        {
            Engine.Reset();
            Environment.SetEnvironmentVariable("GALNEVIO_PRINTER_DIR", null);
            if (Directory.Exists(printed))
            {
                Directory.Delete(printed, true);
            }
        }

        string OnlySlip()
        {
            // Assert.Single fails unless exactly one slip was written, and returns its path.
            return File.ReadAllText(Assert.Single(Directory.GetFiles(printed)));
        }

        [Fact]
        public void TheLobbyShowsOnlyTheAssignedGamesAndTheBoardAfterALogin()
        {
            // The login scene brings up the whole shell; the board is hidden first so that its
            // showing can be tied to showBanner.
            Scenes.Register();
            SceneManager.LoadScene(Scenes.Login);
            Engine.RunFrame(0.02f);
            GameController.Instance.assginedGames.AddRange(new[] { "TC1", "DC1" });
            LobbyCS lobby = UIManager.Instance.lobby.GetComponent<LobbyCS>();
            GameObject board = UIManager.Instance.bulletinBoard;
            board.SetActive(false);

            lobby.showBanner = true;
            // With showBanner set, joining the lobby shows the board once and clears the flag; the
            // second join below, with the flag already cleared, leaves the board hidden.
            lobby.OnLobbyJoined();
            Engine.RunFrame(0.02f);

            Assert.True(UIManager.Instance.lobby.activeSelf);
            Assert.False(UIManager.Instance.login.activeSelf);
            Assert.True(UIManager.Instance.header.activeSelf);
            foreach (Button game in lobby.gameButtons)
            {
                // Only the assigned TC1 and DC1 buttons are active.
                Assert.Equal(game.name == "TC1" || game.name == "DC1", game.gameObject.activeSelf);
            }
            Assert.True(board.activeSelf);
            Assert.False(lobby.showBanner);

            board.SetActive(false);
            lobby.OnLobbyJoined();
            Assert.False(board.activeSelf);

            GameObject.Find("DC1").GetComponent<Button>().onClick.Invoke();
            Assert.True(UIManager.Instance.gameLoader.activeSelf);
        }

        [Fact]
        public void DownloadAssetLoadsTheGameSceneBesideTheShellAndHandsOverItsRoot()
        {
            // The game scene is registered with a factory that builds a root object named after
            // the scene.
            SceneManager.RegisterScene("ShellTestGame", () => new GameObject("ShellTestGame"));
            AssetLoader loader = new GameObject("AssetLoader").AddComponent<AssetLoader>();
            GameObject loaded = null;
            loader.onDownloadSuccess += game => loaded = game;

            Assert.True(loader.assetBundleReady);
            loader.StartCoroutine(loader.DownloadAsset("testbundle", "ShellTestGame"));
            // Three frames give the coroutine time to load the scene and report its root.
            for (int i = 0; i < 3; i++)
            {
                Engine.RunFrame(0.02f);
            }

            Assert.Equal("ShellTestGame", loaded.name);
            Assert.True(SceneManager.GetSceneByName("ShellTestGame").isLoaded);
            // Unity's != null also tells a destroyed component from a live one, so this checks
            // that the loader survives the scene load.
            Assert.True(loader != null);
        }

        [Fact]
        public void EffectsPlayTheirClipAndMuteStopsThem()
        {
            AudioManager audio = new GameObject("AudioManager").AddComponent<AudioManager>();
            audio.musicSource = audio.gameObject.AddComponent<AudioSource>();
            audio.effectsSource = audio.gameObject.AddComponent<AudioSource>();
            AudioClip win = new AudioClip();
            // Clips are indexed by the effect's enum value.
            audio.effectClips[(int)AudioManager.Effects.WIN] = win;

            AudioManager.Instance.PlayEffects(AudioManager.Effects.WIN);
            Assert.Same(win, audio.effectsSource.clip);
            Assert.True(audio.effectsSource.isPlaying);

            AudioManager.Instance.Mute(true);
            Assert.False(audio.effectsSource.isPlaying);
        }

        [Fact]
        public void ATicketSlipListsTheBetsOfTheGameHistory()
        {
            // The three bet lists become the Single, Double and Triple lines, in that order, and
            // 35 = 10 + 20 + 5 is the play point. The expected slip ends with a line break.
            GameHistory ticket = new GameHistory("12TC34", 35, 0, false, 987, new List<Bets> { new Bets("5", 10, 0) },
                new List<Bets> { new Bets("12", 20, 0) }, new List<Bets> { new Bets("123", 5, 0) }, "", 1,
                "10:15 AM", "10:12:31", false, 0d, new List<GroupBets>());

            new GameObject("Printer").AddComponent<PrinterJob>().CreateData(ticket, PrinterJob.PrintType.BETSAVED);

            Assert.Equal(string.Join(Environment.NewLine, "For Amusement Only", "TICKET", "Ticket ID : 987",
                "Game ID : 12TC34", "Draw Time : 10:15 AM", "Ticket Time : 10:12:31", "Single 5 : 10", "Double 12 : 20",
                "Triple 123 : 5", "Play Point : 35", ""), OnlySlip());
        }

        [Fact]
        public void AClaimSlipShowsTheWin()
        {
            GameHistory claimed = new GameHistory("1234", 20, 180, string.Empty);
            // The ticket id is set after construction and must appear right under CLAIM.
            claimed.ticketId = 55;

            new GameObject("Printer").AddComponent<PrinterJob>().CreateData(claimed, PrinterJob.PrintType.CLAIM);

            string slip = OnlySlip();
            Assert.Contains("CLAIM" + Environment.NewLine + "Ticket ID : 55", slip);
            Assert.Contains("Play Point : 20" + Environment.NewLine + "Win Point : 180", slip);
        }

        [Fact]
        public void TheReportIsPrintedAsGiven()
        {
            // The report text, with its spaces, tab and line breaks, must come out unchanged.
            string report = "              For Amusement Only\n\t   FUN ARCADE\n      RETAILER SALE REPORT\nSale Point : 10\n";

            new GameObject("Printer").AddComponent<PrinterJob>().CreateReportData(report);

            Assert.Equal(report, OnlySlip());
        }
    }
}
