using Xunit;

public class SchoolObjectsTests
{
    [Fact]
    public void WrongObjectIsRejectedThenSixNamedObjectsEndWithFiveStars()
    {
        // The voice names the object to tap ("♪ say ruler"); each is asked once.
        Play.WrongThenRight("SchoolObjects", () => Play.LastVoice() == "pen" ? "book" : "pen", () => Play.LastVoice(), 6, 5,
            beforeEachRight: () => Assert.Equal(1, Play.Logged("♪ say " + Play.LastVoice())));
    }
}
