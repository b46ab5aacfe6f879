// The base of every test: one world a test, started through the host's own scene setup with a
// temporary PlayerPrefs file, the device's output kept, and no script exception allowed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Play;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    protected readonly List<string> Output = new List<string>();
    protected readonly string Prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");

    protected GameTest()
    {
        EngineHost.Reset();
        EngineHost.Output = Output.Add;
        PlayerPrefs.FilePath = Prefs;
    }

    /// <summary>Starts the game at Title, as examples/Play does.</summary>
    protected void Start(int width = 640, int height = 1136, string device = "Android Phone") =>
        Host.Start(width, height, device, Prefs, Output.Add);

    /// <summary>Runs commands as a player types them.</summary>
    protected void Run(params string[] commands)
    {
        foreach (var c in commands) Assert.True(Host.Command(c), "command failed: " + c);
    }

    protected bool Printed(string text) => Output.Any(l => l.Contains(text));
    protected int Count(string text) => Output.Count(l => l.Contains(text));
    protected static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    public virtual void Dispose()
    {
        if (File.Exists(Prefs)) File.Delete(Prefs);
        Assert.True(EngineHost.Errors.Count == 0, "script exceptions: " + string.Join("\n", EngineHost.Errors));
    }
}
