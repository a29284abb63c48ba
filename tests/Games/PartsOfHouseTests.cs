using Xunit;

public class PartsOfHouseTests
{
    [Fact]
    public void WrongPartIsRejectedThenSixNamedPartsEndWithFiveStars()
    {
        // The voice names the part to tap ("♪ say door").
        Play.WrongThenRight("PartsOfHouse", () => Play.LastVoice() == "roof" ? "door" : "roof", () => Play.LastVoice(), 6, 5);
    }
}
