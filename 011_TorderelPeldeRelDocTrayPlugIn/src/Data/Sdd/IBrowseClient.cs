/*
 * Describes one client entry for a selectable list, with DmsListDropDownInfo attributes setting
 * each member's visibility, position, sorting, width and match mode.
 */
using System;

using Torderel.PeldeRel.DocTrayPlugIn.Presentation;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Sdd
{
    public interface IBrowseClient
    {
        Guid ID { get; }

        /// <summary>
        /// Hidden, yet the first sort key, ahead of Number, Name and TaxNumber at sort positions 2
        /// to 4; it is the only settable member.
        /// </summary>
        [DmsListDropDownInfo(Visible = false, Sort = true, SortPosition = 1)]
        int SortOrder { get; set; }

        /// <summary>
        /// The visible widths of 15, 60 and 25 percent add up to 100, with MinWidth 50, 225 and 80.
        /// Number is nullable, unlike ITaxClient.Number.
        /// </summary>
        [DmsListDropDownInfo(Visible = true, Position = 1, Sort = true, SortPosition = 2, SearchStrategy = DmsDropDownSearchStrategy.StartsWith, WidthPercent = 15, MinWidth = 50)]
        [System.ComponentModel.DisplayName("Nummer")]
        ulong? Number { get; }

        [DmsListDropDownInfo(Visible = true, Position = 2, Sort = true, SortPosition = 3, SearchStrategy = DmsDropDownSearchStrategy.Contains, WidthPercent = 60, MinWidth = 225)]
        [System.ComponentModel.DisplayName("Name")]
        string Name { get; }

        [DmsListDropDownInfo(Visible = true, Position = 3, Sort = true, SortPosition = 4, SearchStrategy = DmsDropDownSearchStrategy.StartsWith, WidthPercent = 25, MinWidth = 80)]
        [System.ComponentModel.DisplayName("Steuernummer")]
        string TaxNumber { get; }

        string RelationId { get; }

        DateTime TaxOfficeFromDate { get; }

        DateTime TaxOfficeToDate { get; }

        bool IsCentralClient { get; }

        [DmsListDropDownInfo(Visible = false, SearchStrategy = DmsDropDownSearchStrategy.Identical)]
        string DisplayName { get; }
    }
}
