using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example as the player would, and leaves the records and the scripts' static fields as
/// it found them. Random's seed is fixed, so nothing passes or fails by chance.
/// </summary>
public abstract class GameTest : IDisposable {
    private static readonly string[] Records = { "First", "Second", "Third" };
    private readonly int[] records = GetRecords();
    private readonly int lastScore = GameObj.LastScore;
    private readonly bool isPauseGame = GameObj.IsPauseGame;

    protected GameTest() {
        UnityEngine.Random.seed = 1;
    }

    public void Dispose() {
        SetRecords(records);
        GameObj.LastScore = lastScore;
        GameObj.IsPauseGame = isPauseGame;
    }

    protected static void SetRecords(params int[] table) {
        for (int i = 0; i < Records.Length; i++) {
            PlayerPrefs.SetInt(Records[i], table[i]);
        }
    }

    protected static int[] GetRecords() => Records.Select(key => PlayerPrefs.GetInt(key)).ToArray();

    /// <summary>
    /// What the stand-in printed while the commands ran: sounds, URLs, scene loads and shows.
    /// </summary>
    protected static string Do(params string[] commands) => Capture(() => Array.ForEach(commands, Program.Run));

    protected static string Capture(Action play) {
        var printed = new StringWriter();
        var console = Console.Out;
        Console.SetOut(printed);
        try {
            play();
        } finally {
            Console.SetOut(console);
        }
        return printed.ToString();
    }

    /// <summary>
    /// Starts the program on its main menu and plays its first frame.
    /// </summary>
    protected static string Open() => Capture(Program.Start) + Do("frames 1");

    protected static string StartRun() => Open() + Do("click GreenNut", "frames 62");

    protected static T Find<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

    protected static SquirrelScript Squirrel => Find<SquirrelScript>("Squirrel");
    protected static ProgressBarScript Bar => Find<ProgressBarScript>("ProgressBar");

    protected static IEnumerable<Transform> Clones(string prefix) =>
        Engine.live.Where(o => o.name.StartsWith(prefix) && o.name.EndsWith("(Clone)")).Select(o => o.transform).ToList();

    protected static object Call(object script, string method, params object[] args) =>
        script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(script, args);

    /// <summary>
    /// Climbs, one landed jump at a time, towards the side of the lowest shown object of the kind
    /// above the squirrel (to the right while there is none), until a frame is done; returns what
    /// that frame printed.
    /// </summary>
    protected static string ClimbTowards(string kind, Func<string, bool> done) {
        for (int frame = 0; frame < 5000; frame++) {
            var squirrel = Squirrel.transform;
            var next = Clones(kind).Where(o => o.renderer.enabled && o.position.y > squirrel.position.y)
                                   .OrderBy(o => o.position.y).FirstOrDefault();
            var printed = Do(Squirrel.IsMove ? "frames 1" : next == null || next.position.x > 0 ? "key D" : "key A");
            if (done(printed)) {
                return printed;
            }
        }
        throw new Exception("never reached a " + kind);
    }
}
