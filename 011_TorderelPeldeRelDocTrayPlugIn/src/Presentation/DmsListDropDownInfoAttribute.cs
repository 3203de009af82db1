using System;

namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation
{
    /// <summary>
    /// Describes how a property marked with this attribute is displayed in the autocomplete list or
    /// AddressBook.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public sealed class DmsListDropDownInfoAttribute : Attribute
    {
        /// <summary>
        /// Whether this property is to be displayed to end-user in Autocomplete list or
        /// AddressBook.
        /// </summary>
        public bool Visible { get; set; }

        /// <summary>
        /// Position the column with this property.
        /// </summary>
        public int Position { get; set; }

        /// <summary>
        /// Sort by this property.
        /// </summary>
        public bool Sort { get; set; }

        /// <summary>
        /// Position of this property in the sort order.
        /// </summary>
        public int SortPosition { get; set; }

        /// <summary>
        /// Sorting method used to order columns.
        /// </summary>
        public DmsSortComparer SortComparer { get; set; }
        // ReSharper disable InconsistentNaming

        /// <summary>
        /// Column with this property uses descending sorting.
        /// </summary>
        public bool Descending { get; set; }

        /// <summary>
        /// Format string used for displaying this property of an object instance.
        /// </summary>
        public string Format { get; set; }

        /// <summary>
        /// Specifies the style of the column.
        /// </summary>
        public string Style { get; set; }

        /// <summary>
        /// Percentage of total width of autocomplete list to use for display of the column for
        /// the property marked with this attribute.
        /// </summary>
        public int WidthPercent { get; set; }

        /// <summary>
        /// Specify minimum column width for this property.
        /// </summary>
        public int MinWidth { get; set; }

        /// <summary>
        /// Absolute width in pixels for display of the column of the property marked with this
        /// attribute.
        /// </summary>
        public int WidthAbsolut { get; set; }

        /// <summary>
        /// Width of the grid column for this property.
        /// </summary>
        public int GridColumnWidth { get; set; }

        /// <summary>
        /// Specifies whether the search should match word beginning, or somewhere in the middle.
        /// </summary>
        public DmsDropDownSearchStrategy SearchStrategy { get; set; }
    }
}
