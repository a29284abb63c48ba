using System.Linq;
using Xunit;

public class WhatAnnaWantsTests
{
    // Clip "say i word" asks for picture "picture i word", shown on one of answers 0-2.
    [Fact]
    public void WrongPickIsRejectedThenSixRightPicksEndWithFiveStars()
    {
        var scene = Play.Start("WhatAnnaWants");
        string Answer(bool right)
        {
            string asked = "picture " + Play.Log.ToString().Split('\n').Last(l => l.StartsWith("♪ say ")).TrimEnd().Substring(6);
            return Enumerable.Range(0, 3).Select(k => "answer " + k).First(a => (Play.Shown(a) == asked) == right);
        }
        Play.Click(Answer(false));
        Assert.Equal(1, Play.Logged("Bad click!"));
        for (int i = 0; i < 6; i++)
        {
            Assert.Null(scene.Stars);
            Play.Click(Answer(true));
            Assert.Equal(i + 1, Play.Logged("Good click!"));
        }
        Assert.Equal(1, Play.Logged("Bad click!"));
        Assert.Equal(5, scene.Stars);
    }
}
