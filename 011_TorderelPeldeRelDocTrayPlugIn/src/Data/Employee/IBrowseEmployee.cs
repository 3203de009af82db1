/*
 * Describes an employee row that ICloneable lets callers copy. Rows sort first by a hidden,
 * settable SortPosition, then by Number, Name and Responsibility. Visible columns start at
 * Position 2, and their WidthPercent values are 15, 45 and 40.
 */
using Torderel.PeldeRel.DocTrayPlugIn.Presentation;
using System;
using System.ComponentModel;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Employee
{
    public interface IBrowseEmployee : ICloneable
    {
        Guid Id { get; }

        /// <summary>
        /// Hidden but used as the first sort key, and settable. For example, a row with
        /// SortPosition 0 comes before a row with 1 whatever their numbers or names.
        /// </summary>
        [DmsListDropDownInfo(Visible = false, Sort = true, SortPosition = 1)]
        int SortPosition { get; set; }

        /// <summary>
        /// Nullable, so a row may have no number.
        /// </summary>
        [DmsListDropDownInfo(Visible = true, Sort = true, SortPosition = 2, Position = 2, WidthPercent = 15, SearchStrategy = DmsDropDownSearchStrategy.StartsWith)]
        [DisplayName("Nummer")]
        uint? Number { get; }

        string Vorname { get; }

        string Nachname { get; }

        [DmsListDropDownInfo(Visible = true, Sort = true, SortPosition = 3, Position = 3, WidthPercent = 45, SearchStrategy = DmsDropDownSearchStrategy.Contains)]
        [DisplayName("Bezeichnung")]
        string Name { get; }

        [DmsListDropDownInfo(Visible = false, SearchStrategy = DmsDropDownSearchStrategy.Identical)]
        string DisplayName { get; }

        /// <summary>
        /// Settable, unlike the other shown columns, so a caller can fill in the responsibility
        /// after the row is read.
        /// </summary>
        [DmsListDropDownInfo(Visible = true, Sort = true, SortPosition = 4, Position = 4, WidthPercent = 40, SearchStrategy = DmsDropDownSearchStrategy.Contains)]
        [DisplayName("Zuständigkeit")]
        string Responsibility { get; set; }

        bool Cloned { get; }
    }
}
