using Xunit;

public class FindNameOfBuildingTests
{
    [Fact]
    public void WrongNameIsRejectedThenSixRightNamesEndWithFiveStars()
    {
        // The right button shows the name of the building in the picture ("picture 3 cinema" / "name 3 cinema").
        string Right() => Play.Shown("left name") == "name " + Play.Shown("image").Substring(8) ? "left name" : "right name";
        Play.WrongThenRight("FindNameOfBuilding", () => Right() == "left name" ? "right name" : "left name", Right, 6, 5);
    }
}
