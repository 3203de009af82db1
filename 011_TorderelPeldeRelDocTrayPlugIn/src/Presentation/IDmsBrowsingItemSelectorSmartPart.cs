/*
 * The dialog view that hosts an item selector for browsing; after it closes, IsCanceled tells
 * whether the user left it without confirming.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation
{
    public interface IDmsBrowsingItemSelectorSmartPart
    {
        bool IsCanceled { get; set; }
    }
}
