/*
 * Defines the trace operation codes for two statistic work items, a reader and a writer, as static
 * OPCode fields built once when each class is first used. Each class hides the inherited Create
 * with its own version, which fixes the domain and the three leading numbers, so callers pass only
 * the per-call code and tags. The two classes differ only in the fourth number, 2 for the reader
 * and 1 for the writer. Equal per-call codes, such as 1 for OnRunStarted in both classes,
 * therefore still yield distinct OPCodes.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes.DmsStatistic {

	using Torderel.Framework.Diagnostics.RealTimeTracing;

	/// <summary>
	/// Class OPCode provides all OPCode definitions for the statistic reader WorkItem as constant values for each call.
	/// </summary>
	/// <remarks>
	/// An OPCode defines the domain (process) and module (WorkItem) of the calling code and assignts an
	/// unambious code (within this WorkItem) to a specific controller method. In addition a set of tags is
	/// specified. The tags are assigned to all recorded entries which are created using the respective OPCode.
	/// </remarks>
	public sealed class ReaderWorkItemModule : DmsStatisticComponent {
		private new const DmsStatisticComponent.Module MODULE = DmsStatisticComponent.Module.Reader;

		/// <summary>
		/// Declared new, so calls to Create inside this class bind here rather than to the base
		/// version; code outside this class is unaffected.
		/// </summary>
		private new static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None) {
			return new OPCode(
					OPDomain.AppComponents,
					9,
					63,
					2,
					code,
					tags
				);
		}
		/// <summary>
		/// Per-call codes 1 to 4 must stay unique within this class, so a new call takes the next
		/// free number.
		/// </summary>
		public static readonly OPCode OnRunStarted = Create(1, OPCodeTags.None);
		public static readonly OPCode SendStatistic = Create(2, OPCodeTags.None);
		public static readonly OPCode ReadyForSendFrequencyOfUse = Create(3, OPCodeTags.None);
		public static readonly OPCode ReadyForSendCustomParameter = Create(4, OPCodeTags.None);
	}

	/// <summary>
	/// Class OPCode provides all OPCode definitions for the statistic writer WorkItem as constant values for each call.
	/// </summary>
	/// <remarks>
	/// An OPCode defines the domain (process) and module (WorkItem) of the calling code and assignts an
	/// unambious code (within this WorkItem) to a specific controller method. In addition a set of tags is
	/// specified. The tags are assigned to all recorded entries which are created using the respective OPCode.
	/// </remarks>
	public sealed class WriterWorkItemModule : DmsStatisticComponent {
		private new const DmsStatisticComponent.Module MODULE = DmsStatisticComponent.Module.Writer;

		private new static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None) {
			return new OPCode(
					OPDomain.AppComponents,
					9,
					63,
					1,
					code,
					tags
				);
		}
		public static readonly OPCode OnRunStarted = Create(1, OPCodeTags.None);
		public static readonly OPCode WriteStatistic = Create(2, OPCodeTags.None);
		public static readonly OPCode ReadStatisticValues = Create(3, OPCodeTags.None);
		public static readonly OPCode DeterminationDate = Create(4, OPCodeTags.None);
	}
}
