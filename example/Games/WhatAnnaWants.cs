/*
 * Builds the wish scene. Fourteen numbered items each get a voice clip. Three answer sequences, at
 * x = -3, 0 and 3, each hold all fourteen pictures in the same order as the clips.
 */
using System.Linq;
using static Example.Scene;

namespace Example
{
    public static partial class Games
    {
        /// Clip i names picture i; each answer can show any of the 14 pictures.
        public static void WhatAnnaWants(Scene s)
        {
            string[] items = { "apple", "banana", "cake", "milk", "doll", "ball", "kite", "teddy", "bike", "book",
                "juice", "pizza", "robot", "car" };
            var answers = Enumerable.Range(0, 3)
                .Select(a => Seq("answer " + a, items.Select((w, i) => $"picture {i} {w}"), x: 3 * a - 3)).ToArray();
            var relisten = Button("relisten", x: 6, y: -3);
            s.Add<global::WhatAnnaWants>(g =>
            {
                g._clips = Clips(items.Select((w, i) => $"say {i} {w}"));
                g.answers = answers;
                g.relistenButton = relisten;
            });
        }
    }
}
