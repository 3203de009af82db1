/*
 * Contract status rows have no ID member. Description alone is the visible, sorted column,
 * searched by prefix.
 */
using Torderel.PeldeRel.DocTrayPlugIn.Presentation;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    public interface IVertragStatus
    {
        [DmsListDropDownInfo(Visible = true, Sort = true, WidthPercent = 95, SearchStrategy = DmsDropDownSearchStrategy.StartsWith)]
        string Description { get; }
    }
}
