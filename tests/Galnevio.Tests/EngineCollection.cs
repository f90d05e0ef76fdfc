using System;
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

    // The stand-in game server on 127.0.0.1, started once for the test run.
    public class GameServerFixture : IDisposable
    {
        public readonly GameServer.Server Server = new GameServer.Server();

        // GALNEVIO_SERVER points every client address at this machine, before any test runs.
        [ModuleInitializer]
        internal static void PointAtThisMachine()
        {
            Environment.SetEnvironmentVariable("GALNEVIO_SERVER", "127.0.0.1");
        }

        public GameServerFixture()
        {
            Server.Start();
        }

        public void Dispose()
        {
            Server.Stop();
        }
    }
}
