using System.Linq;
using Xunit;

public class CompleteTheSentencesTests
{
    [Fact]
    public void WrongPictureIsRejectedAndStarsCountFirstAnswers()
    {
        string[] images = { "image A", "image B", "image C" };
        bool IsRight(string im) => Play.Shown("sentence").EndsWith(" " + Play.Shown(im).Split(' ').Last());
        Play.WrongThenRight("CompleteTheSentences", () => images.First(im => !IsRight(im)), () => images.Single(IsRight), 5, 4,
            unchangedByWrong: "sentence");
    }
}
