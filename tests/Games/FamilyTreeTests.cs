using System.Linq;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

public class FamilyTreeTests
{
    [Fact]
    public void WrongPictureIsRejectedAndEachRoundScoresPictureAndLabel()
    {
        var scene = Play.Start("FamilyTree");
        string[] side = { "A", "B", "C", "D" };
        // The asked slot is the one the last voice names, e.g. "♪ say 5 father".
        string Pick(string kind) => side.Select(r => kind + " " + r).Single(n => Play.Shown(n) == kind + " " + Play.LastVoice());
        // The blinking frame of the asked slot: the right picture stops its blink at full opacity.
        float FrameAlpha(string slot) => Host.Objects.First(go => go.name == "frame " + slot && go.GetComponent<ObjectSequence>() != null)
            .GetComponent<ObjectSequence>().CurrentChild.GetComponent<SpriteRenderer>().color.a;
        Play.Click(side.Select(r => "picture " + r).First(n => Play.Shown(n) != "picture " + Play.LastVoice()));
        Assert.Equal(1, Play.Logged("Bad click!"));
        for (int i = 1; i <= 4; i++)
        {
            Assert.Null(scene.Stars);
            // Clicked while the frame fades down.
            string slot = Play.LastVoice().Split(' ')[0];
            for (float alpha = 0; !(FrameAlpha(slot) < alpha && FrameAlpha(slot) > 0.5f); Host.Frame())
                alpha = FrameAlpha(slot);
            Play.Click(Pick("picture"));
            Assert.Equal(1f, FrameAlpha(slot));
            Play.Click(Pick("label"));
            Assert.Equal(2 * i, Play.Logged("Good click!"));
        }
        Assert.Equal(1, Play.Logged("Bad click!"));
        Assert.Equal(7, scene.Stars);
    }
}
