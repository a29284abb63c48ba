using System.Linq;
using Xunit;

public class TrueOrFalseTests
{
    // Each statement clip's name ends with its truth: "say i ...: true" or ": false".
    [Fact]
    public void WrongJudgementLosesTheFirstStarAndSevenQuestionsEndTheGame()
    {
        var scene = Play.Start("TrueOrFalse");
        string Right() => Play.Log.ToString().Split('\n').Last(l => l.StartsWith("♪ say")).TrimEnd().EndsWith(": true") ? "true" : "false";
        Play.Click(Right() == "true" ? "false" : "true");
        Assert.Equal(1, Play.Logged("Bad click!"));
        for (int i = 0; i < 6; i++)
        {
            Assert.Null(scene.Stars);
            Play.Click(Right());
            Assert.Equal(i + 1, Play.Logged("Good click!"));
        }
        Assert.Equal(1, Play.Logged("Bad click!"));
        Assert.Equal(6, scene.Stars);
    }
}
