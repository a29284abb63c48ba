/*
 * Builds the drag-the-answer scene. Each of three sentences gets words and gap children. Two
 * answer sides hold all three words, with a hidden word object under each. Helpers tie each
 * sentence to its answer and to the spot the answer moves to.
 */
using System.Linq;
using UnityEngine;
using static Example.Scene;

namespace Example
{
    public static partial class Games
    {
        /// Entry k: sentence k, answer k (its word), picture k and clip k.
        public static void FinishTheSentencesAgain(Scene s)
        {
            string[][] items = { new[] { "I drink", "milk" }, new[] { "I ride a", "bike" }, new[] { "I read a", "book" } };
            var sentence = Seq("sentence", items.Select(i => i[0] + " ..."), y: 3);
            foreach (GameObject c in sentence.children)
            {
                // Every sentence child gets a words child and then a gap child, in that order.
                Obj("words", c.transform);
                Obj("gap", c.transform);
            }
            var answers = new[] { Seq("left answer", items.Select(i => i[1]), x: -3), Seq("right answer", items.Select(i => i[1]), x: 3) };
            foreach (GameObject c in answers.SelectMany(a => a.children))
                Obj(c.name + " word", c.transform).SetActive(false);
            var backgrounds = new[] { Obj("left background", x: -3), Obj("right background", x: 3) };
            var image = Seq("image", items.Select(i => "picture: " + i[1]), y: -3);
            var position = Obj("answer position", x: 2, y: 3).transform;
            s.Add<global::FinishTheSentencesAgain>(g =>
            {
                g._clips = Clips(items.Select(i => $"say: {i[0]} {i[1]}"));
                // Index k serves as both the sentence and the answer index. Each helper copies the
                // answer spot's world position as a Vector3 value at build time, so moving the
                // spot later does not change the helpers.
                g.sentenceHelpers = items.Select((_, k) => new global::FinishTheSentencesAgain.SentenceHelper
                    { sentenceIndex = k, answerIndex = k, answerMovePos = position.position }).ToArray();
                g.sentence = sentence;
                g.answers = answers;
                g.answerBackgrounds = backgrounds;
                g.image = image;
                g.answerPosition = position;
            });
        }
    }
}
