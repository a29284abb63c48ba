/*
 * Builds the like-or-don't scene. Six sentences, three likes and then three dislikes of the same
 * pictures, each get a voice clip. Two image sequences and two buttons under one parent go to the
 * game, along with an x for that parent for each sentence.
 */
using System.Linq;
using static Example.Scene;

namespace Example
{
    public static partial class Games
    {
        /// Sentence and clip i (i < 3) like picture i, sentence and clip 3 + i don't like it.
        public static void LikeOrDont(Scene s)
        {
            string[] items = { "0 apple", "1 ball", "2 cake" };
            string[] sentences = items.Select(i => "likes " + i).Concat(items.Select(i => "doesn't like " + i)).ToArray();
            var sentence = Seq("sentence", sentences, y: 3);
            var images = new[] { Seq("image A", items.Select(i => "picture " + i), x: -3), Seq("image B", items.Select(i => "picture " + i), x: 3) };
            var parent = Obj("buttons", y: -3);
            var buttons = new[] { Button("likes", parent.transform, -1, -3), Button("doesn't like", parent.transform, 1, -3) };
            var relisten = Button("relisten", x: 6, y: 3);
            s.Add<global::LikeOrDont>(g =>
            {
                g._clips = Clips(sentences.Select(n => "say " + n));
                g.sentence = sentence;
                g.images = images;
                g.buttons = buttons;
                g.buttonsParentTransform = parent.transform;
                // i % 3 - 1 gives -1, 0, 1, -1, 0, 1, so each like sentence and its dislike twin
                // get the same x.
                g.buttonsParentX = sentences.Select((_, i) => i % 3 - 1f).ToArray();
                g.relistenButton = relisten;
            });
        }
    }
}
