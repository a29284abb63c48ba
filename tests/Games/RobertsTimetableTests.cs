using Xunit;

public class RobertsTimetableTests
{
    [Fact]
    public void WrongPressEndsItsQuestionThenSixRightPressesEndWithSixStars()
    {
        // The sentence tells whether it is true ("says 2 true").
        string Right() => Play.Shown("sentence").EndsWith("true") ? "true" : "false";
        Play.WrongThenRight("RobertsTimetable", () => Right() == "true" ? "false" : "true", Right, 6, 6);
    }
}
