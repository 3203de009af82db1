/*
 * Describes a place of finding read by ReadAllPlacesOfFinding. It has one Description column,
 * sorted with the default comparer and searched by ContainsAlphanumeric. It does not extend
 * IIdentifier, so ID is only readable.
 */
using System.ComponentModel;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    /// <summary>
    /// Defines the interface for a 'Fundstelle'.
    /// </summary>
    public interface IFundstelle
    {
        string ID { get; }

        [DisplayName("Fundstelle")]
        [DmsListDropDownInfo(Visible = true, Position = 1, Sort = true, SortPosition = 1, SearchStrategy = DmsDropDownSearchStrategy.ContainsAlphanumeric, SortComparer = DmsSortComparer.Default)]
        string Description { get; }
    }
}
