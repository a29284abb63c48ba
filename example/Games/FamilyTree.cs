/*
 * Builds the family-tree scene. Each of the thirteen numbered relatives gets a voice clip, a
 * two-child frame sequence, and picture, name and label sequences that each hold all thirteen
 * relatives. Four right-hand slots, A to D, get their own frame, picture and name sequences. Their
 * label sequences sit under separate panel renderers, and the game receives these along with the
 * slot objects.
 */
using System.Linq;
using static Example.Scene;

namespace Example
{
    public static partial class Games
    {
        /// Slot k is "k word": voice "say k word", tree sequences start at child k ("picture k word",
        /// "name k word", "label k word"); right side A-D shows the copies to pick.
        public static void FamilyTree(Scene s)
        {
            string[] words = { "grandma", "grandpa", "granny", "grandad", "mother", "father", "aunt", "me",
                "brother", "sister", "uncle", "cousin", "baby" };
            var items = words.Select((w, k) => $"{k} {w}").ToArray();
            // Local helper that prefixes every item with a kind. Kids("name") gives "name 0
            // grandma" through "name 12 baby", in slot order.
            string[] Kids(string kind) => items.Select(i => kind + " " + i).ToArray();
            // Every frame sequence holds a back child and a front child, and passes 1 in the place
            // where the tree sequences below pass k.
            var frames = items.Select((it, k) => Seq("frame " + k, new[] { $"frame {k} back", $"frame {k}" }, true, 1)).ToArray();
            var images = items.Select((it, k) => Seq("tree picture " + k, Kids("picture"), true, (uint)k)).ToArray();
            var texts1 = items.Select((it, k) => Seq("tree name " + k, Kids("name"), true, (uint)k)).ToArray();
            var texts2 = items.Select((it, k) => Seq("tree label " + k, Kids("label"), true, (uint)k)).ToArray();
            string[] side = { "A", "B", "C", "D" };
            // "ABCD".IndexOf gives 0 to 3, so the slots stand in one column at x = 6, at y = 3, 1,
            // -1 and -3.
            var parents = side.Select(r => Obj("right slot " + r, x: 6, y: 3 - 2 * "ABCD".IndexOf(r))).ToArray();
            var panels = side.Select(r => Renderer("label panel " + r)).ToArray();
            var relisten = Button("relisten", x: 8, y: 4);
            s.Add<global::FamilyTree>(g =>
            {
                g._clips = Clips(items.Select(i => "say " + i));
                g.cadres = frames;
                g.images = images;
                g.texts1 = texts1;
                g.texts2 = texts2;
                g.rightSideCadreParents = parents;
                g.cadresRight = parents.Select((p, i) => Seq("right frame " + side[i], new[] { "frame back", "frame" }, true, parent: p.transform)).ToArray();
                g.imagesRight = parents.Select((p, i) => Seq("picture " + side[i], Kids("picture"), true, parent: p.transform)).ToArray();
                g.texts1Right = parents.Select((p, i) => Seq("name " + side[i], Kids("name"), true, parent: p.transform)).ToArray();
                g.texsts2RightParents = panels;
                g.texts2Right = panels.Select((p, i) => Seq("label " + side[i], Kids("label"), true, parent: p.transform)).ToArray();
                g.relistenButton = relisten;
            });
        }
    }
}
