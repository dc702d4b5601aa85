using System;
using System.IO;
using StandIn;
using Xunit;

// Tests share the engine stand-in's static state: they run one at a time, each from a reset engine.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class TestBase : IDisposable
{
    protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    protected TestBase() => Host.Reset(dataPath);

    public void Dispose()
    {
        try { Directory.Delete(dataPath, true); } catch (IOException) { }
    }
}
