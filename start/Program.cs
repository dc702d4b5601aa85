// The program's start: plays the host's part on the engine stand-in (data folder, first scene, frames) and prints what the game logged.
using System;
using System.IO;
using StandIn;

static class Program
{
    static int Main(string[] args)
    {
        var data = Path.Combine(AppContext.BaseDirectory, "persistentData");
        Host.Reset(data);
        Host.LoadScene("Loader");
        Host.Step(60);
        Console.WriteLine("Frames run: 60; the game logged " + Host.Log.Count + " lines.");
        return 0;
    }
}
