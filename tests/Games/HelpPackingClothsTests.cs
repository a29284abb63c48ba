using System;
using System.Linq;
using Xunit;

public class HelpPackingClothsTests
{
    [Fact]
    public void WrongClothIsRejectedThenSixNamedClothsEndWithFiveStars()
    {
        var scene = Play.Start("HelpPackingCloths");
        // The voice names the cloth ("♪ say 7 girl dress") of the child shown; one slot shows it.
        string Asked() => Play.Log.ToString().Split(Environment.NewLine).Last(l => l.StartsWith("♪ say ")).Substring(6);
        string Slot(bool right) => new[] { "cloth 1", "cloth 2", "cloth 3" }.First(c => (Play.Shown(c) == Asked()) == right);
        Play.Click(Slot(false));
        Assert.Equal(1, Play.Logged("Bad click!"));
        for (int i = 1; i <= 6; i++)
        {
            Assert.Contains(Play.Shown("child"), Asked());
            Play.Click(Slot(true));
            Assert.Equal(i, Play.Logged("Good click!"));
        }
        Assert.Equal(1, Play.Logged("Bad click!"));
        Assert.Equal(5, scene.Stars);
    }
}
