/*
 * Describes a folder read by ReadOrdner for an area. Description is the only drop-down column, and
 * Link_ID and Link_Description are carried alongside it.
 */
using Torderel.PeldeRel.DocTrayPlugIn.Presentation;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    public interface IOrdner
    {
        string ID { get; }
        [DmsListDropDownInfo(Visible = true, Sort = true, WidthPercent = 160, SearchStrategy = DmsDropDownSearchStrategy.ContainsAlphanumeric)]
        string Description { get; }
        string Link_ID { get; }
        string Link_Description { get; }
    }
}
