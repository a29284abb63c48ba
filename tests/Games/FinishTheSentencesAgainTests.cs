using Xunit;

public class FinishTheSentencesAgainTests
{
    [Fact]
    public void WrongEndingIsRejectedThenSixRightEndingsEndWithFiveStars()
    {
        var scene = Play.Start("FinishTheSentencesAgain");
        // The right answer names the picture shown ("picture: milk" / "milk").
        string Right() => "picture: " + Play.Shown("left answer") == Play.Shown("image") ? "left answer" : "right answer";
        Play.Click(Right() == "left answer" ? "right answer" : "left answer");
        Assert.Equal(1, Play.Logged("Bad click!"));
        for (int i = 1; i <= 6; i++)
        {
            string pick = Right(), said = "♪ say: " + Play.Shown("sentence").Replace("...", Play.Shown(pick));
            Play.Click(pick);
            Assert.Equal(i, Play.Logged("Good click!"));
            Assert.Contains(said, Play.Log.ToString());
        }
        Assert.Equal(1, Play.Logged("Bad click!"));
        Assert.Equal(5, scene.Stars);
    }
}
