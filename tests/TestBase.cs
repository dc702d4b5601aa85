using System;
using System.IO;
using StandIn;
using UnityEngine;
using Xunit;

// Tests share the engine stand-in's static state: they run one at a time, each from a reset engine.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class TestBase : IDisposable
{
    protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    protected TestBase() => Host.Reset(dataPath);

    // An orthographic camera at z = -10 on a 1000 x 1000 screen: one world unit is 100 pixels, (500, 500) is the origin.
    protected static Camera Telecamera()
    {
        Host.SetScreen(1000, 1000);
        var go = new GameObject("Camera") { tag = "MainCamera" };
        go.transform.position = new Vector3(0f, 0f, -10f);
        var camera = go.AddComponent<Camera>();
        camera.orthographic = true;
        camera.orthographicSize = 5f;
        return camera;
    }

    public void Dispose()
    {
        try { Directory.Delete(dataPath, true); } catch (IOException) { }
    }
}
