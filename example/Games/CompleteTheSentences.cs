/*
 * Builds the sentence-completion scene. Each of the five sentences gets a voice clip, a frame
 * renderer and a point renderer. Five answer word sequences start hidden. Three image sequences
 * share all fifteen pictures, so any of them can show a right or a wrong choice.
 */
using System.Linq;
using static Example.Scene;

namespace Example
{
    public static partial class Games
    {
        /// Sentence i ends with words[i]; image child 3i is "picture i words[i]", 3i+1 and 3i+2 other words.
        public static void CompleteTheSentences(Scene s)
        {
            string[] texts = { "I play with a", "I drink", "I read a", "I ride a", "I eat an" };
            string[] words = { "ball", "milk", "book", "bike", "apple" };
            string[][] wrong = { new[] { "cake", "shoe" }, new[] { "hat", "dog" }, new[] { "sun", "car" },
                new[] { "fish", "tree" }, new[] { "pen", "cup" } };
            var sentences = texts.Select((t, i) => $"sentence {i}: {t} {words[i]}").ToArray();
            // Each sentence gets three pictures, the right one first. Sentence 1 gives "picture 1
            // milk", "picture 1 hat" and "picture 1 dog" at children 3 to 5.
            var pictures = words.SelectMany((w, i) => new[] { w }.Concat(wrong[i]).Select(p => $"picture {i} {p}")).ToArray();
            var sentence = Seq("sentence", sentences, sr: true, y: 3);
            // Answer i lists every word and passes start i, which is the index of its own
            // sentence's word; answer 2 gets start 2, "word book".
            var answers = words.Select((w, i) => Seq("answer " + i, words.Select(a => "word " + a), sr: true, start: (uint)i, y: 3)).ToArray();
            foreach (var a in answers)
                a.gameObject.SetActive(false);
            var images = new[] { "A", "B", "C" }.Select((b, i) => Seq("image " + b, pictures, sr: true, x: 4 * i - 4, y: -2)).ToArray();
            s.Add<global::CompleteTheSentences>(g =>
            {
                g._clips = Clips(sentences.Select(t => "read " + t));
                g.sentence = sentence;
                g.sentenceCadreRenderers = words.Select((w, i) => Renderer("sentence frame " + i)).ToArray();
                g.pointRenderers = words.Select((w, i) => Renderer("point " + i)).ToArray();
                g.answers = answers;
                g.images = images;
                g.imageCadre = images.Select(im => Renderer(im.name + " frame")).ToArray();
            });
        }
    }
}
