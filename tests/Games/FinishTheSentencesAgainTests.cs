using Xunit;

public class FinishTheSentencesAgainTests
{
    [Fact]
    public void WrongEndingIsRejectedThenSixRightEndingsEndWithFiveStars()
    {
        // The right answer names the picture shown ("picture: milk" / "milk").
        string Right() => "picture: " + Play.Shown("left answer") == Play.Shown("image") ? "left answer" : "right answer";
        string said = null;
        Play.WrongThenRight("FinishTheSentencesAgain", () => Right() == "left answer" ? "right answer" : "left answer", Right, 6, 5,
            beforeEachRight: () => said = "♪ say: " + Play.Shown("sentence").Replace("...", Play.Shown(Right())),
            afterEachRight: () => Assert.Contains(said, Play.Log.ToString()));
    }
}
