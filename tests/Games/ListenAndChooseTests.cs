using System;
using System.Linq;
using Xunit;

public class ListenAndChooseTests
{
    [Fact]
    public void WrongAnswerIsRejectedThenSixRightAnswersEndWithFiveStars()
    {
        var scene = Play.Start("ListenAndChoose");
        // The voice names the prompt ("♪ say 3"); its right answer shows "3 right".
        string Right() => new[] { "answer A", "answer B", "answer C" }.First(a =>
            Play.Shown(a) == Play.Log.ToString().Split(Environment.NewLine).Last(l => l.StartsWith("♪ say ")).Substring(6) + " right");
        Play.Click(Right() == "answer A" ? "answer B" : "answer A");
        Assert.Equal(1, Play.Logged("Bad click!"));
        for (int i = 1; i <= 6; i++)
        {
            Assert.Null(scene.Stars);
            Play.Click(Right());
            Assert.Equal(i, Play.Logged("Good click!"));
        }
        Assert.Equal(1, Play.Logged("Bad click!"));
        Assert.Equal(5, scene.Stars);
    }
}
