/*
 * Row type for both ReadDocumentStatus and ReadBoDocumentStatus: an ID plus one sorted Description
 * column that is searched by prefix.
 */
using Torderel.PeldeRel.DocTrayPlugIn.Presentation;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    public interface IDocumentStatus
    {
        string ID { get; }
        [DmsListDropDownInfo(Visible = true, Sort = true, WidthPercent = 95, SearchStrategy = DmsDropDownSearchStrategy.StartsWith)]
        string Description { get; }
    }
}
