using System;

namespace EduUtils.Interface.VirtualRevista.Areas
{
    /// <summary>
    /// An area drawn on a page of the virtual book; Side tells which page of the spread it is on.
    /// </summary>
    [Serializable]
    public class DrawnArea
    {
        public enum PageSide
        {
            LEFT_PAGE,
            RIGHT_PAGE
        }

        public PageSide Side;
    }
}
