/*
 * Builds the listen-and-match scene. Four items each get a picture and a voice clip. Three answer
 * sequences share twelve children: each item's right phrase, followed by two near misses.
 */
using System.Linq;
using static Example.Scene;

namespace Example
{
    public static partial class Games
    {
        /// Picture i is asked by clip i; in each answer, child 3i matches it, 3i+1 and 3i+2 do not.
        public static void MatchWhatYouHear(Scene s)
        {
            string[] items = { "0 red car", "1 big dog", "2 old hat", "3 blue cup" };
            var images = Seq("image", items.Select(i => "picture " + i), y: 3);
            string[][] others = { new[] { "blue car", "red bus" }, new[] { "small dog", "big cat" }, new[] { "new hat", "old shoe" },
                new[] { "green cup", "blue box" } };
            // The wrong phrases take the item's index, so item 1 adds "1 big dog", "1 small dog"
            // and "1 big cat" at children 3 to 5.
            var children = items.SelectMany((it, i) => new[] { it }.Concat(others[i].Select(o => $"{i} {o}"))).ToArray();
            var answers = new[] { "answer A", "answer B", "answer C" }.Select((n, i) => Seq(n, children, x: 3 * i - 3)).ToArray();
            var relisten = Button("relisten", x: 6, y: 3);
            s.Add<global::MatchWhatYouHear>(g =>
            {
                g._clips = Clips(items.Select(i => "say " + i));
                g.images = images;
                g.answers = answers;
                g.relistenButton = relisten;
            });
        }
    }
}
