using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the start command: the host in its own process, commands on standard input.</summary>
public static class GameProcess
{
    public static string NewPrefs() => Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json");

    public static string Run(string prefs, params string[] commands)
    {
        var info = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Host.dll"))
        {
            RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
        };
        info.Environment["PLAYERPREFS_FILE"] = prefs;
        using var p = Process.Start(info);
        var error = p.StandardError.ReadToEndAsync();
        p.StandardInput.Write(string.Join("\n", commands) + "\n");
        p.StandardInput.Close();
        string output = p.StandardOutput.ReadToEnd();
        p.WaitForExit();
        error.Wait();
        Assert.True(p.ExitCode == 0, error.Result);
        return output;
    }
}

/// <summary>The game started once in this process, as the host wakes it, on its own prefs file.</summary>
public class StartedGame
{
    public StartedGame()
    {
        PlayerPrefs.path = GameProcess.NewPrefs();
        Program.Start();
    }
}
