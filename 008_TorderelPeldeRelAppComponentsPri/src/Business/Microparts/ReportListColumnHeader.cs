/*
 * Describes one column of a report table by its order, title, value type and an arbitrary tag.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts {

	using System;

	using Torderel.Framework.Diagnostics;

	/// <summary>
	/// Class ReportListColumnHeader - used in the Report Workitem for the Header of the ReportTable
	/// </summary>
	public sealed class ReportListColumnHeader {

		/// <summary>
		/// Holds only an explicitly set type; null means unset.
		/// </summary>
		private Type _dataType;

		#region Properties

		/// <summary>
		/// Gets or sets the position in the column order of the column header.
		/// </summary>
		public int Position { get; set; }

		/// <summary>
		/// Gets or sets the column header title.
		/// </summary>
		public string Title { get; set; }

		/// <summary>
		/// Gets or sets the data type of the column header.</summary>
		/// <remarks>If no DataType is set, it will always return a string.</remarks>
		/// <value>The type of the data.</value>
		public Type DataType {
			// Falls back to string whenever no type was set or null was assigned, so readers of
			// DataType always get a non-null type.
			get { return _dataType ?? typeof(string); }
			set { _dataType = value; }
		}

		/// <summary>
		/// Gets or sets a user-defined tag.
		/// </summary>
		public object Tag { get; set; }

		#endregion
	}
}
