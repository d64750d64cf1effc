using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One game a test, driven through the host's commands, with its own saved settings.</summary>
public abstract class Play : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly string prefs = Path.GetTempFileName();
    protected Host host;

    protected Play()
    {
        UnityEngine.Random.InitState(7);
        Launch();
    }

    /// <summary>Starts the program again on the same saved settings, past the splash.</summary>
    protected void Launch()
    {
        host = new Host(prefs, output);
        host.Do("wait 2.1");
    }

    /// <summary>Runs the commands and returns what they printed.</summary>
    protected string Do(params string[] commands)
    {
        output.GetStringBuilder().Clear();
        foreach (string command in commands) host.Do(command);
        string printed = output.ToString();
        Assert.DoesNotContain("exception:", printed);
        return printed;
    }

    public void Dispose()
    {
        UnityEngine.Purchasing.Store.paying = false;
        File.Delete(prefs);
    }
}
