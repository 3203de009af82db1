/*
 * Describes a priority read by ReadAllPriorities. Its single Description column is sorted with the
 * default comparer and searched by prefix. It does not extend IIdentifier.
 */
using System.ComponentModel;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    /// <summary>
    /// Defines the interface for a priority.
    /// </summary>
    public interface IPrioritaet
    {
        string ID { get; }

        [DisplayName("Beschreibung")]
        [DmsListDropDownInfo(Visible = true, Position = 1, Sort = true, SortPosition = 1, SearchStrategy = DmsDropDownSearchStrategy.StartsWith, SortComparer = DmsSortComparer.Default)]
        string Description { get; }
    }
}
