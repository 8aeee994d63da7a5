using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh stand-in engine (no objects, PlayerPrefs cleared) with the start's
/// scenes registered, and reads what the game writes to standard output.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        Engine.Reset();
        Scenes.Register();
        Console.SetOut(output);
    }

    public void Dispose()
    {
        Console.SetOut(console);
    }

    protected int Count(string text)
    {
        return Regex.Matches(output.ToString(), Regex.Escape(text)).Count;
    }

    /// <summary>Ads shown so far, of any network.</summary>
    protected int Ads()
    {
        return Regex.Matches(output.ToString(), "(?i)show").Count;
    }

    protected static void Load(int scene, bool android = false)
    {
        Application.platform = android ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer;
        Engine.LoadScene(scene);
        Engine.Step(0.1f);
    }

    /// <summary>Plays a level as the menu starts it; on Android the menu first sets up the ads.</summary>
    protected static void Level(int levelNo, bool android = false)
    {
        if (android)
        {
            Load(0, true);
        }
        PlayerPrefs.SetInt("levelno", levelNo);
        Load(1, android);
        Engine.Step(0.1f);
    }

    protected static GameObject Child(GameObject parent, params int[] path)
    {
        return path.Aggregate(parent.transform, (t, i) => t.GetChild(i)).gameObject;
    }

    protected static GameObject LevelChild(int levelNo, params int[] path)
    {
        return Child(LevelsManager._instance.levels[levelNo - 1], path);
    }

    protected static GameObject Player(int index)
    {
        return GamePlaymanager._instance.players[index];
    }

    protected static void Touch(GameObject who, GameObject what)
    {
        who.SendMessage("OnTriggerEnter", what.GetComponent<Collider>());
    }

    protected static GameObject Target
    {
        get { return LookingTarget._instance.target; }
    }

    protected static void AssertNear(Vector3 expected, Vector3 actual)
    {
        Assert.True(Vector3.Distance(expected, actual) < 1e-3f, expected + " != " + actual);
    }
}
