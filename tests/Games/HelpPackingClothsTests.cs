using System.Linq;
using Xunit;

public class HelpPackingClothsTests
{
    [Fact]
    public void WrongClothIsRejectedThenSixNamedClothsEndWithFiveStars()
    {
        // The voice names the cloth ("♪ say 7 girl dress") of the child shown; one slot shows it.
        string Slot(bool right) => new[] { "cloth 1", "cloth 2", "cloth 3" }.First(c => (Play.Shown(c) == Play.LastVoice()) == right);
        Play.WrongThenRight("HelpPackingCloths", () => Slot(false), () => Slot(true), 6, 5,
            beforeEachRight: () => Assert.Contains(Play.Shown("child"), Play.LastVoice()));
    }
}
