/*
 * Builds the finish-the-sentence scene from three sentences, each with a right word and a wrong
 * word. It fills separate sentence and answer clip lists, and both picture sides hold all six
 * pictures.
 */
using System.Linq;
using static Example.Scene;

namespace Example
{
    public static partial class Games
    {
        /// Sentence k ends with the word of picture 2k; picture 2k+1 is the wrong one.
        public static void FinishTheSentences(Scene s)
        {
            string[][] items = { new[] { "I drink", "milk", "bus" }, new[] { "I ride a", "bike", "cake" }, new[] { "I read a", "book", "dog" } };
            // Flattens to milk, bus, bike, cake, book, dog.
            string[] pictures = items.SelectMany(i => new[] { i[1], i[2] }).ToArray();
            var images = new[] { Seq("left picture", pictures, x: -3), Seq("right picture", pictures, x: 3) };
            var relisten = Button("relisten", x: 6, y: 3);
            s.Add<global::FinishTheSentences>(g =>
            {
                g.sentenceClips = Clips(items.Select(i => $"sentence: {i[0]} {i[1]}"));
                g.answerClips = Clips(items.Select(i => "answer: " + i[1]));
                g.images = images;
                g.relistenButton = relisten;
            });
        }
    }
}
