/*
 * Describes an order row for drop-downs. ID and Description are the visible columns, sorted by ID
 * and then by Description, and both are searched by prefix. DisplayName is hidden and matched
 * exactly.
 */
using Torderel.PeldeRel.DocTrayPlugIn.Presentation;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    public interface IAuftrag
    {
        [DmsListDropDownInfo(Visible = true, Position = 1, WidthPercent = 20, Sort = true, SortPosition = 1, SearchStrategy = DmsDropDownSearchStrategy.StartsWith)]
        string ID { get; }
        [DmsListDropDownInfo(Visible = true, Position = 2, Sort = true, WidthPercent = 95, SortPosition = 2, SearchStrategy = DmsDropDownSearchStrategy.StartsWith)]
        string Description { get; }
        /// <summary>
        /// Mandant and Responsibility carry no drop-down settings.
        /// </summary>
        string Mandant { get; }
        string Responsibility { get; }
        [DmsListDropDownInfo(Visible = false, Sort = true, WidthPercent = 95, SearchStrategy = DmsDropDownSearchStrategy.Identical)]
        string DisplayName { get; }
    }
}
