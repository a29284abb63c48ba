using System.Linq;
using Xunit;

public class LetsReadTests
{
    [Fact]
    public void WrongPictureIsRejectedThenSixReadWordsEndWithFiveStars()
    {
        // The right picture shows the word read ("word 1 dog" / "picture 1 dog").
        string Slot(bool right) => new[] { "picture 1", "picture 2", "picture 3" }
            .First(p => (Play.Shown(p) == "picture " + Play.Shown("word").Substring(5)) == right);
        Play.WrongThenRight("LetsRead", () => Slot(false), () => Slot(true), 6, 5);
    }
}
