using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

/// <summary>
/// The start: does Unity's part and no more. It reads the settings, loads the first scene and runs the
/// player loop in real time, taking typed commands (one a line) from standard input until quit.
/// </summary>
public static class Program
{
    const float FrameTime = 1f / 30f;

    public static int Main(string[] args)
    {
        Commands.Configure();
        Commands.Wait = RunFor;
        var lines = new Queue<string>();
        bool inputEnded = false;
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null)
                lock (lines) lines.Enqueue(line);
            lock (lines) inputEnded = true;
        }) { IsBackground = true }.Start();

        UnityEngine.SceneManagement.SceneManager.LoadScene("IntroScene");
        while (!Player.Quit)
        {
            string line = null;
            lock (lines)
            {
                if (lines.Count > 0) line = lines.Dequeue();
                else if (inputEnded) break;
            }
            if (line == null) { RunFor(FrameTime); continue; }
            Console.WriteLine("> " + line);
            if (line.TrimStart().StartsWith("#")) continue;
            string output = Commands.Execute(line);
            if (output.Length > 0) Console.Write(output.EndsWith("\n") ? output : output + "\n");
        }
        return 0;
    }

    /// <summary>Runs frames in real time for the given seconds.</summary>
    static void RunFor(float seconds)
    {
        var clock = Stopwatch.StartNew();
        double last = 0;
        while (clock.Elapsed.TotalSeconds < seconds && !Player.Quit)
        {
            Thread.Sleep(Math.Max(0, (int)((last + FrameTime - clock.Elapsed.TotalSeconds) * 1000)));
            double now = clock.Elapsed.TotalSeconds;
            Player.Frame((float)(now - last));
            last = now;
        }
    }
}
