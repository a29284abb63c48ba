using Xunit;

public class TrueOrFalseAgainTests
{
    // Each statement clip's name ends with its truth: "say i ...: true" or ": false".
    [Fact]
    public void WrongJudgementLosesTheFirstStarAndSevenQuestionsEndTheGame()
    {
        string Right() => Play.LastVoice().EndsWith(": true") ? "true" : "false";
        Play.WrongThenRight("TrueOrFalseAgain", () => Right() == "true" ? "false" : "true", Right, 6, 6);
    }
}
