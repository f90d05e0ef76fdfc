using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Galnevio.Tests
{
    [CollectionDefinition("engine")]
    public class EngineCollection
    {
    }
}
