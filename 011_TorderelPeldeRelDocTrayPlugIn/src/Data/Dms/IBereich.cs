/*
 * Describes an area. The drop-down shows and searches Description_Dms rather than Description, at
 * WidthPercent 140.
 */
using Torderel.PeldeRel.DocTrayPlugIn.Presentation;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    public interface IBereich
    {
        string ID { get; }
        string Description { get; }
        [DmsListDropDownInfo(Visible = true, Sort = true, WidthPercent = 140, SearchStrategy = DmsDropDownSearchStrategy.Contains)]
        string Description_Dms { get; }
    }
}
