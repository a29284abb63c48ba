using System.Linq;
using static Example.Scene;

namespace Example
{
    public static partial class Games
    {
        /// Prompt i is clip i; in each answer, child 3i is its right answer, 3i+1 and 3i+2 wrong ones.
        public static void ListenAndChoose(Scene s)
        {
            var children = Enumerable.Range(0, 10).SelectMany(i => new[] { $"{i} right", $"{i} wrong a", $"{i} wrong b" }).ToArray();
            var answers = new[] { "answer A", "answer B", "answer C" }.Select((n, i) => Seq(n, children, x: 3 * i - 3)).ToArray();
            var relisten = Button("relisten", x: 6, y: 3);
            s.Add<global::ListenAndChoose>(g =>
            {
                g._clips = Clips(Enumerable.Range(0, 10).Select(i => "say " + i));
                g.answers = answers;
                g.relistenButton = relisten;
            });
        }
    }
}
