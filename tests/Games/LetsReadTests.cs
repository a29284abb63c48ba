using System.Linq;
using Xunit;

public class LetsReadTests
{
    [Fact]
    public void WrongPictureIsRejectedThenSixReadWordsEndWithFiveStars()
    {
        var scene = Play.Start("LetsRead");
        // The right picture shows the word read ("word 1 dog" / "picture 1 dog").
        string Slot(bool right) => new[] { "picture 1", "picture 2", "picture 3" }
            .First(p => (Play.Shown(p) == "picture " + Play.Shown("word").Substring(5)) == right);
        Play.Click(Slot(false));
        Assert.Equal(1, Play.Logged("Bad click!"));
        for (int i = 1; i <= 6; i++)
        {
            Play.Click(Slot(true));
            Assert.Equal(i, Play.Logged("Good click!"));
        }
        Assert.Equal(1, Play.Logged("Bad click!"));
        Assert.Equal(5, scene.Stars);
    }
}
