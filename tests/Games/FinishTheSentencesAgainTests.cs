using System.Linq;
using UnityEngine;
using Xunit;

public class FinishTheSentencesAgainTests
{
    [Fact]
    public void WrongEndingIsRejectedThenSixRightEndingsEndWithFiveStars()
    {
        // The right answer names the picture shown ("picture: milk" / "milk").
        string Right() => "picture: " + Play.Shown("left answer") == Play.Shown("image") ? "left answer" : "right answer";
        // Three sentences for six rounds: a sentence asked again shows both its parts again, and an
        // answer offered again does not show the child that completed the sentence.
        Transform Shown(string name) => Host.Objects.First(go => go.name == name).GetComponent<EduUtils.Visual.ObjectSequence>().CurrentChild.transform;
        string said = null;
        Play.WrongThenRight("FinishTheSentencesAgain", () => Right() == "left answer" ? "right answer" : "left answer", Right, 6, 5,
            beforeEachRight: () =>
            {
                Assert.True(Shown("sentence").GetChild(0).gameObject.activeSelf && Shown("sentence").GetChild(1).gameObject.activeSelf);
                Assert.False(Shown("left answer").GetChild(0).gameObject.activeSelf || Shown("right answer").GetChild(0).gameObject.activeSelf);
                said = "♪ say: " + Play.Shown("sentence").Replace("...", Play.Shown(Right()));
            },
            afterEachRight: () => Assert.Contains(said, Play.Log.ToString()));
    }
}
