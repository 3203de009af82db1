/*
 * Describes the single client default returned by ReadMandantBoVorbelegung, which returns one
 * object rather than a list. Its Number and Description columns match IMandant's in order,
 * comparer and search.
 */
#region

using System.ComponentModel;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation;

#endregion

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    public interface IMandantBoVorbelegung
    {
        string ID { get; }

        /// <summary>
        /// Number is sorted with NumericalStringComparer and searched by prefix, the same as
        /// IMandant.Number.
        /// </summary>
        [DmsListDropDownInfo(Visible = true, Position = 1, Sort = true, SortPosition = 1,
            SearchStrategy = DmsDropDownSearchStrategy.StartsWith, SortComparer = DmsSortComparer.NumericalStringComparer)]
        [DisplayName("Nummer")]
        string Number { get; }

        [DmsListDropDownInfo(Visible = true, Position = 2, Sort = true, SortPosition = 2,
            SearchStrategy = DmsDropDownSearchStrategy.Contains)]
        [DisplayName("Bezeichnung")]
        string Description { get; }
    }
}
