using System.Linq;
using Xunit;

public class MatchWhatYouHearTests
{
    [Fact]
    public void WrongAnswerIsRejectedThenEveryPictureOnceEndsWithThreeStars()
    {
        // The right answer matches the picture shown ("picture 2 old hat" / "2 old hat").
        string Right() => new[] { "answer A", "answer B", "answer C" }.First(a => "picture " + Play.Shown(a) == Play.Shown("image"));
        Play.WrongThenRight("MatchWhatYouHear", () => Right() == "answer A" ? "answer B" : "answer A", Right, 4, 3,
            beforeEachRight: () => Assert.Equal(1, Play.Logged("♪ say " + Play.Shown("image").Substring(8))));
    }
}
