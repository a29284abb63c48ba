/*
 * Plays LikeOrDont: each round needs the button named at the start of the sentence, then the image
 * whose text matches the sentence's last two words.
 */
using System.Linq;
using Example;
using Xunit;

public class LikeOrDontTests
{
    [Fact]
    public void WrongButtonIsRejectedThenSixRoundsEndWithElevenStars()
    {
        var scene = Play.Start("LikeOrDont");
        // The sentence ("likes 0 apple" / "doesn't like 0 apple") names the button, then the picture.
        string Button() => Play.Shown("sentence").StartsWith("likes") ? "likes" : "doesn't like";
        Play.Click(Button() == "likes" ? "doesn't like" : "likes");
        Assert.Equal(1, Play.Logged("Bad click!"));
        for (int i = 1; i <= 6; i++)
        {
            Assert.Null(scene.Stars);
            // The last two words of the sentence, with "picture " put in front, give the text the
            // matching image shows.
            string picture = "picture " + string.Join(' ', Play.Shown("sentence").Split(' ')[^2..]);
            Play.Click(Button());
            Play.Click(Scene.Clickable().First(g => g.name.StartsWith("image") && Play.Shown(g.name) == picture).name);
            // Each round adds two good clicks, the button and the image, so the count is 2, 4 …
            // 12.
            Assert.Equal(2 * i, Play.Logged("Good click!"));
        }
        Assert.Equal(1, Play.Logged("Bad click!"));
        // The one bad click came before the six rounds, and the game reports 11 stars at the end,
        // not 12.
        Assert.Equal(11, scene.Stars);
    }
}
