using System.Linq;
using static Example.Scene;

namespace Example
{
    public static partial class Games
    {
        /// Sentence i and clip i state something; even ones are true, odd ones false.
        public static void RobertsTimetable(Scene s)
        {
            string[] items = Enumerable.Range(0, 6).Select(i => i % 2 == 0 ? $"{i} true" : $"{i} false").ToArray();
            var sentence = Seq("sentence", items.Select(i => "says " + i), y: 3);
            var good = Button("true", x: -2, y: -3);
            var bad = Button("false", x: 2, y: -3);
            var relisten = Button("relisten", x: 6, y: 3);
            s.Add<global::RobertsTimetable>(g =>
            {
                g._clips = Clips(items.Select(i => "say " + i));
                g.sentence = sentence;
                g.trueOrFalse = items.Select((_, i) => i % 2 == 0).ToArray();
                g.goodButton = good;
                g.badButton = bad;
                g.relistenButton = relisten;
            });
        }
    }
}
