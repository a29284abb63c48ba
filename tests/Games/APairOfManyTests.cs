using Xunit;

public class APairOfManyTests
{
    [Fact]
    public void WrongButtonIsRejectedAndStarsCountFirstAnswers()
    {
        var scene = Play.Start("APairOfMany");
        string Right() => Play.Shown("word").EndsWith("one") ? "one" : "many";
        string word = Play.Shown("word");
        Play.Click(Right() == "one" ? "many" : "one");
        Assert.Equal(1, Play.Logged("Bad click!"));
        Assert.Equal(word, Play.Shown("word"));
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
