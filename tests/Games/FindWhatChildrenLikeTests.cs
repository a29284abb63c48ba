using System.Linq;
using Example;
using Xunit;

public class FindWhatChildrenLikeTests
{
    [Fact]
    public void WrongObjectIsRejectedThenSixNamedObjectsEndWithFiveStars()
    {
        // The voice names the object ("♪ say 5 bag"), one the shown child likes ("child 2 likes 4 and 5").
        string Asked() => Play.LastVoice();
        Play.WrongThenRight("FindWhatChildrenLike", () => Scene.Clickable().Select(g => g.name).First(n => n != Asked() && n != "relisten"),
            Asked, 6, 5, beforeEachRight: () => Assert.Contains(" " + Asked()[0], Play.Shown("child").Substring(7)));
    }
}
