using Xunit;

public class AnswerTheQuestionsTests
{
    [Fact]
    public void WrongAnswerIsRejectedAndStarsCountFirstAnswers()
    {
        var scene = Play.Start("AnswerTheQuestions");
        bool IsRight(string a) => Play.Shown(a) == Play.Shown("question").Replace("question", "answer");
        string question = Play.Shown("question");
        Play.Click(IsRight("answer A") ? "answer B" : "answer A");
        Assert.Equal(1, Play.Logged("Bad click!"));
        Assert.Equal(question, Play.Shown("question"));
        for (int i = 1; i <= 7; i++)
        {
            Assert.Null(scene.Stars);
            Play.Click(IsRight("answer A") ? "answer A" : "answer B");
            Assert.Equal(i, Play.Logged("Good click!"));
        }
        Assert.Equal(1, Play.Logged("Bad click!"));
        Assert.Equal(6, scene.Stars);
    }
}
