using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game through the host, as a player types it, and reads what the screen shows.
/// </summary>
public abstract class GameTest
{
    private readonly StringWriter console = new StringWriter();
    protected readonly Host host;

    protected GameTest()
    {
        Console.SetOut(console);
        host = new Host();
    }

    /// <summary>Runs the commands and gives what they printed.</summary>
    protected string Do(params string[] lines)
    {
        int start = console.GetStringBuilder().Length;
        foreach (string line in lines)
        {
            host.Do(line);
        }
        return console.ToString().Substring(start);
    }

    protected void Play() => Do("click Play", "run 1");

    protected void Walk(int player, float x, float y, int frames) => Do(FormattableString.Invariant($"move {player} {x} {y}"), $"run {frames}", $"move {player} 0 0", "run 1");

    /// <summary>Walks straight at the point until the player stands on it.</summary>
    protected void WalkTo(int player, Vector3 target)
    {
        Vector2 gap = target - At("Player_" + player);
        Walk(player, gap.x / gap.magnitude, gap.y / gap.magnitude, (int)Math.Round(gap.magnitude / 0.08f));
    }

    protected void Key(string key, int times = 1)
    {
        for (int i = 0; i < times; i++)
        {
            Do("key " + key, "run 1");
        }
    }

    protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    protected static Vector3 At(string name) => GameObject.Find(name).transform.position;

    protected static bool Shown(string name) => GameObject.Find(name) != null;

    protected static string Text(string name) => Get<UnityEngine.UI.Text>(name).text;

    /// <summary>Runs frames until the condition holds, at most the given number.</summary>
    protected void RunUntil(Func<bool> condition, int frames = 500)
    {
        for (int i = 0; i < frames && !condition(); i++)
        {
            Do("run 1");
        }
        Assert.True(condition());
    }

    /// <summary>Player 1 walks from the start to stand before shopkeeper 1, 2 or 3 and opens the shop.</summary>
    protected void OpenShop(int shop)
    {
        Walk(1, shop == 1 ? -1 : 1, 0, shop == 3 ? 75 : 25);
        Walk(1, 0, 1, 40);
        Do("press 1 Interact", "run 1");
    }

    protected void Attack(int player = 1) => Do($"press {player} Attack", "run 30");
}
