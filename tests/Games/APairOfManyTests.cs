/*
 * Picks the button by whether the shown word ends in "one"; the wrong pick is the other button.
 */
using Xunit;

public class APairOfManyTests
{
    [Fact]
    public void WrongButtonIsRejectedAndStarsCountFirstAnswers()
    {
        string Right() => Play.Shown("word").EndsWith("one") ? "one" : "many";
        Play.WrongThenRight("APairOfMany", () => Right() == "one" ? "many" : "one", Right, 6, 5, unchangedByWrong: "word");
    }
}
