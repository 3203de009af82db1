namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts {

	using System;

	/// <summary>
	/// Class ReportListColumnValue - used in the Reportworkitem for the value of the reportTable
	/// </summary>
	public sealed class ReportListColumnValue {

		#region Properties

		/// <summary>
		/// Gets or sets the position in the column order of the column header.
		/// </summary>
		public int Position { get; set; }

		/// <summary>
		/// Gets or sets the value of the reportItem.
		/// </summary>
		public object Value { get; set; }

		/// <summary>
		/// Gets or sets the type of the value.
		/// </summary>
		public Type ValueType { get; set; }

		#endregion
	}
}
