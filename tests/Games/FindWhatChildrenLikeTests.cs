using System;
using System.Linq;
using Example;
using Xunit;

public class FindWhatChildrenLikeTests
{
    [Fact]
    public void WrongObjectIsRejectedThenSixNamedObjectsEndWithFiveStars()
    {
        var scene = Play.Start("FindWhatChildrenLike");
        // The voice names the object ("♪ say 5 bag"), one the shown child likes ("child 2 likes 4 and 5").
        string Asked() => Play.Log.ToString().Split(Environment.NewLine).Last(l => l.StartsWith("♪ say ")).Substring(6);
        Play.Click(Scene.Clickable().Select(g => g.name).First(n => n != Asked() && n != "relisten"));
        Assert.Equal(1, Play.Logged("Bad click!"));
        for (int i = 1; i <= 6; i++)
        {
            Assert.Contains(" " + Asked()[0], Play.Shown("child").Substring(7));
            Play.Click(Asked());
            Assert.Equal(i, Play.Logged("Good click!"));
        }
        Assert.Equal(1, Play.Logged("Bad click!"));
        Assert.Equal(5, scene.Stars);
    }
}
