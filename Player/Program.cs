// The start: plays the host's part of a Unity build on the engine stand-in. It loads the first scene, runs the
// frame loop, hands the user's lines (the screen) to the scripts and prints the log and what the screen shows.
// Usage: mono Player.exe <dataFolder> [seconds]
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using UnityEngine;

static class Program
{
    static string s_Last; static int s_Repeats;
    static readonly object s_Out = new object();

    static int Main(string[] args)
    {
        if (args.Length < 1) { Console.Error.WriteLine("usage: mono Player.exe <dataFolder> [seconds]"); return 2; }
        Console.OutputEncoding = new UTF8Encoding(false);
        Application.persistentDataPath = Path.GetFullPath(args[0]);
        Directory.CreateDirectory(Application.persistentDataPath);
        double limit = args.Length > 1 ? double.Parse(args[1], CultureInfo.InvariantCulture) : double.MaxValue;
        JFSocket.m_serverType = 7;

        Engine.EchoToConsole = false;
        Engine.Log += (type, text) => Print("[" + type + "] " + text);
        Engine.SceneLoader = Scenes.Build;
        var screen = new Screen(Console.In, Print);
        Print("[player] data " + Application.persistentDataPath + ", server type 7 (127.0.0.1)");
        Scenes.Build("Start");

        var clock = System.Diagnostics.Stopwatch.StartNew();
        string why = null;
        while (why == null)
        {
            Engine.Frame();
            screen.Step();
            if (Engine.QuitRequested) why = "Application.Quit";
            else if (screen.Finished) why = "end of input";
            else if (clock.Elapsed.TotalSeconds >= limit) why = limit + " s";
            else Thread.Sleep(15);
        }
        Print("[player] stop (" + why + ") in scene " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name
              + "; " + Engine.Exceptions.Count + " script exception(s)");
        Application.Quit();
        Engine.Reset();
        Print(null);
        Environment.Exit(0);
        return 0;
    }

    /// <summary>Prints a log line; a line repeated at once (e.g. a per-frame Debug.Log) is counted, not repeated.</summary>
    static void Print(string line)
    {
        lock (s_Out)
        {
            if (line != null && line == s_Last) { s_Repeats++; return; }
            if (s_Repeats > 0) Console.WriteLine("  (" + (s_Last.Length > 40 ? s_Last.Substring(0, 40) + "..." : s_Last) + " again, " + s_Repeats + " more time(s))");
            s_Repeats = 0; s_Last = line;
            if (line != null) Console.WriteLine(line);
        }
    }
}
