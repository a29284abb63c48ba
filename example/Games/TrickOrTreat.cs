using System.Linq;
using static Example.Scene;

namespace Example
{
    public static partial class Games
    {
        /// Picture i (a word) is asked by clip i; answer child i contains that word alone.
        public static void TrickOrTreat(Scene s)
        {
            string[] words = { "pumpkin", "ghost", "witch", "bat", "spider", "candy" };
            var images = words.Select((w, i) => Obj(w, x: 2 * i - 5)).ToArray();
            var answer = Seq("answer", words.Select(w => "answer " + w), y: 3);
            var relisten = Button("relisten", x: 6, y: -3);
            s.Add<global::TrickOrTreat>(g =>
            {
                g._clips = Clips(words.Select(w => "say " + w));
                g.images = images;
                g.answer = answer;
                g.relistenButton = relisten;
            });
        }
    }
}
