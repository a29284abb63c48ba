using System.Linq;
using Xunit;

public class ListenAndChooseTests
{
    [Fact]
    public void WrongAnswerIsRejectedThenSixRightAnswersEndWithFiveStars()
    {
        // The voice names the prompt ("♪ say 3"); its right answer shows "3 right".
        string Right() => new[] { "answer A", "answer B", "answer C" }.First(a => Play.Shown(a) == Play.LastVoice() + " right");
        Play.WrongThenRight("ListenAndChoose", () => Right() == "answer A" ? "answer B" : "answer A", Right, 6, 5);
    }
}
