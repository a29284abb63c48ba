/*
 * Builds the timetable scene. Six numbered statements about Robert each get a sentence child and a
 * voice clip. A timetable sequence with one child is also built, and true and false buttons sit
 * below.
 */
using System.Linq;
using static Example.Scene;

namespace Example
{
    public static partial class Games
    {
        /// Sentence i and clip i say something of the timetable; even ones are true, odd ones false.
        public static void RobertsTimetable(Scene s)
        {
            string[] items = { "maths on Monday", "art on Monday", "music on Tuesday", "maths on Wednesday",
                "art on Wednesday", "music on Monday" };
            items = items.Select((t, i) => $"{i} Robert has {t}").ToArray();
            Seq("timetable", new[] { "Monday maths, Tuesday music, Wednesday art" }, y: 1);
            var sentence = Seq("sentence", items.Select(i => "says " + i), y: 3);
            var good = Button("true", x: -2, y: -3);
            var bad = Button("false", x: 2, y: -3);
            var relisten = Button("relisten", x: 6, y: 3);
            s.Add<global::RobertsTimetable>(g =>
            {
                g._clips = Clips(items.Select(i => "say " + i));
                g.sentence = sentence;
                // Even indexes are marked true. Statement 0, maths on Monday, matches the
                // timetable, while statement 1, art on Monday, does not.
                g.trueOrFalse = items.Select((_, i) => i % 2 == 0).ToArray();
                g.goodButton = good;
                g.badButton = bad;
                g.relistenButton = relisten;
            });
        }
    }
}
