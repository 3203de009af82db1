/*
 * Describes one month of assessment for ReadMonthOfAssessment, which is documented to return null
 * when nothing can be selected. NullableNumber and Name are the visible columns, sorted in that
 * order.
 */
using Torderel.PeldeRel.DocTrayPlugIn.Presentation;
using System;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Pfb
{
    public interface IMonthOfAssessment
    {
        /// <summary>
        /// Hidden. The visible, sortable number column is NullableNumber, which can be empty.
        /// </summary>
        [DmsListDropDownInfo(Visible = false, SearchStrategy = DmsDropDownSearchStrategy.StartsWith)]
        short Number { get; }

        [DmsListDropDownInfo(Visible = true, Position = 1, WidthPercent = 20, Sort = true, SortPosition = 1, SearchStrategy = DmsDropDownSearchStrategy.StartsWith)]
        short? NullableNumber { get; }

        [DmsListDropDownInfo(Visible = true, Position = 2, WidthPercent = 70, Sort = true, SortPosition = 2, SearchStrategy = DmsDropDownSearchStrategy.Contains)]
        string Name { get; }

        [DmsListDropDownInfo(Visible = false, SearchStrategy = DmsDropDownSearchStrategy.Identical)]
        string DisplayName { get; }       
    }
}
