using System.Linq;
using Example;
using UnityEngine;
using Xunit;

public class CompleteTheSentencesTests
{
    static readonly string[] images = { "image A", "image B", "image C" };
    /// <summary>
    /// A picture is right when the last word of its shown text ends the sentence, after a space.
    /// </summary>
    static bool IsRight(string im) => Play.Shown("sentence").EndsWith(" " + Play.Shown(im).Split(' ').Last());

    [Fact]
    public void WrongPictureIsRejectedAndStarsCountFirstAnswers()
    {
        Play.WrongThenRight("CompleteTheSentences", () => images.First(im => !IsRight(im)), () => images.Single(IsRight), 5, 4,
            unchangedByWrong: "sentence");
    }

    [Fact]
    public void SentenceAskedAgainShowsItsCompletedAnswer()
    {
        // Five sentences: the sixth round asks one of them again.
        var scene = Play.Start("CompleteTheSentences");
        ((global::CompleteTheSentences)scene.Game).toAsk = 7;
        for (int round = 1; round <= 6; round++)
        {
            // The token after the first space or colon of the sentence, with "answer " put in
            // front, names the picture that must be in the scene after the right click.
            string answer = "answer " + Play.Shown("sentence").Split(' ', ':')[1];
            Play.Click(images.Single(IsRight), 0.5f);
            Assert.Contains(answer, Scene.Pictures().Select(go => go.name));
            // Four simulated seconds pass so that the next round is showing before its sentence is
            // read.
            Host.Run(4);
        }
    }
}
