using System;
using EduUtils.Interface.VirtualRevista.Areas;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// One page pair of the virtual book: a ClickablePageArea on each page, whose metadata comes from
    /// a VirtualBookMetadataGenerator for left page 4, index 0 on each page.
    /// </summary>
    public static class Book
    {
        public const int LeftPageNumber = 4;

        /// Clears the engine and builds the page pair; each area event is handed to print.
        public static ClickablePageArea[] Load(Action<string> print)
        {
            Host.Reset();
            var generator = ScriptableObject.CreateInstance<VirtualBookMetadataGenerator>();
            return new[]
            {
                Area("left area", DrawnArea.PageSide.LEFT_PAGE, new Rect(-4, -1, 2, 1.5f), generator, print),
                Area("right area", DrawnArea.PageSide.RIGHT_PAGE, new Rect(2, -1, 2, 1.5f), generator, print),
            };
        }

        private static ClickablePageArea Area(string name, DrawnArea.PageSide side, Rect rect,
            VirtualBookMetadataGenerator generator, Action<string> print)
        {
            var area = new GameObject(name).AddComponent<ClickablePageArea>();
            area.InitArea(rect, generator.Generate(new DrawnArea { Side = side }, LeftPageNumber, 0));
            area.OnAreaClick += metadata => print("OnAreaClick " + metadata);
            area.OnAreaOver += metadata => print("OnAreaOver " + metadata);
            area.OnAreaExit += () => print("OnAreaExit");
            return area;
        }
    }
}
