using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game the way the example does, with a save file of its own, and drives it with the
/// example's commands. What the commands print comes back as text.
/// </summary>
public class GameRun
{
    public readonly string prefsFile;
    StringWriter output = new StringWriter();

    public GameRun(string prefsFile = null)
    {
        this.prefsFile = prefsFile ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N") + ".json");
        Launch();
    }

    /// <summary>Quits (saving as the app does when it closes) and starts again with the same save file.</summary>
    public void Relaunch()
    {
        Engine.Run(new StringReader(""));
        Launch();
    }

    void Launch()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefsFile);
        Engine.Restart();
        Engine.Out = output;
        GameStartup.Launch();
        Do("wait 5");
    }

    /// <summary>Runs the commands and returns what they printed.</summary>
    public string Do(params string[] commands)
    {
        output.GetStringBuilder().Clear();
        foreach (string command in commands)
        {
            Engine.Command(command);
        }
        return output.ToString();
    }

    public string Screen()
    {
        return Do("screen");
    }
}
