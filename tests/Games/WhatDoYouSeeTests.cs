using Xunit;

public class WhatDoYouSeeTests
{
    // The right button shows "word i x" for the image's "picture i x".
    [Fact]
    public void WrongPickIsRejectedThenSixRightPicksEndWithFiveStars()
    {
        var scene = Play.Start("WhatDoYouSee");
        string Button(bool right) =>
            (Play.Shown("button 0") == Play.Shown("image").Replace("picture", "word")) == right ? "button 0" : "button 1";
        Play.Click(Button(false));
        Assert.Equal(1, Play.Logged("Bad click!"));
        for (int i = 0; i < 6; i++)
        {
            Assert.Null(scene.Stars);
            Play.Click(Button(true));
            Assert.Equal(i + 1, Play.Logged("Good click!"));
        }
        Assert.Equal(1, Play.Logged("Bad click!"));
        Assert.Equal(5, scene.Stars);
    }
}
