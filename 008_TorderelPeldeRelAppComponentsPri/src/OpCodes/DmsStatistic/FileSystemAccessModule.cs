/*
 * Declares the trace codes for file system access in the statistics component. Create combines the
 * PeldeRel domain, APPLICATION, the DmsStatistic component, module value 5 and a number: 1 for
 * GetIniPath and 2 for GetDriveCount.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace  Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes.DmsStatistic
{
	/// <summary>
	/// This DmsStatisticComponent defines all operation codes that are assigned to the file system access subsystem.
	/// </summary>
	public sealed class FileSystemAccessModule : DmsStatisticComponent
	{
		#region private members

		private const Module MODULE = Module.FileSystemAcces;

		private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
		{
			return new OPCode(OPDomain.PeldeRel, (int)APPLICATION, (int)COMPONENT, (int)MODULE, code, tags);
		}

		#endregion

		public static readonly OPCode GetIniPath = Create(1, OPCodeTags.None);
		public static readonly OPCode GetDriveCount = Create(2, OPCodeTags.None);
	}
}
