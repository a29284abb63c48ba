/*
 * The right button is the one whose shown text, with "number " put in front, equals the shown
 * number; Single fails unless exactly one button matches.
 */
using System.Linq;
using Xunit;

public class ClickCorrectNumberTests
{
    [Fact]
    public void WrongNumberIsRejectedAndStarsCountFirstAnswers()
    {
        string[] buttons = { "button A", "button B", "button C" };
        bool IsRight(string b) => Play.Shown("number") == "number " + Play.Shown(b);
        Play.WrongThenRight("ClickCorrectNumber", () => buttons.First(b => !IsRight(b)), () => buttons.Single(IsRight), 8, 7,
            unchangedByWrong: "number");
    }
}
