using System;
using System.Linq;
using System.Threading.Tasks;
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

    [Fact]
    public async Task ChildAskedAThirdTimeIsAskedAgainInsteadOfFreezing()
    {
        // Three children with two liked objects each: the seventh round asks a child a third time.
        var scene = Play.Start("FindWhatChildrenLike");
        ((global::FindWhatChildrenLike)scene.Game).toAsk = 7;
        Task play = Task.Run(() =>
        {
            for (int round = 1; round <= 7; round++)
                Play.Click(Play.LastVoice());
        });
        Assert.True(await Task.WhenAny(play, Task.Delay(TimeSpan.FromSeconds(30))) == play, "the game froze");
        await play;
        Assert.Equal(7, scene.Stars);
    }
}
