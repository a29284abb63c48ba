using System.Linq;
using Xunit;

public class CompleteTheSentencesTests
{
    [Fact]
    public void WrongPictureIsRejectedAndStarsCountFirstAnswers()
    {
        var scene = Play.Start("CompleteTheSentences");
        string[] images = { "image A", "image B", "image C" };
        bool IsRight(string im) => Play.Shown("sentence").EndsWith(" " + Play.Shown(im).Split(' ').Last());
        string sentence = Play.Shown("sentence");
        Play.Click(images.First(im => !IsRight(im)));
        Assert.Equal(1, Play.Logged("Bad click!"));
        Assert.Equal(sentence, Play.Shown("sentence"));
        for (int i = 1; i <= 5; i++)
        {
            Assert.Null(scene.Stars);
            Play.Click(images.Single(IsRight));
            Assert.Equal(i, Play.Logged("Good click!"));
        }
        Assert.Equal(1, Play.Logged("Bad click!"));
        Assert.Equal(4, scene.Stars);
    }
}
