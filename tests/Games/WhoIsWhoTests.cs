using System.Linq;
using Xunit;

public class WhoIsWhoTests
{
    // Clip "say k ..." asks for slot k, whose name "name k ..." is on one of choices 0-2.
    [Fact]
    public void WrongNameIsRejectedThenFiveRightNamesEndWithFourStars()
    {
        var scene = Play.Start("WhoIsWho");
        string Choice(bool right)
        {
            string k = Play.Log.ToString().Split('\n').Last(l => l.StartsWith("♪ say ")).Split(' ')[2];
            return Enumerable.Range(0, 3).Select(i => "choice " + i).First(c => Play.Shown(c).StartsWith($"name {k} ") == right);
        }
        Play.Click(Choice(false));
        Assert.Equal(1, Play.Logged("Bad click!"));
        for (int i = 0; i < 5; i++)
        {
            Assert.Null(scene.Stars);
            Play.Click(Choice(true));
            Assert.Equal(i + 1, Play.Logged("Good click!"));
        }
        Assert.Equal(1, Play.Logged("Bad click!"));
        Assert.Equal(4, scene.Stars);
    }
}
