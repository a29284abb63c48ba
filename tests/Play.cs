using System;
using System.IO;
using System.Linq;
using EduUtils.Visual;
using Example;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays a game through the start's scene code, as a player at the example's prompt does.
/// </summary>
public static class Play
{
    public static StringWriter Log;

    /// Loads the game's scene with a fixed seed and runs its first seconds.
    public static Scene Start(string game, int seed = 1)
    {
        UnityEngine.Random.InitState(seed);
        Host.Output = Log = new StringWriter();
        Scene scene = Scene.Load(game);
        Host.Run(4);
        return scene;
    }

    /// Clicks the clickable object of that name, then runs some seconds of game time.
    public static void Click(string name, float seconds = 4)
    {
        Assert.True(Scene.Click(name), "nothing clickable named " + name);
        Host.Run(seconds);
    }

    /// The name of the child that the named ObjectSequence shows.
    public static string Shown(string name) =>
        Host.Objects.First(go => go.name == name).GetComponent<ObjectSequence>().CurrentChild.name;

    /// How often the line was logged since the game started.
    public static int Logged(string line) => Log.ToString().Split(Environment.NewLine).Count(l => l == line);

    /// The rest of the last logged clip line that starts with the prefix: "5 bag" for "♪ say 5 bag".
    public static string LastVoice(string prefix = "say ") =>
        Log.ToString().Split(Environment.NewLine).Last(l => l.StartsWith("♪ " + prefix)).Substring(("♪ " + prefix).Length);

    /// Starts the game, clicks one wrong pick, then the right picks, asserting the bad and good clicks and the stars.
    public static void WrongThenRight(string game, Func<string> wrong, Func<string> right, int rights, int stars,
        string unchangedByWrong = null, Action beforeEachRight = null, Action afterEachRight = null)
    {
        Scene scene = Start(game);
        string shown = unchangedByWrong == null ? null : Shown(unchangedByWrong);
        Click(wrong());
        Assert.Equal(1, Logged("Bad click!"));
        if (unchangedByWrong != null)
            Assert.Equal(shown, Shown(unchangedByWrong));
        for (int i = 1; i <= rights; i++)
        {
            Assert.Null(scene.Stars);
            beforeEachRight?.Invoke();
            Click(right());
            Assert.Equal(i, Logged("Good click!"));
            afterEachRight?.Invoke();
        }
        Assert.Equal(1, Logged("Bad click!"));
        Assert.Equal(stars, scene.Stars);
    }
}
