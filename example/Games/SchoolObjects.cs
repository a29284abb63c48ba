/*
 * Builds the school-bag scene. Six objects stand in a row, each with a SpriteRenderer and a voice
 * clip of the same index. A bag object sits low in the middle, and its transform goes to the game.
 */
using System.Linq;
using UnityEngine;
using static Example.Scene;

namespace Example
{
    public static partial class Games
    {
        /// Clip i names school object i; a right one flies into the bag.
        public static void SchoolObjects(Scene s)
        {
            string[] items = { "pen", "pencil", "ruler", "book", "rubber", "scissors" };
            // x = 2i - 5 places the objects from -5 to 5.
            var objects = items.Select((n, i) => Obj(n, x: 2 * i - 5)).ToArray();
            foreach (var o in objects)
                o.AddComponent<SpriteRenderer>();
            var bag = Obj("bag", x: 0, y: -4);
            var relisten = Button("relisten", x: 6, y: 3);
            s.Add<global::SchoolObjects>(g =>
            {
                g._clips = Clips(items.Select(n => "say " + n));
                g.schoolObjects = objects;
                g.ghiozdanPosition = bag.transform;
                g.relistenButton = relisten;
            });
        }
    }
}
