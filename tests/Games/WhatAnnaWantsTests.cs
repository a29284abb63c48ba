using System.Linq;
using Xunit;

public class WhatAnnaWantsTests
{
    // Clip "say i word" asks for picture "picture i word", shown on one of answers 0-2.
    [Fact]
    public void WrongPickIsRejectedThenSixRightPicksEndWithFiveStars()
    {
        string Answer(bool right) =>
            Enumerable.Range(0, 3).Select(k => "answer " + k).First(a => (Play.Shown(a) == "picture " + Play.LastVoice()) == right);
        Play.WrongThenRight("WhatAnnaWants", () => Answer(false), () => Answer(true), 6, 5);
    }
}
