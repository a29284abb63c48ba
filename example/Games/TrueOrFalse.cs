/*
 * Builds the person-statement scene. Three pictured people have matching frames, and six spoken
 * statements make two per person. Each statement gets an answer record telling the game which
 * person it is about and whether it is true.
 */
using System.Linq;
using static Example.Scene;

namespace Example
{
    public static partial class Games
    {
        /// Clip i is a statement about person i / 2, true for even i, as the person's picture shows.
        public static void TrueOrFalse(Scene s)
        {
            string[] people = { "Tom with a dog, happy", "Anna eating apples, short", "Grandpa in glasses, old" };
            string[] statements = { "Tom has a dog", "Tom is sad", "Anna likes apples", "Anna is tall",
                "Grandpa wears glasses", "Grandpa is young" };
            var persons = Seq("persons", people.Select((p, k) => $"person {k} {p}"), y: 1);
            var cadre = Seq("cadre", Enumerable.Range(0, 3).Select(k => "frame " + k), y: 1);
            var good = Button("true", x: -3, y: -3);
            var bad = Button("false", x: 3, y: -3);
            var relisten = Button("relisten", x: 6, y: -3);
            s.Add<global::TrueOrFalse>(g =>
            {
                g._clips = Clips(statements.Select((t, i) => $"say {i} {t}"));
                // Integer division i / 2 pairs statements with people. Statements 4 and 5 both
                // point at person 2, and only statement 4, "Grandpa wears glasses", is true.
                g.correctAnswers = statements.Select((t, i) =>
                    new global::TrueOrFalse.CorrectAnswers { personIndex = i / 2, trueOrFalse = i % 2 == 0 }).ToArray();
                g.persons = persons;
                g.cadre = cadre;
                g.goodButton = good;
                g.badButton = bad;
                g.relistenButton = relisten;
            });
        }
    }
}
