using System.Linq;
using Xunit;

public class ChooseTrueOrFalseTests
{
    [Fact]
    public void WrongAnswerLosesItsQuestionAndStarsCountRightOnes()
    {
        // True when the last voice names what the picture shows.
        bool True() => Play.LastVoice().EndsWith(Play.Shown("image").Split(' ').Last());
        Play.WrongThenRight("ChooseTrueOrFalse", () => True() ? "false" : "true", () => True() ? "true" : "false", 5, 5);
    }
}
