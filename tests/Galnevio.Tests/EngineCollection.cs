using System;
using System.IO;
using System.Runtime.CompilerServices;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Galnevio.Tests
{
    // The engine's state is static: the tests run one after another, beside one stand-in game server.
    [CollectionDefinition("engine")]
    public class EngineCollection : ICollectionFixture<GameServerFixture>
    {
    }

    // The stand-in game server on 127.0.0.1, started once for the test run, with the tests' accounts (a game's
    // tests have their own players, whose balances they change).
    public class GameServerFixture : IDisposable
    {
        /// <summary>
        /// The accounts file is read from the test binaries' folder.
        /// </summary>
        public readonly GameServer.Server Server = new GameServer.Server(Path.Combine(AppContext.BaseDirectory, "test-accounts.json"));

        // GALNEVIO_SERVER points every client address at this machine, before any test runs; a round gives
        // 3 s to bet before betting closes at 10 s.
        [ModuleInitializer]
        internal static void PointAtThisMachine()
        {
            // ModuleInitializer runs before any other code of the test assembly, so before the
            // fixture and the program read these variables.
            Environment.SetEnvironmentVariable("GALNEVIO_SERVER", "127.0.0.1");
            Environment.SetEnvironmentVariable("GALNEVIO_ROUND_SECONDS", "13");
        }

        public GameServerFixture()
        {
            // The server is started once, when the collection fixture is built. It serves every
            // test of the "engine" collection and stops after the last one.
            Server.Start();
        }

        public void Dispose()
        {
            Server.Stop();
        }
    }
}
