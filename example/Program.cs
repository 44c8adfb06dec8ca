/*
 * Starts the host in the folder given as the first argument, or "save" if none, and prints the
 * help. Each console line then goes through Host.Execute until input ends, "quit" is typed or
 * Engine.quitRequested is set.
 */
using System;
using UnityEngine;

/// <summary>
/// Starts the game on the stand-in host: dotnet run --project example [-- SAVE_DIR].
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        Host.Start(args.Length > 0 ? args[0] : "save");
        Console.WriteLine(Host.Help);
        string line;
        while (!Engine.quitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            string output;
            try { output = Host.Execute(line); }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is InvalidCastException) { output = "bad command: " + line; }
            if (output.Length > 0) Console.WriteLine(output);
        }
        Engine.ApplicationQuit();
        return 0;
    }
}
