using System.Linq;
using Xunit;

public class ClickCorrectNumberTests
{
    [Fact]
    public void WrongNumberIsRejectedAndStarsCountFirstAnswers()
    {
        var scene = Play.Start("ClickCorrectNumber");
        string[] buttons = { "button A", "button B", "button C" };
        bool IsRight(string b) => Play.Shown("number") == "number " + Play.Shown(b);
        string number = Play.Shown("number");
        Play.Click(buttons.First(b => !IsRight(b)));
        Assert.Equal(1, Play.Logged("Bad click!"));
        Assert.Equal(number, Play.Shown("number"));
        for (int i = 1; i <= 8; i++)
        {
            Assert.Null(scene.Stars);
            Play.Click(buttons.Single(IsRight));
            Assert.Equal(i, Play.Logged("Good click!"));
        }
        Assert.Equal(1, Play.Logged("Bad click!"));
        Assert.Equal(7, scene.Stars);
    }
}
