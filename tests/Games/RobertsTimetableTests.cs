using Xunit;

public class RobertsTimetableTests
{
    [Fact]
    public void WrongPressEndsItsQuestionThenSixRightPressesEndWithSixStars()
    {
        var scene = Play.Start("RobertsTimetable");
        // The sentence tells whether it is true ("says 2 true").
        string Right() => Play.Shown("sentence").EndsWith("true") ? "true" : "false";
        Play.Click(Right() == "true" ? "false" : "true");
        Assert.Equal(1, Play.Logged("Bad click!"));
        for (int i = 1; i <= 6; i++)
        {
            Assert.Null(scene.Stars);
            Play.Click(Right());
            Assert.Equal(i, Play.Logged("Good click!"));
        }
        Assert.Equal(1, Play.Logged("Bad click!"));
        Assert.Equal(6, scene.Stars);
    }
}
