/*
 * Describes a subject: an ID plus a Description column that is sorted first and searched by
 * prefix.
 */
using Torderel.PeldeRel.DocTrayPlugIn.Presentation;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    public interface IBetreff
    {
        string ID { get; }
        [DmsListDropDownInfo(Visible = true, Position = 1, Sort = true, WidthPercent = 40, SortPosition = 1, SearchStrategy = DmsDropDownSearchStrategy.StartsWith)]
        string Description { get; }
    }
}
