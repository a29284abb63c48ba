/*
 * Builds the reading scene. Four words show above three picture slots. Each slot holds a
 * four-corner sequence and a picture sequence of all four items, both under that slot's transform.
 */
using System.Linq;
using UnityEngine;
using static Example.Scene;

namespace Example
{
    public static partial class Games
    {
        /// Word i, picture i and clip i share item i; each picture slot holds its answer and a corner.
        public static void LetsRead(Scene s)
        {
            string[] items = { "0 cat", "1 dog", "2 fish", "3 bird" };
            var question = Seq("word", items.Select(i => "word " + i), sr: true, y: 3);
            SpriteRenderer frame = Renderer("word frame");
            // The slots sit at x = -3, 0 and 3, from 3i - 6 with i running 1 to 3.
            Transform[] slots = Enumerable.Range(1, 3).Select(i => Obj("slot " + i, x: 3 * i - 6).transform).ToArray();
            // The corner and picture sequences take the slot's own x, so they line up with the
            // slot they hang under.
            var corners = slots.Select(p => Seq(p.name + " corner", Enumerable.Range(0, 4).Select(k => "corner " + k), parent: p, x: p.position.x)).ToArray();
            var answers = slots.Select((p, i) => Seq("picture " + (i + 1), items.Select(n => "picture " + n), parent: p, x: p.position.x)).ToArray();
            var relisten = Button("relisten", x: 6, y: 3);
            s.Add<global::LetsRead>(g =>
            {
                g._clips = Clips(items.Select(i => "say " + i));
                g.question = question;
                g.questionRnderer = frame;
                g.imageParents = slots;
                g.corners = corners;
                g.answers = answers;
                g.relistenButton = relisten;
            });
        }
    }
}
