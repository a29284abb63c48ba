using Xunit;

public class FindNameOfBuildingTests
{
    [Fact]
    public void WrongNameIsRejectedThenSixRightNamesEndWithFiveStars()
    {
        var scene = Play.Start("FindNameOfBuilding");
        // The right button shows the name of the building in the picture ("picture 3 cinema" / "name 3 cinema").
        string Right() => Play.Shown("left name") == "name " + Play.Shown("image").Substring(8) ? "left name" : "right name";
        Play.Click(Right() == "left name" ? "right name" : "left name");
        Assert.Equal(1, Play.Logged("Bad click!"));
        for (int i = 1; i <= 6; i++)
        {
            Assert.Null(scene.Stars);
            Play.Click(Right());
            Assert.Equal(i, Play.Logged("Good click!"));
        }
        Assert.Equal(1, Play.Logged("Bad click!"));
        Assert.Equal(5, scene.Stars);
    }
}
