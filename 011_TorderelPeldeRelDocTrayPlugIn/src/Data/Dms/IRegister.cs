/*
 * Describes a register read by ReadRegister. Description is the only drop-down column, and
 * Bereich_Link_ID and Ordner_Link_ID are carried alongside it.
 */
using Torderel.PeldeRel.DocTrayPlugIn.Presentation;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    public interface IRegister
    {
        string ID { get; }
        [DmsListDropDownInfo(Visible = true, Sort = true, WidthPercent = 170, SearchStrategy = DmsDropDownSearchStrategy.ContainsAlphanumeric)]
        string Description { get; }
        string Bereich_Link_ID { get; }
        string Ordner_Link_ID { get; }
    }
}
