/*
 * Starts the game under dotnet with its data directory in GAME_DATA, sends one command per line on
 * standard input, and keeps the block of lines printed after each as Screen. Dispose closes the
 * input and waits for the process to end.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;

// The program as a user runs it: the start command, typed commands, the screen it prints after each.
public sealed class Game : IDisposable
{
    readonly Process process;
    public readonly string Data;
    public string Screen;

    public Game(string data = null, params string[] args)
    {
        Data = data ?? Directory.CreateTempSubdirectory("gears").FullName;
        var info = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
        info.ArgumentList.Add(typeof(Scene).Assembly.Location);
        foreach (var arg in args) info.ArgumentList.Add(arg);
        info.Environment["GAME_DATA"] = Data;
        process = Process.Start(info);
        // Standard error is drained in the background so a full pipe cannot stall the process.
        process.BeginErrorReadLine();
        Screen = Read();
    }

    public static Game Offline() => new Game(null, "--offline");

    public string Do(string command)
    {
        process.StandardInput.WriteLine(command);
        return Screen = Read();
    }

    // Waits in steps until the screen shows the text.
    public string WaitFor(string text, float seconds, float step = 1)
    {
        // WaitFor(text, 2, 0.1f) sends up to 20 "wait 0.1" commands; Invariant keeps the decimal
        // point a dot.
        for (float waited = 0; waited < seconds && !Screen.Contains(text); waited += step) Do(FormattableString.Invariant($"wait {step}"));
        return Screen;
    }

    // The number after "object: label" on the screen.
    public float Number(string obj) => float.Parse(Regex.Match(Screen, obj + ": [^0-9-]*(-?[0-9.]+)").Groups[1].Value);

    public bool Exited => process.WaitForExit(5000);

    string Read()
    {
        var screen = "";
        // A screen ends at an empty line or at the end of the output.
        for (var line = process.StandardOutput.ReadLine(); !string.IsNullOrEmpty(line); line = process.StandardOutput.ReadLine())
            screen += line + "\n";
        return screen;
    }

    public void Dispose()
    {
        process.StandardInput.Close();
        process.WaitForExit();
    }
}
