/*
 * Builds the true-or-false picture scene. Eight pictures and eight voice clips line up by index,
 * and the truth array tells the game whether each clip matches its picture.
 */
using System.Linq;
using static Example.Scene;

namespace Example
{
    public static partial class Games
    {
        /// Picture i shows words[i]; voice i says "it is a" words[i] when true, the next word when false.
        public static void ChooseTrueOrFalse(Scene s)
        {
            string[] words = { "cat", "dog", "ball", "car", "sun", "tree", "fish", "bird" };
            bool[] truth = { true, false, false, true, true, false, true, false };
            var image = Seq("image", words.Select((w, i) => $"picture {i} {w}"), y: 2);
            var good = Button("true", x: -3, y: -3);
            var bad = Button("false", x: 3, y: -3);
            var relisten = Button("relisten", x: 6, y: 3);
            s.Add<global::ChooseTrueOrFalse>(g =>
            {
                // A false entry names the next word instead. For i = 1, truth is false, so clip 1
                // says "it is a ball" under the dog picture.
                g._clips = Clips(words.Select((w, i) => $"say {i} it is a {(truth[i] ? w : words[(i + 1) % 8])}"));
                g.image = image;
                g.trueOrFalse = truth;
                g.goodButton = good;
                g.badButton = bad;
                g.relistenButton = relisten;
            });
        }
    }
}
