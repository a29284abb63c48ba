using Example;
using Xunit;

public class SchoolObjectsTests
{
    [Fact]
    public void WrongObjectIsRejectedThenSixNamedObjectsEndWithFiveStars()
    {
        // The voice names the object to tap ("♪ say ruler"); each is asked once, and once in the bag it can't be tapped.
        string asked = null;
        Play.WrongThenRight("SchoolObjects", () => Play.LastVoice() == "pen" ? "book" : "pen", () => asked = Play.LastVoice(), 6, 5,
            beforeEachRight: () => Assert.Equal(1, Play.Logged("♪ say " + Play.LastVoice())),
            afterEachRight: () => Assert.False(Scene.Click(asked)));
    }
}
