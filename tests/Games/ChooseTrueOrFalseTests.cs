using System.Linq;
using Xunit;

public class ChooseTrueOrFalseTests
{
    [Fact]
    public void WrongAnswerLosesItsQuestionAndStarsCountRightOnes()
    {
        var scene = Play.Start("ChooseTrueOrFalse");
        // True when the last voice names what the picture shows.
        bool True() => Play.Log.ToString().Split('\n').Last(l => l.StartsWith("♪ say")).TrimEnd().EndsWith(Play.Shown("image").Split(' ').Last());
        Play.Click(True() ? "false" : "true");
        Assert.Equal(1, Play.Logged("Bad click!"));
        for (int i = 1; i <= 6; i++)
        {
            Assert.Null(scene.Stars);
            Play.Click(True() ? "true" : "false");
            Assert.Equal(i, Play.Logged("Good click!"));
        }
        Assert.Equal(1, Play.Logged("Bad click!"));
        Assert.Equal(6, scene.Stars);
    }
}
