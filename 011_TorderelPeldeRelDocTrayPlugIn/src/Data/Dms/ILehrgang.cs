/*
 * Describes a course row returned by ReadAllActiveCoursesOfLecture. Two visible columns are sorted
 * in turn: ShortID with NumericalStringComparer and prefix search, then Description with
 * ContainsAlphanumeric search.
 */
using System.ComponentModel;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    /// <summary>
    /// Defines the interface for a course of lecture.
    /// </summary>
    public interface ILehrgang : IIdentifier
    {
        /// <summary>
        /// Hides the settable IIdentifier.ID. A single public get/set property in the implementing
        /// class serves both.
        /// </summary>
        string ID { get; }

        [DisplayName("Lehrgangs-ID")]
        [DmsListDropDownInfo(Visible = true, Position = 1, Sort = true, SortPosition = 1, SearchStrategy = DmsDropDownSearchStrategy.StartsWith, SortComparer = DmsSortComparer.NumericalStringComparer, WidthAbsolut = 150, GridColumnWidth = 150)]
        string ShortID { get; }

        [DisplayName("Kurzname")]
        [DmsListDropDownInfo(Visible = true, Position = 2, Sort = true, SortPosition = 2, SearchStrategy = DmsDropDownSearchStrategy.ContainsAlphanumeric, WidthAbsolut = 200, GridColumnWidth = 200)]
        string Description { get; }

        /// <summary>
        /// The date and Year members carry no drop-down settings.
        /// </summary>
        string DateFrom { get; }

        string DateTo { get; }

        string DateDeleted { get; }

        string Year { get; }
    }
}
