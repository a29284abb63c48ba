using System;
using System.Linq;
using Xunit;

public class SchoolObjectsTests
{
    [Fact]
    public void WrongObjectIsRejectedThenSixNamedObjectsEndWithFiveStars()
    {
        var scene = Play.Start("SchoolObjects");
        // The voice names the object to tap ("♪ say ruler"); each is asked once.
        string Asked() => Play.Log.ToString().Split(Environment.NewLine).Last(l => l.StartsWith("♪ say ")).Substring(6);
        Play.Click(Asked() == "pen" ? "book" : "pen");
        Assert.Equal(1, Play.Logged("Bad click!"));
        for (int i = 1; i <= 6; i++)
        {
            Assert.Null(scene.Stars);
            Assert.Equal(1, Play.Logged("♪ say " + Asked()));
            Play.Click(Asked());
            Assert.Equal(i, Play.Logged("Good click!"));
        }
        Assert.Equal(1, Play.Logged("Bad click!"));
        Assert.Equal(5, scene.Stars);
    }
}
