/*
 * Builds the house scene. Four parts are placed two apart, from x = -3 to 3, each matched by the
 * voice clip of the same index, with a relisten button.
 */
using System.Linq;
using static Example.Scene;

namespace Example
{
    public static partial class Games
    {
        /// Clip i names house part i.
        public static void PartsOfHouse(Scene s)
        {
            string[] parts = { "roof", "door", "window", "chimney" };
            var houseParts = parts.Select((p, i) => Obj(p, x: 2 * i - 3)).ToArray();
            var relisten = Button("relisten", x: 6, y: 3);
            s.Add<global::PartsOfHouse>(g =>
            {
                g._clips = Clips(parts.Select(p => "say " + p));
                g.houseParts = houseParts;
                g.relistenButton = relisten;
            });
        }
    }
}
