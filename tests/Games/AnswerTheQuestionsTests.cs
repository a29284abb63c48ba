/*
 * An answer is right when its shown text equals the question's shown text with "question" replaced
 * by "answer"; the wrong pick is the other answer.
 */
using Xunit;

public class AnswerTheQuestionsTests
{
    [Fact]
    public void WrongAnswerIsRejectedAndStarsCountFirstAnswers()
    {
        bool IsRight(string a) => Play.Shown(a) == Play.Shown("question").Replace("question", "answer");
        Play.WrongThenRight("AnswerTheQuestions", () => IsRight("answer A") ? "answer B" : "answer A",
            () => IsRight("answer A") ? "answer A" : "answer B", 7, 6, unchangedByWrong: "question");
    }
}
