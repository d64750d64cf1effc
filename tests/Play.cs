using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One game a test, driven through the host's commands, with its own saved settings.</summary>
public abstract class Play : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly string prefs = Path.GetTempFileName();
    protected Host host;

    /// <summary>Starts the program on the saved settings, with these "key=value" lines added, past the splash.</summary>
    protected string Launch(params string[] saved)
    {
        Open(saved);
        return Do("wait 2.1");
    }

    protected void Open(params string[] saved)
    {
        File.AppendAllLines(prefs, saved);
        UnityEngine.Random.InitState(7);
        host = new Host(prefs, output);
    }

    /// <summary>A level from the menu through loading, tap to play, the countdown and the intro.</summary>
    protected string StartLevel(int level) =>
        Do("click play", "click select", "click " + level, "wait 2.1", "click tapToPlay", "wait 4");

    /// <summary>Runs the commands and returns what they printed.</summary>
    protected string Do(params string[] commands)
    {
        output.GetStringBuilder().Clear();
        foreach (string command in commands) host.Do(command);
        string printed = output.ToString();
        Assert.DoesNotContain("exception:", printed);
        return printed;
    }

    protected static int Saved(string key) => PlayerPrefs.GetInt(key);
    protected static GameObject Player => GameManager.instance.getPlayerBody();
    protected static int Count(string text, string part) => text.Split('\n').Count(l => l.Contains(part));

    public void Dispose()
    {
        UnityEngine.Purchasing.Store.paying = false;
        File.Delete(prefs);
    }
}
