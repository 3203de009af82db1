/*
 * Describes a document status: an ID plus a single Description column that is sorted and searched
 * by prefix.
 */
using Torderel.PeldeRel.DocTrayPlugIn.Presentation;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    public interface IBelegStatus
    {
        string ID { get; }
        [DmsListDropDownInfo(Visible = true, Sort = true, WidthPercent = 95, SearchStrategy = DmsDropDownSearchStrategy.StartsWith)]
        string Description { get; }
    }
}
