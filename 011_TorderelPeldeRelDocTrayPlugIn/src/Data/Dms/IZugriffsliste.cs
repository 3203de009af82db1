/*
 * Describes a Zugriffsliste entry. Only Description is shown, sorted, and searched by
 * ContainsAlphanumeric at WidthPercent 140.
 */
using Torderel.PeldeRel.DocTrayPlugIn.Presentation;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    public interface IZugriffsliste
    {
        string ID { get; }
        [DmsListDropDownInfo(Visible = true, Sort = true, WidthPercent = 140, SearchStrategy = DmsDropDownSearchStrategy.ContainsAlphanumeric)]
        string Description { get; }
    }
}
