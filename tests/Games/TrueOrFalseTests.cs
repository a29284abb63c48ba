using Xunit;

public class TrueOrFalseTests
{
    // Statement i is true for even i ("say i ...").
    [Fact]
    public void WrongJudgementLosesTheFirstStarAndSixQuestionsEndTheGame()
    {
        string Right() => int.Parse(Play.LastVoice().Split(' ')[0]) % 2 == 0 ? "true" : "false";
        Play.WrongThenRight("TrueOrFalse", () => Right() == "true" ? "false" : "true", Right, 5, 5);
    }
}
