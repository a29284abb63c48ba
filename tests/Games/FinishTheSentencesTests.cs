using System.Linq;
using Xunit;

public class FinishTheSentencesTests
{
    [Fact]
    public void WrongPictureIsRejectedThenFiveRightPicturesEndWithFourStars()
    {
        // The sentence ends with the right picture's word ("♪ sentence: I drink milk" / "milk").
        string Right() => Play.LastVoice("sentence: ").Split(' ').Last() == Play.Shown("left picture") ? "left picture" : "right picture";
        Play.WrongThenRight("FinishTheSentences", () => Right() == "left picture" ? "right picture" : "left picture", Right, 5, 4);
    }
}
