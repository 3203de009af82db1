/*
 * Declares the single trace code of the program statistics module. Create combines the PeldeRel
 * domain, APPLICATION, the DmsStatistic component, module value 3 and the number 1 to give
 * TraceAction.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace  Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes.DmsStatistic
{
	/// <summary>
	/// This DmsStatisticComponent defines all operation codes that are assigned to the program statistic subsystem.
	/// </summary>
	public sealed class ProgramStatisticModule : DmsStatisticComponent
	{
		#region private members

		private const Module MODULE = Module.ProgramStatistic;

		private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
		{
			return new OPCode(OPDomain.PeldeRel, (int)APPLICATION, (int)COMPONENT, (int)MODULE, code, tags);
		}

		#endregion

		public static readonly OPCode TraceAction = Create(1, OPCodeTags.None);
	}
}
