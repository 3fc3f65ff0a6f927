using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts a new install: the player builds the scenes, and the test types its commands.
public abstract class Play
{
    protected readonly StringWriter output = new StringWriter();
    protected static GameScripts g { get { return h.script; } }
    protected static world_stats w { get { return h.script._world; } }
    protected static string popup { get { return w.system_text.text; } }
    protected static int recipes { get { return g._mandoo_stats.mandoo_arr.Sum(m => m.recipe); } }

    protected Play()
    {
        Console.SetOut(output);
        PlayerPrefs.DeleteAll();
        UnityEngine.Random.InitState(3);
        Advertisement.result = ShowResult.Finished;
    }

    protected static void save(string key, object value)
    {
        PlayerPrefs.SetString(key, value.ToString());
    }

    // Opens the title, picks English and starts the game, as a player does.
    protected void game(params string[] lines)
    {
        Player.open("title");
        run("call start btn_Language 1", "call start btn_start");
        run(lines);
    }

    protected void run(params string[] lines)
    {
        foreach (string line in lines) Player.command(line);
        Assert.DoesNotContain("error", output.ToString());
    }

    protected void batch()
    {
        run(Enumerable.Repeat("tap dough", 25).ToArray());
    }

    protected void sell_all()
    {
        run(Enumerable.Range(0, 14).Select(i => "tap spot" + i).ToArray());
    }
}
