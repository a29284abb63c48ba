using System;
using System.Linq;
using Xunit;

public class FinishTheSentencesTests
{
    [Fact]
    public void WrongPictureIsRejectedThenFiveRightPicturesEndWithFourStars()
    {
        var scene = Play.Start("FinishTheSentences");
        // The sentence ends with the right picture's word ("♪ sentence: I drink milk" / "milk").
        string Right() => Play.Log.ToString().Split(Environment.NewLine).Last(l => l.StartsWith("♪ sentence: ")).Split(' ').Last()
            == Play.Shown("left picture") ? "left picture" : "right picture";
        Play.Click(Right() == "left picture" ? "right picture" : "left picture");
        Assert.Equal(1, Play.Logged("Bad click!"));
        for (int i = 1; i <= 5; i++)
        {
            Play.Click(Right());
            Assert.Equal(i, Play.Logged("Good click!"));
        }
        Assert.Equal(1, Play.Logged("Bad click!"));
        Assert.Equal(4, scene.Stars);
    }
}
