/*
 * Serves as the base for the statistics trace modules, fixing their component as DmsStatistic and
 * numbering the modules. Each module class picks one value as its MODULE.
 */
using Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes;

namespace  Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes.DmsStatistic
{
	public abstract class DmsStatisticComponent : DmsApplication
	{
		#region Structors

		protected DmsStatisticComponent()
		{
		}
		#endregion Structors

		protected const Component COMPONENT = Component.DmsStatistic;

		protected enum Module : int
		{
			None = 0,
			Writer = 1,
			Reader = 2,
			ProgramStatistic = 3,
			DataBaseAccess = 4,
			FileSystemAcces = 5,
		}
	}
}
