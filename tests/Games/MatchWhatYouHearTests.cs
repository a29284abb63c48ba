using System.Linq;
using Xunit;

public class MatchWhatYouHearTests
{
    [Fact]
    public void WrongAnswerIsRejectedThenEveryPictureOnceEndsWithThreeStars()
    {
        var scene = Play.Start("MatchWhatYouHear");
        // The right answer matches the picture shown ("picture 2 old hat" / "2 old hat right").
        string Right() => new[] { "answer A", "answer B", "answer C" }.First(a =>
            "picture " + Play.Shown(a) == Play.Shown("image") + " right");
        Play.Click(Right() == "answer A" ? "answer B" : "answer A");
        Assert.Equal(1, Play.Logged("Bad click!"));
        for (int i = 1; i <= 4; i++)
        {
            Assert.Null(scene.Stars);
            Assert.Equal(1, Play.Logged("♪ say " + Play.Shown("image").Substring(8)));
            Play.Click(Right());
            Assert.Equal(i, Play.Logged("Good click!"));
        }
        Assert.Equal(1, Play.Logged("Bad click!"));
        Assert.Equal(3, scene.Stars);
    }
}
