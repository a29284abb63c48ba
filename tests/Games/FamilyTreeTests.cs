using System.Linq;
using Xunit;

public class FamilyTreeTests
{
    [Fact]
    public void WrongPictureIsRejectedAndEachRoundScoresPictureAndLabel()
    {
        var scene = Play.Start("FamilyTree");
        string[] side = { "A", "B", "C", "D" };
        // The asked slot is the one the last voice names, e.g. "♪ say 5 father".
        string Pick(string kind) => side.Select(r => kind + " " + r).Single(n => Play.Shown(n) == kind + " " + Play.LastVoice());
        Play.Click(side.Select(r => "picture " + r).First(n => Play.Shown(n) != "picture " + Play.LastVoice()));
        Assert.Equal(1, Play.Logged("Bad click!"));
        for (int i = 1; i <= 4; i++)
        {
            Assert.Null(scene.Stars);
            Play.Click(Pick("picture"));
            Play.Click(Pick("label"));
            Assert.Equal(2 * i, Play.Logged("Good click!"));
        }
        Assert.Equal(1, Play.Logged("Bad click!"));
        Assert.Equal(7, scene.Stars);
    }
}
