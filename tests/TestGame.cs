using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Boots the game through the start's code, past the loading screen, and keeps what it logs;
/// an exception logged by game code fails the test when the game is disposed.
/// </summary>
public sealed class TestGame : IDisposable
{
    public readonly GameHost Host = new GameHost();
    private readonly StringWriter log = new StringWriter();
    private readonly TextWriter console = Console.Out;

    public TestGame()
    {
        Console.SetOut(log);
        Host.Boot();
        Host.Wait(1f);
    }

    public string Log
    {
        get { return log.ToString(); }
    }

    /// <summary>
    /// Whether the object at a panel path (panel or panel/child/...) is shown.
    /// </summary>
    public bool Active(string path)
    {
        GameObject go = Host.Find(path);
        return go != null && go.activeInHierarchy;
    }

    /// <summary>
    /// Runs a typed line of the start (show, click, key, wait, send), then a frame.
    /// </summary>
    public void Do(string line)
    {
        Host.Execute(line);
    }

    /// <summary>
    /// Unloads the scene, so that what its objects do on the way out counts for this test.
    /// </summary>
    public void Dispose()
    {
        UnityEngine.Host.Reset();
        Console.SetOut(console);
        Assert.False(Log.Contains("Exception:"), Log);
    }
}
