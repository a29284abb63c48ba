/*
 * Builds the one-or-many scene. Fourteen items feed a word sequence, a picture sequence and the
 * voice clips in the same order, so index i names the same item in all three.
 */
using System.Linq;
using static Example.Scene;

namespace Example
{
    public static partial class Games
    {
        /// Items 0-6 belong to button 0 (one), 7-13 to button 1 (many).
        public static void APairOfMany(Scene s)
        {
            // The cut at 7 ties each item to a button: 3 gives "3 one" and 9 gives "9 many".
            string[] items = Enumerable.Range(0, 14).Select(i => i < 7 ? $"{i} one" : $"{i} many").ToArray();
            var word = Seq("word", items.Select(i => "word " + i));
            var image = Seq("image", items.Select(i => "picture " + i));
            var buttons = new[] { Button("one", x: -3), Button("many", x: 3) };
            s.Add<global::APairOfMany>(g =>
            {
                g._clips = Clips(items.Select(i => "say " + i));
                g.word = word;
                g.image = image;
                g.buttons = buttons;
            });
        }
    }
}
