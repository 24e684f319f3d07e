using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The start command: the host in its own process, typed commands on standard input.</summary>
public class GameProcess
{
    readonly Process p;
    readonly List<string> lines = new List<string>();
    readonly System.Threading.Tasks.Task<string> error;
    public readonly string prefs;

    public GameProcess(string prefs = null)
    {
        this.prefs = prefs ?? NewPrefs();
        var info = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Host.dll"))
        {
            RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
        };
        info.Environment["PLAYERPREFS_FILE"] = this.prefs;
        p = Process.Start(info);
        error = p.StandardError.ReadToEndAsync();
        new Thread(() => { string l; while ((l = p.StandardOutput.ReadLine()) != null) lock (lines) lines.Add(l); }) { IsBackground = true }.Start();
    }

    public static string NewPrefs() => Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json");

    /// <summary>A new player whose saved values are set before the start.</summary>
    public static string Prefs(string json)
    {
        string prefs = NewPrefs();
        new GameProcess(prefs).Quit();
        File.WriteAllText(prefs, File.ReadAllText(prefs).TrimEnd('}') + "," + json + "}");
        return prefs;
    }

    public GameProcess Send(params string[] commands)
    {
        foreach (string c in commands) p.StandardInput.WriteLine(c);
        p.StandardInput.Flush();
        return this;
    }

    int Count() { lock (lines) return lines.Count; }

    /// <summary>What `show` prints, read once the host has stopped printing.</summary>
    public List<string> Show()
    {
        int n = Count();
        Send("show");
        for (int last = -1; Count() == n || Count() != last;) { last = Count(); Thread.Sleep(150); }
        lock (lines) return lines.Skip(n).ToList();
    }

    public string Value(string path) => Show().FirstOrDefault(l => l.StartsWith(path + ": "))?.Substring(path.Length + 2);

    /// <summary>Ends input (the game quits) and gives standard error.</summary>
    public string Quit()
    {
        p.StandardInput.Close();
        p.WaitForExit();
        Assert.True(p.ExitCode == 0, error.Result);
        return error.Result;
    }

    public static string Run(string prefs, params string[] commands)
    {
        var game = new GameProcess(prefs).Send(commands);
        game.Quit();
        lock (game.lines) return string.Join("\n", game.lines);
    }

    public string Saved => File.ReadAllText(prefs);
}

/// <summary>The game started once in this process, as the host wakes it, on its own prefs file.</summary>
[CollectionDefinition("started game")]
public class StartedGameCollection : ICollectionFixture<StartedGame> { }

public class StartedGame
{
    /// <summary>Runs a host command in this process; gives what `show` printed.</summary>
    public static string Run(params string[] commands)
    {
        var output = new StringWriter();
        foreach (string c in commands) Program.Run(c, output);
        return output.ToString();
    }

    public StartedGame()
    {
        PlayerPrefs.path = GameProcess.NewPrefs();
        Program.Start();
    }
}
