using System.Linq;
using Xunit;

public class ListenAndChooseTests
{
    [Fact]
    public void WrongAnswerIsRejectedThenSixRightAnswersEndWithFiveStars()
    {
        // The voice names the word ("♪ say 3 bird"); its right answer shows "picture bird".
        string Right() => new[] { "answer A", "answer B", "answer C" }.First(a => Play.Shown(a) == "picture " + Play.LastVoice().Split(' ')[1]);
        Play.WrongThenRight("ListenAndChoose", () => Right() == "answer A" ? "answer B" : "answer A", Right, 6, 5);
    }
}
