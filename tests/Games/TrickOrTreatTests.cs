using Xunit;

public class TrickOrTreatTests
{
    // The answer sequence holds "answer <word>" for the word that the voice asks.
    [Fact]
    public void WrongPickIsRejectedThenSixRightPicksEndWithFiveStars()
    {
        string Asked() => Play.Shown("answer").Substring("answer ".Length);
        Play.WrongThenRight("TrickOrTreat", () => Asked() == "bat" ? "ghost" : "bat", Asked, 6, 5);
    }
}
