/*
 * Describes an event row for the selector filled by ReadAllOccasions. Seven columns are laid out
 * by Position, with Datum hidden at Position 2. Only Description is sorted. The text columns use
 * ContainsAlphanumeric, StartsWith or Identical search as set per property.
 */
using System.ComponentModel;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation;


namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    /// <summary>
    /// Defines the interface for a Ereignis.
    /// </summary>
    public interface IEreignis : IIdentifier
    {
        /// <summary>
        /// Redeclares ID as get-only over the settable IIdentifier.ID. An implementer therefore
        /// needs a public get/set ID to satisfy both interfaces.
        /// </summary>
        string ID { get; }

        [DisplayName("Ereignis")]
        [DmsListDropDownInfo(Visible = true, Position = 1, Sort = true, SortPosition = 1, SearchStrategy = DmsDropDownSearchStrategy.ContainsAlphanumeric, WidthAbsolut = 200, GridColumnWidth = 200)]
        string Description { get; }

        /// <summary>
        /// Keeps its Position and width but is marked not visible, so Typ is the second column
        /// shown.
        /// </summary>
        [DisplayName("Datum")]
        [DmsListDropDownInfo(Visible = false, Position = 2, SearchStrategy = DmsDropDownSearchStrategy.Contains, WidthAbsolut = 100, GridColumnWidth = 100)]
        string Date { get; }

        [DisplayName("Typ")]
        [DmsListDropDownInfo(Visible = true, Position = 3, SearchStrategy = DmsDropDownSearchStrategy.StartsWith, WidthAbsolut = 100, GridColumnWidth = 100)]
        string Type { get; }


        [DisplayName("Kremium")]
        [DmsListDropDownInfo(Visible = true, Position = 4, SearchStrategy = DmsDropDownSearchStrategy.StartsWith, WidthAbsolut = 110, GridColumnWidth = 110)]
        string Committee { get; }

        /// <summary>
        /// Year is searched only by identical match, unlike the text columns around it.
        /// </summary>
        [DisplayName("Jahr")]
        [DmsListDropDownInfo(Visible = true, Position = 5, SearchStrategy = DmsDropDownSearchStrategy.Identical, WidthAbsolut = 50, GridColumnWidth = 50)]
        string Year { get; }


        /// <summary>
        /// Shortname and Longname use the same ContainsAlphanumeric search as Description.
        /// </summary>
        [DisplayName("Kurzbezeichnung")]
        [DmsListDropDownInfo(Visible = true, Position = 6, SearchStrategy = DmsDropDownSearchStrategy.ContainsAlphanumeric, WidthAbsolut = 110, GridColumnWidth = 110)]
        string Shortname { get; }

        [DisplayName("Langbezeichnung")]
        [DmsListDropDownInfo(Visible = true, Position = 7, SearchStrategy = DmsDropDownSearchStrategy.ContainsAlphanumeric, WidthAbsolut = 110, GridColumnWidth = 110)]
        string Longname { get; }
    }
}
