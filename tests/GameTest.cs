using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in is one global state: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a new process with an empty PlayerPrefs file; what the stand-ins print is
/// captured, and no exception may be logged.
/// </summary>
public abstract class GameTest : IDisposable
{
    static readonly string prefsFile = Path.Combine(Path.GetTempPath(), "llk-tests-prefs.txt");
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        Console.SetOut(output);
        File.Delete(prefsFile);
        NewProcess();
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Assert.DoesNotContain("Exception", output.ToString());
    }

    // What was printed since the last call.
    protected string Printed()
    {
        string text = output.ToString();
        output.GetStringBuilder().Clear();
        return text;
    }

    // The statics a new process would start with; PlayerPrefs are read again from the file.
    protected static void NewProcess()
    {
        Engine.Reset();
        PlayerPrefs.filePath = prefsFile;
        SetStatic(typeof(MainGameManager), "isInit", false);
        SetStatic(typeof(MainGameManager), "lastShowAdTime", float.MinValue);
        SetStatic(typeof(TuiJianGame), "tuiJianList", null);
        SetStatic(typeof(TuiJianGame), "isCloseTuiJian", false);
        AdController.adControllerInsta = new AdController();
        CommonDefineLLK.isCorGoing = true;
        Application.systemLanguage = SystemLanguage.ChineseSimplified;
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
    }

    static void SetStatic(Type type, string name, object value)
    {
        type.GetField(name, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, value);
    }

    protected static GameManagerLLK Gm { get { return GameManagerLLK.gameManagerInstace; } }
    protected static GamePanelLLK Board { get { return Gm.gamePanel; } }

    protected static void Launch() { Player.Start(); }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands) Player.Run(command);
    }

    protected static string Screen() { return Player.ScreenText(); }

    // The board rows of the screen, joined by '/'.
    protected static string Rows()
    {
        string screen = Screen();
        return string.Join("/", screen.Substring(screen.IndexOf("board:") + 7).Split('\n').Select(r => r.Trim()));
    }

    // The solution of a level as board cell paths, shortest first.
    protected static List<List<int>> Solution(int map, int level)
    {
        string text = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources/LLK/GameItems", map + "/" + level + ".txt"));
        var paths = text.Split("\r\n").Select(line => line.Split(',').Select(int.Parse).ToArray()).Select(v =>
            Enumerable.Range(0, v.Length / 2).Select(i => (v[2 * i] - 1) * map + v[2 * i + 1] - 1).ToList()).ToList();
        return paths.OrderBy(p => p.Count).ToList();
    }

    protected static void Drag(IEnumerable<int> cells) { Run("drag " + string.Join(" ", cells)); }

    // Draws every path of the level on the board.
    protected static void Solve()
    {
        foreach (var path in Solution(CommonDefineLLK.mapCount, CommonDefineLLK.levelCount)) Drag(path);
    }

    protected static void Play(int map, int level)
    {
        Run("click " + map + "/" + level);
        Solve();
    }

    // The printed lines that start with prefix.
    protected static string[] Lines(string text, string prefix)
    {
        return text.Split('\n').Select(l => l.Trim()).Where(l => l.StartsWith(prefix)).ToArray();
    }
}
