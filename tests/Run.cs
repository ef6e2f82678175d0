using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Starts the player of example/ in a child process, in a folder of its own (its own saved
/// preferences), types commands (";" ends each) and keeps what each `show` printed and what was
/// saved.
/// </summary>
public class Run
{
    private readonly string folder = Directory.CreateTempSubdirectory("game").FullName;
    public string[] Screens;
    public Dictionary<string, string> Saved;

    /// <param name="saved">Saved preferences to start from, "key=value" separated by spaces.</param>
    public Run(string saved = null)
    {
        if (saved != null) File.WriteAllText(Path.Combine(folder, "PlayerPrefs.txt"), saved.Replace(' ', '\n'));
    }

    public const string Continue = "wait 1.2;press Space;";
    public const string Pins = "click Pin0;click Pin0;click Pin0;click Pin0;click Pin1;click Pin1;click Pin1;click Pin1;" +
                               "click Pin2;click Pin2;click Pin2;click Pin2;click Pin3;click Pin3;click Pin3;click Pin3;";

    public static string Repeat(string command, int times) => string.Concat(Enumerable.Repeat(command + ";", times));

    public static int Count(string screen, string text) => Regex.Matches(screen, Regex.Escape(text)).Count;

    public Run Type(string commands)
    {
        var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Player.dll"))
        {
            WorkingDirectory = folder, RedirectStandardInput = true, RedirectStandardOutput = true,
            RedirectStandardError = true
        };
        using var player = Process.Start(start);
        var errors = player.StandardError.ReadToEndAsync();
        player.StandardInput.Write(commands.Replace(';', '\n'));
        player.StandardInput.Close();
        Screens = player.StandardOutput.ReadToEnd().Split("--\n");
        player.WaitForExit();
        Assert.DoesNotContain("Exception", errors.Result);
        Saved = File.ReadAllLines(Path.Combine(folder, "PlayerPrefs.txt")).Select(line => line.Split('=', 2))
            .ToDictionary(pair => pair[0], pair => pair[1]);
        return this;
    }
}
