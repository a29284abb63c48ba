using UnityEngine;

namespace EduUtils.Interface.VirtualRevista.Areas.Internal
{
    /// <summary>
    /// Makes the metadata string of each drawn area of the virtual book.
    /// </summary>
    public abstract class AbstractMetadataGenerator : ScriptableObject
    {
        /// <summary>The metadata of an area, from the spread's left page number and its index on the page.</summary>
        public abstract string Generate(DrawnArea area, int leftPageNumber, int indexOnPage);

        /// <summary>Starts a new run of generation.</summary>
        public abstract void Reset();
    }
}
