/*
 * Describes a business partner type. ID and Description are both visible columns, sorted with ID
 * first. ID is searched by prefix and Description by substring.
 */
using Torderel.PeldeRel.DocTrayPlugIn.Presentation;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    public interface IBusinessPartnerType
    {
        [DmsListDropDownInfo(Visible = true, Position = 1, Sort = true, SortPosition = 1, SearchStrategy = DmsDropDownSearchStrategy.StartsWith)]
        string ID { get; }
        [DmsListDropDownInfo(Visible = true, Position = 2, Sort = true, SortPosition = 2, SearchStrategy = DmsDropDownSearchStrategy.Contains)]
        string Description { get; }
    }
}
