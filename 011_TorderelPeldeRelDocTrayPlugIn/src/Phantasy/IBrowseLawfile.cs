/*
 * A law-file entry for a selectable list, configured with the same DmsListDropDownInfo attribute
 * as IBrowseClient; only RegisterNummer and Kurzrubrum are visible.
 */
using System;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation;

namespace Torderel.PeldeRel.DocTrayPlugIn.Phantasy
{
    public interface IBrowseLawfile
    {
        string ID { get; }

        /// <summary>
        /// Both visible members sort in descending order, RegisterNummer first through
        /// LawFileNumberComparer. Their widths of 40 and 55 percent leave 5 percent unassigned.
        /// </summary>
        [DmsListDropDownInfo(Position = 1, WidthPercent = 40, Visible = true, Sort = true, Descending = true, SortPosition = 1, SortComparer = DmsSortComparer.LawFileNumberComparer, SearchStrategy = DmsDropDownSearchStrategy.ContainsAlphanumeric)]
        string RegisterNummer { get; }

        [DmsListDropDownInfo(Position = 2, WidthPercent = 55, Visible = true, Sort = true, Descending = true, SortPosition = 2, SearchStrategy = DmsDropDownSearchStrategy.Contains)]
        string Kurzrubrum { get; }

        string Sachbearbeiter { get; }

        [DmsListDropDownInfo(Visible = false, SearchStrategy = DmsDropDownSearchStrategy.Identical)]
        string DisplayName { get; }
    }
}
