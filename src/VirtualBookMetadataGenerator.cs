using UnityEngine;
using EduUtils.Interface.VirtualRevista.Areas;
using EduUtils.Interface.VirtualRevista.Areas.Internal;

[CreateAssetMenu(fileName = "VirutalBookMetadadaGenerator",
    menuName = "ScriptableObjects/VirtualBookMetadataGenerator", order = 1)]
public class VirtualBookMetadataGenerator : AbstractMetadataGenerator
{
    public override string Generate(DrawnArea area, int leftPageNumber, int indexOnPage)
    {
        // Right-side areas take the next page number. With leftPageNumber 4 and indexOnPage 0, a
        // right-side area yields "5_1".
        int pageNumber = 
            (area.Side == DrawnArea.PageSide.LEFT_PAGE) ? 
                leftPageNumber : 
                leftPageNumber + 1;
        
        // indexOnPage is zero-based, but the label is one-based.
        return string.Format("{0}_{1}", pageNumber, indexOnPage + 1);
    }
    
    public override void Reset()
    {
        // Intentionally left blank since our VM uses multiple-book paged sequece
        // When the user reaches the last page it will be counted as a new page, 
        // example: we have a 10 page book, page count will be 0, 2, 4, 6, 8, 10.
        // Transitions between pages will count as 1.
        // 
        // We don't take into consideration the first or back cover page images, we only 
        // count pages with accountable content.
        // Additionaly we don't take into consideration transitions between content pages.
    }
}
