using Xunit;

public class WhatDoYouSeeTests
{
    // The right button shows "word i x" for the image's "picture i x".
    [Fact]
    public void WrongPickIsRejectedThenSixRightPicksEndWithFiveStars()
    {
        string Button(bool right) =>
            (Play.Shown("button 0") == Play.Shown("image").Replace("picture", "word")) == right ? "button 0" : "button 1";
        Play.WrongThenRight("WhatDoYouSee", () => Button(false), () => Button(true), 6, 5);
    }
}
