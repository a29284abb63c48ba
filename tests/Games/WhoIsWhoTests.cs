using System.Linq;
using Xunit;

public class WhoIsWhoTests
{
    // Clip "say k ..." asks for slot k, whose name "name k ..." is on one of choices 0-2.
    [Fact]
    public void WrongNameIsRejectedThenFiveRightNamesEndWithFourStars()
    {
        string Choice(bool right)
        {
            string k = Play.LastVoice().Split(' ')[0];
            return Enumerable.Range(0, 3).Select(i => "choice " + i).First(c => Play.Shown(c).StartsWith($"name {k} ") == right);
        }
        Play.WrongThenRight("WhoIsWho", () => Choice(false), () => Choice(true), 5, 4);
    }
}
