/*
 * Describes a person row returned by ReadAllActivePersons. Four visible columns are laid out by
 * Position. Description is the only sort key, and it is searched by ContainsAlphanumeric. Street
 * and Location are searched by prefix.
 */
using System.ComponentModel;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    /// <summary>
    /// Defines the interface for a person.
    /// </summary>
    public interface IPerson : IIdentifier
    {
        /// <summary>
        /// Hides the settable IIdentifier.ID. An implementer needs a public get/set ID to serve
        /// both interfaces.
        /// </summary>
        string ID { get; }

        /// <summary>
        /// Sort is false, so this column does not take part in ordering despite its SortComparer
        /// setting.
        /// </summary>
        [DisplayName("Kennnummer")]
        [DmsListDropDownInfo(Visible = true, Position = 1, Sort = false, SearchStrategy = DmsDropDownSearchStrategy.StartsWith, SortComparer = DmsSortComparer.NumericalStringComparer, WidthAbsolut = 120, GridColumnWidth = 120)]
        string ShortID { get; }

        [DisplayName("Kurzname")]
        [DmsListDropDownInfo(Visible = true, Position = 2, Sort = true, SortPosition = 1, SearchStrategy = DmsDropDownSearchStrategy.ContainsAlphanumeric, WidthAbsolut = 150, GridColumnWidth = 150)]
        string Description { get; }

        [DisplayName("Straße")]
        [DmsListDropDownInfo(Visible = true, Position = 3, SearchStrategy = DmsDropDownSearchStrategy.StartsWith, WidthAbsolut = 120, GridColumnWidth = 120)]
        string Street { get; }

        [DisplayName("Ort")]
        [DmsListDropDownInfo(Visible = true, Position = 4, SearchStrategy = DmsDropDownSearchStrategy.StartsWith, WidthAbsolut = 70, GridColumnWidth = 70)]
        string Location { get; }

        /// <summary>
        /// Carries no drop-down settings.
        /// </summary>
        string DateDeleted { get; }
    }
}
