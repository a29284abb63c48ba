using System.Linq;
using UnityEngine;
using static Example.Scene;

namespace Example
{
    public static partial class Games
    {
        /// A building's picture and two name buttons (each with its own frame renderer); item i is picture i, name i and clip i.
        public static void FindNameOfBuilding(Scene s)
        {
            string[] items = { "0 school", "1 hospital", "2 library", "3 cinema" };
            var image = Seq("image", items.Select(i => "picture " + i), sr: true, y: 2);
            var buttons = new[] { Seq("left name", items.Select(i => "name " + i), true, x: -3), Seq("right name", items.Select(i => "name " + i), true, x: 3) };
            SpriteRenderer[] frames = buttons.Select(b => b.gameObject.AddComponent<SpriteRenderer>()).ToArray();
            s.Add<global::FindNameOfBuilding>(g =>
            {
                g._clips = Clips(items.Select(i => "say " + i));
                g.image = image;
                g.buttons = buttons;
                g.buttonRenderers = frames;
            });
        }
    }
}
