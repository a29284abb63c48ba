using System.Linq;
using static Example.Scene;

namespace Example
{
    public static partial class Games
    {
        /// Clip i names words[i]; in each answer, child 3i is its picture, 3i+1 and 3i+2 the next words' pictures.
        public static void ListenAndChoose(Scene s)
        {
            string[] words = { "cat", "dog", "fish", "bird", "cow", "pig", "hen", "duck", "frog", "horse" };
            var children = Enumerable.Range(0, 30).Select(c => "picture " + words[(c / 3 + c % 3) % 10]).ToArray();
            var answers = new[] { "answer A", "answer B", "answer C" }.Select((n, i) => Seq(n, children, x: 3 * i - 3)).ToArray();
            var relisten = Button("relisten", x: 6, y: 3);
            s.Add<global::ListenAndChoose>(g =>
            {
                g._clips = Clips(words.Select((w, i) => $"say {i} {w}"));
                g.answers = answers;
                g.relistenButton = relisten;
            });
        }
    }
}
