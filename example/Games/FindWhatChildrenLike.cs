/*
 * Builds the scene in which three children each like two of six school objects. The objects sit in
 * one row, and for each child the game gets the indexes of the objects that child likes.
 */
using System.Linq;
using UnityEngine;
using static Example.Scene;

namespace Example
{
    public static partial class Games
    {
        /// Three children; child c likes objects 2c and 2c+1; clip j names object j.
        public static void FindWhatChildrenLike(Scene s)
        {
            string[] items = { "0 pencil", "1 ruler", "2 book", "3 rubber", "4 crayon", "5 bag" };
            var child = Seq("child", new[] { "child 0 likes 0 and 1", "child 1 likes 2 and 3", "child 2 likes 4 and 5" }, y: 3);
            // x = 2i - 5 spaces the objects two apart, from -5 to 5.
            GameObject[] objects = items.Select((n, i) => Obj(n, x: 2 * i - 5)).ToArray();
            GameObject relisten = Button("relisten", x: 6, y: 3);
            s.Add<global::FindWhatChildrenLike>(g =>
            {
                g._clips = Clips(items.Select(i => "say " + i));
                g.schoolObjects = objects;
                g.child = child;
                // For c = 2 this gives indexes 4 and 5, the crayon and the bag.
                g.whatChildrenLike = Enumerable.Range(0, 3)
                    .Select(c => new global::FindWhatChildrenLike.WhatChildrenLike { likedObjectIndexes = new[] { 2 * c, 2 * c + 1 } }).ToArray();
                g.relistenButton = relisten;
            });
        }
    }
}
