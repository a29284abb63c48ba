/*
 * Builds the question-and-answer scene. Seven numbered words each yield one question child and one
 * voice clip. Both answer sequences share the same fourteen children, so either side can show any
 * answer.
 */
using System.Linq;
using static Example.Scene;

namespace Example
{
    public static partial class Games
    {
        /// Question i asks for word i; answer child 2i is "answer i word" (right), 2i+1 another word.
        public static void AnswerTheQuestions(Scene s)
        {
            string[] words = { "cat", "dog", "ball", "car", "sun", "tree", "fish" };
            var items = words.Select((w, i) => $"{i} {w}").ToArray();
            // Each item adds its own answer and then the next word round the ring. For i = 6, (6 +
            // 1) % 7 = 0 gives "answer 6 cat".
            var answerChildren = items.SelectMany((it, i) => new[] { "answer " + it, $"answer {i} {words[(i + 1) % 7]}" }).ToArray();
            var question = Seq("question", items.Select(i => "question " + i), x: 0, y: 2);
            var answers = new[] { Seq("answer A", answerChildren, x: -3, y: -2), Seq("answer B", answerChildren, x: 3, y: -2) };
            var relisten = Button("relisten", x: 6, y: 3);
            s.Add<global::AnswerTheQuestions>(g =>
            {
                g._clips = Clips(items.Select(i => "ask " + i));
                g.question = question;
                g.answers = answers;
                g.relistenButton = relisten;
            });
        }
    }
}
