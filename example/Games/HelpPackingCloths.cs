/*
 * Builds the packing scene. Fourteen cloths, the boy's first and then the girl's, each get a voice
 * clip, and three cloth sequences each hold all fourteen. The suitcase lid and the suitcase body
 * are passed as the two container positions.
 */
using System.Linq;
using UnityEngine;
using static Example.Scene;

namespace Example
{
    public static partial class Games
    {
        /// Child 0 boy, 1 girl; cloths 0-6 the boy's, 7-13 the girl's; clip i names cloth i.
        public static void HelpPackingCloths(Scene s)
        {
            string[] items = { "cap", "shirt", "trousers", "shorts", "socks", "sneakers", "jacket",
                "dress", "skirt", "blouse", "hat", "sandals", "scarf", "tights" };
            // Index 7 is the first girl item, so "dress" becomes "7 girl dress".
            items = items.Select((n, i) => $"{i} {(i < 7 ? "boy" : "girl")} {n}").ToArray();
            var child = Seq("child", new[] { "boy", "girl" }, y: 3);
            // i runs from 1 to 3, so x = 3i - 6 puts the sequences at -3, 0 and 3.
            var cloths = Enumerable.Range(1, 3).Select(i => Seq("cloth " + i, items, x: 3 * i - 6)).ToArray();
            Transform[] containers = { Obj("suitcase lid", x: 5, y: 2).transform, Obj("suitcase", x: 5, y: -2).transform };
            var relisten = Button("relisten", x: 6, y: 3);
            s.Add<global::HelpPackingCloths>(g =>
            {
                g._clips = Clips(items.Select(i => "say " + i));
                g.child = child;
                g.cloths = cloths;
                g.containerPositions = containers;
                g.relistenButton = relisten;
            });
        }
    }
}
