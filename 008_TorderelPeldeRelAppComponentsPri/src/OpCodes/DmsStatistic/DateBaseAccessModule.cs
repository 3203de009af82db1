/*
 * Declares the trace codes for database access in the statistics component as
 * DateBaseAccessModule, with module value 4. Each code comes from Create, which combines the
 * PeldeRel domain, APPLICATION, the DmsStatistic component, that module and a number.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace  Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes.DmsStatistic
{
	/// <summary>
	/// This DmsStatisticComponent defines all operation codes that are assigned to the data base access subsystem.
	/// </summary>
	public sealed class DateBaseAccessModule : DmsStatisticComponent
	{
		#region private members

		private const Module MODULE = Module.DataBaseAccess;

		private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
		{
			return new OPCode(OPDomain.PeldeRel, (int)APPLICATION, (int)COMPONENT, (int)MODULE, code, tags);
		}

		#endregion

		/// <summary>
		/// Numbers 1 to 4 cover reading, truncating and writing statistic values. Numbers 5 and 6
		/// trace reading the two database paths from ConfigDb.
		/// </summary>
		public static readonly OPCode ReadStatisticValue = Create(1, OPCodeTags.None);
		public static readonly OPCode TruncateTable = Create(2, OPCodeTags.None);
		public static readonly OPCode WriteStatisticValue = Create(3, OPCodeTags.None);
		public static readonly OPCode ReadStatisticValues = Create(4, OPCodeTags.None);
		public static readonly OPCode DmsDataBasePathFromConfigDb = Create(5, OPCodeTags.None);
		public static readonly OPCode DocOrgDataBasePathFromConfigDb = Create(6, OPCodeTags.None);
	}
}
