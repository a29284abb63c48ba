using System;
using System.Linq;
using Xunit;

public class PartsOfHouseTests
{
    [Fact]
    public void WrongPartIsRejectedThenSixNamedPartsEndWithFiveStars()
    {
        var scene = Play.Start("PartsOfHouse");
        // The voice names the part to tap ("♪ say door").
        string Asked() => Play.Log.ToString().Split(Environment.NewLine).Last(l => l.StartsWith("♪ say ")).Substring(6);
        Play.Click(Asked() == "roof" ? "door" : "roof");
        Assert.Equal(1, Play.Logged("Bad click!"));
        for (int i = 1; i <= 6; i++)
        {
            Assert.Null(scene.Stars);
            Play.Click(Asked());
            Assert.Equal(i, Play.Logged("Good click!"));
        }
        Assert.Equal(1, Play.Logged("Bad click!"));
        Assert.Equal(5, scene.Stars);
    }
}
