using Xunit;

public class RobertsTimetableTests
{
    [Fact]
    public void WrongPressEndsItsQuestionThenFiveRightPressesEndWithFiveStars()
    {
        // Sentence i is true for even i ("says i Robert has ...").
        string Right() => int.Parse(Play.Shown("sentence").Split(' ')[1]) % 2 == 0 ? "true" : "false";
        Play.WrongThenRight("RobertsTimetable", () => Right() == "true" ? "false" : "true", Right, 5, 5);
    }
}
