/*
 * Builds the picture-statement scene. Six pictures and six spoken statements line up by index,
 * next to true, false and relisten buttons. Each truth flag comes from the index alone.
 */
using System.Linq;
using static Example.Scene;

namespace Example
{
    public static partial class Games
    {
        /// Clip i is a statement about picture i, true for even i.
        public static void TrueOrFalseAgain(Scene s)
        {
            string[] things = { "a cat", "a dog", "a red ball", "a tall tree", "two apples", "a blue car" };
            string[] said = { "It is a cat", "It is a bird", "The ball is red", "The tree is short",
                "There are two apples", "The car is green" };
            var image = Seq("image", things.Select((t, i) => $"picture {i} {t}"), y: 1);
            var good = Button("true", x: -3, y: -3);
            var bad = Button("false", x: 3, y: -3);
            var relisten = Button("relisten", x: 6, y: -3);
            s.Add<global::TrueOrFalseAgain>(g =>
            {
                g._clips = Clips(said.Select((t, i) => $"say {i} {t}"));
                // True for even i only. Statement 3, "The tree is short", is false against picture
                // 3, a tall tree.
                g.trueOrFalse = said.Select((t, i) => i % 2 == 0).ToArray();
                g.image = image;
                g.goodButton = good;
                g.badButton = bad;
                g.relistenButton = relisten;
            });
        }
    }
}
