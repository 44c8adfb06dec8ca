using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One run of the game as the example host starts it, in a fresh save folder. Disposing it fails
/// the test when the game logged an error.
/// </summary>
public sealed class Game : IDisposable
{
    public readonly string Dir = Path.Combine(Path.GetTempPath(), "juice-test-" + Guid.NewGuid().ToString("N"));
    public readonly List<string> Logs = new List<string>();
    readonly List<string> errors = new List<string>();

    /// <summary>"Loading" starts the program; any other scene is loaded once "Splash" has made the
    /// first save.</summary>
    public Game(string scene = "Splash")
    {
        Application.logMessageReceived += OnLog;
        Start(scene == "Loading" ? scene : "Splash");
        if (scene != "Loading" && scene != "Splash") { Do("load " + scene); Wait(0.5f); }
    }

    /// <summary>The program starts again on the same save folder; prepare edits the save first.</summary>
    public void Start(string scene, Action prepare = null)
    {
        Engine.Reset(typeof(JuiceMachine).Assembly);
        Host.Start(Dir);
        if (prepare != null) { Directory.CreateDirectory(Dir); prepare(); }
        if (scene != "Loading") { Do("load " + scene); Wait(0.5f); }
    }

    void OnLog(string condition, string stackTrace, LogType type)
    {
        Logs.Add(condition);
        if (type == LogType.Error || type == LogType.Exception || type == LogType.Assert) errors.Add(condition + "\n" + stackTrace);
    }

    public string Do(string command) { return Host.Execute(command); }
    public void Wait(float seconds) { Engine.Run(seconds); }
    public GameObject Obj(string name) { return Host.Find(name); }
    public T Get<T>(string name) where T : class { return Obj(name).GetComponent<T>(); }
    public string Text(string name) { return Get<Text>(name).text; }
    public bool Active(string name) { return Obj(name).activeInHierarchy; }
    public bool Logged(string text) { return Logs.Any(l => l.Contains(text)); }
    public int Int(string key) { return ES2.Load<int>(key); }
    public List<int> List(string key) { return ES2.LoadList<int>(key); }
    public int Coins { get { return GameData.instance.GetPlayerCoin(); } }

    /// <summary>All the match-3 boosters the player holds.</summary>
    public int Boosters
    {
        get
        {
            GameData d = GameData.instance;
            return d.GetSingleBreaker() + d.GetRowBreaker() + d.GetColumnBreaker() + d.GetRainbowBreaker() + d.GetOvenBreaker();
        }
    }

    /// <summary>Writes one entry of a saved int list.</summary>
    public static void SetIn(string key, int index, int value)
    {
        List<int> list = ES2.LoadList<int>(key);
        list[index] = value;
        ES2.Save<int>(list, key);
    }

    public void Dispose()
    {
        Application.logMessageReceived -= OnLog;
        try { Directory.Delete(Dir, true); } catch (IOException) { }
        Assert.True(errors.Count == 0, "errors logged:\n" + string.Join("\n", errors));
    }
}
