using Xunit;

public class TrickOrTreatTests
{
    // The answer sequence holds "answer <word>" for the word that the voice asks.
    [Fact]
    public void WrongPickIsRejectedThenSixRightPicksEndWithFiveStars()
    {
        var scene = Play.Start("TrickOrTreat");
        string Asked() => Play.Shown("answer").Substring("answer ".Length);
        Play.Click(Asked() == "bat" ? "ghost" : "bat");
        Assert.Equal(1, Play.Logged("Bad click!"));
        for (int i = 0; i < 6; i++)
        {
            Assert.Null(scene.Stars);
            Play.Click(Asked());
            Assert.Equal(i + 1, Play.Logged("Good click!"));
        }
        Assert.Equal(1, Play.Logged("Bad click!"));
        Assert.Equal(5, scene.Stars);
    }
}
