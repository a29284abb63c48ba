using System.Linq;
using static Example.Scene;

namespace Example
{
    public static partial class Games
    {
        /// Picture i, word i on either button, and clip i share the item's index and word.
        public static void WhatDoYouSee(Scene s)
        {
            string[] items = { "cat", "dog", "fish", "bird", "frog", "horse" };
            var image = Seq("image", items.Select((w, i) => $"picture {i} {w}"), y: 2);
            var buttons = Enumerable.Range(0, 2)
                .Select(b => Seq("button " + b, items.Select((w, i) => $"word {i} {w}"), x: 6 * b - 3, y: -3)).ToArray();
            s.Add<global::WhatDoYouSee>(g =>
            {
                g._clips = Clips(items.Select((w, i) => $"say {i} {w}"));
                g.image = image;
                g.buttons = buttons;
            });
        }
    }
}
