/*
 * Describes one reference number as a row of the drop-down selector filled by
 * ReadReferenceNumbers, ReadActiveReferenceNumbers and ReadReferenceNumberById. Each attributed
 * property becomes a column, placed by Position and given a fixed width. Rows sort by four keys in
 * SortPosition order: ReferenceNumber, Area, AreaNumber, then Year descending. Each column uses
 * its own search strategy.
 */
using Torderel.PeldeRel.DocTrayPlugIn.Presentation;
using System;
using System.ComponentModel;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    public interface IAktenzeichen : IIdentifier
    {
        /// <summary>
        /// Redeclares ID as get-only, which hides IIdentifier.ID. IIdentifier still requires a
        /// setter, so an implementing class needs a public get/set ID, which then serves both
        /// interfaces.
        /// </summary>
        String ID { get; }

        /// <summary>
        /// First column and first sort key. It is searched by prefix and compared with the default
        /// comparer.
        /// </summary>
        [DisplayName("Aktenzeichen")]
        [DmsListDropDownInfo(Visible = true, Position = 1, Sort = true, SortPosition = 1, SearchStrategy = DmsDropDownSearchStrategy.StartsWith, SortComparer = DmsSortComparer.Default, WidthAbsolut = 120, GridColumnWidth = 120)]
        String ReferenceNumber { get; }

        [DisplayName("Bezeichnung")]
        [DmsListDropDownInfo(Visible = true, Position = 2, SearchStrategy = DmsDropDownSearchStrategy.Contains, WidthAbsolut = 150, GridColumnWidth = 150)]
        String Description { get; }

        [DisplayName("Erlediger")]
        [DmsListDropDownInfo(Visible = true, Position = 3, SearchStrategy = DmsDropDownSearchStrategy.StartsWith, WidthAbsolut = 150, GridColumnWidth = 150)]
        String Responsible { get; }

        [DisplayName("Vorbel.: Ordner")]
        [DmsListDropDownInfo(Visible = true, Position = 4, SearchStrategy = DmsDropDownSearchStrategy.StartsWith, WidthAbsolut = 150, GridColumnWidth = 150)]
        String DefaultOrdner { get; }

        [DisplayName("Vorbel.: Register")]
        [DmsListDropDownInfo(Visible = true, Position = 5, SearchStrategy = DmsDropDownSearchStrategy.StartsWith, WidthAbsolut = 150, GridColumnWidth = 150)]
        String DefaultRegister { get; }

        /// <summary>
        /// Holds Position 6 but is marked not visible, so the visible columns go from Position 5
        /// (Vorbel.: Register) straight to Position 7.
        /// </summary>
        [DisplayName("Vorbel.: Bereich")]
        [DmsListDropDownInfo(Visible = false, Position = 6, SearchStrategy = DmsDropDownSearchStrategy.StartsWith, WidthAbsolut = 50, GridColumnWidth = 50)]
        String DefaultBereich { get; }

        /// <summary>
        /// Has no drop-down attribute, unlike its sibling DefaultPersonNumber, which is searched
        /// only by identical match.
        /// </summary>
        String DefaultPersonId { get; }

        [DisplayName("Vorbel.: Person (Kennnummer)")]
        [DmsListDropDownInfo(Visible = true, Position = 7, SearchStrategy = DmsDropDownSearchStrategy.Identical, WidthAbsolut = 60, GridColumnWidth = 60)]
        String DefaultPersonNumber { get; }

        [DisplayName("Vorbel.: Person (Kurzname)")]
        [DmsListDropDownInfo(Visible = true, Position = 8, SearchStrategy = DmsDropDownSearchStrategy.StartsWith, WidthAbsolut = 150, GridColumnWidth = 150)]
        String DefaultPersonShortname { get; }

        [DisplayName("Bereich")]
        [DmsListDropDownInfo(Visible = true, Position = 9, Sort = true, SortPosition = 2, SearchStrategy = DmsDropDownSearchStrategy.Identical, WidthAbsolut = 70, GridColumnWidth = 70)]
        String Area { get; }

        [DisplayName("Bereich-Nr.")]
        [DmsListDropDownInfo(Visible = true, Position = 10, Sort = true, SortPosition = 3, SearchStrategy = DmsDropDownSearchStrategy.Identical, WidthAbsolut = 60, GridColumnWidth = 60)]
        String AreaNumber { get; }

        /// <summary>
        /// Last sort key and the only descending one. Rows that tie on reference number, area and
        /// area number are ordered by Year from high to low.
        /// </summary>
        [DisplayName("Jahr")]
        [DmsListDropDownInfo(Visible = true, Position = 11, Sort = true, SortPosition = 4, SortComparer = DmsSortComparer.Default, Descending = true, SearchStrategy = DmsDropDownSearchStrategy.Identical, WidthAbsolut = 50, GridColumnWidth = 50)]
        String Year { get; }

        [DisplayName("Zusatz")]
        [DmsListDropDownInfo(Visible = true, Position = 12, SearchStrategy = DmsDropDownSearchStrategy.Contains, WidthAbsolut = 90, GridColumnWidth = 90)]
        String AdditionalInformation { get; }

        /// <summary>
        /// Has no drop-down attribute, unlike the columns above.
        /// </summary>
        String CompletedKz { get; }
    }
}
