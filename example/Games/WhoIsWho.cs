/*
 * Builds the who-is-who scene. Each of thirteen tree slots in a grid gets one-child frame, picture
 * and label sequences, plus a name sequence holding all thirteen names. Three choice places above
 * hold name sequences too, and the game gets one clip per role.
 */
using System.Linq;
using static Example.Scene;

namespace Example
{
    public static partial class Games
    {
        /// Slot k of the tree: clip k asks for it, its name is "name k ..." (child k of every name sequence).
        public static void WhoIsWho(Scene s)
        {
            string[] roles = { "grandpa", "grandma", "father", "mother", "uncle", "aunt", "husband", "wife", "brother",
                "stepdad", "sister", "cousin", "baby" };
            string[] names = roles.Select((r, k) => $"name {k} the {r}").ToArray();
            // k % 5 gives the column and k / 5 the row. Slot 7 lands at x = 0, y = -1, and slots
            // 10 to 12 form a short third row at y = 0.
            var slots = roles.Select((r, k) => Obj("slot " + k, x: k % 5 * 2 - 4, y: k / 5 - 2)).ToArray();
            var cadre = slots.Select((p, k) => Seq("frame " + k, new[] { "frame " + k }, true, parent: p.transform)).ToArray();
            var images = slots.Select((p, k) => Seq("image " + k, new[] { "picture " + k }, true, parent: p.transform)).ToArray();
            var texts1 = slots.Select((p, k) => Seq("label " + k, new[] { $"label {k} {roles[k]}" }, true, parent: p.transform)).ToArray();
            // Slot k's name sequence passes start k, the index of that slot's own name in names.
            var texts = slots.Select((p, k) => Seq("name " + k, names, start: (uint)k, parent: p.transform)).ToArray();
            var parents = Enumerable.Range(0, 3).Select(i => Obj("choice place " + i, x: 3 * i - 3, y: 4)).ToArray();
            var choices = parents.Select((p, i) => Seq("choice " + i, names, parent: p.transform)).ToArray();
            var relisten = Button("relisten", x: 6, y: -3);
            s.Add<global::WhoIsWho>(g =>
            {
                g._clips = Clips(roles.Select((r, k) => $"say {k} who is the {r}"));
                g.cadreParents = slots;
                g.cadre = cadre;
                g.images = images;
                g.texts1 = texts1;
                g.texts = texts;
                g.topTexts = choices;
                g.topTextParents = parents;
                g.relistenButton = relisten;
            });
        }
    }
}
