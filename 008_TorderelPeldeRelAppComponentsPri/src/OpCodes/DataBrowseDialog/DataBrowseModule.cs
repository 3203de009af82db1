/*
 * Defines the trace operation codes for the data browse dialog work item as static OPCode fields,
 * all built through a local Create that fixes the domain and the three leading numbers. The
 * per-call codes are grouped by purpose: lifecycle calls first, then dialog calls, then a pair for
 * each browsable entity. Each pair is a count code followed by a read-by-filter code exactly one
 * higher, for example 11 and 12 for clients or 45 and 46 for employees.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes.DataBrowseDialog {

	using Torderel.Framework.Diagnostics.RealTimeTracing;

	/// <summary>
	/// Class OPCode provides all OPCode definitions for the WorkItem DataBrowse as constant values for each call.
	/// </summary>
	/// <remarks>
	/// An OPCode defines the domain (process) and module (WorkItem) of the calling code and assignts an
	/// unambious code (within this WorkItem) to a specific controller method. In addition a set of tags is
	/// specified. The tags are assigned to all recorded entries which are created using the respective OPCode.
	/// </remarks>
	public sealed class DataBrowseModule : MicropartsComponent {
		private new const MicropartsComponent.Module MODULE = MicropartsComponent.Module.DataBrowseDialog;

		/// <summary>
		/// Hides the base Create with new, so every field below shares the fixed leading values 9,
		/// 15 and 6 and differs only in code and tags.
		/// </summary>
		private new static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None) {
			return new OPCode(
					OPDomain.AppComponents,
					9,
					15,
					6,
					code,
					tags
				);
		}
		public static readonly OPCode StartBrowsing = Create(1, OPCodeTags.None);
		public static readonly OPCode ShutDown = Create(2, OPCodeTags.None);
		public static readonly OPCode GetWorkItemStartUp = Create(3, OPCodeTags.None);

		/// <summary>
		/// The numbering is not contiguous: codes 4 and 5 and the other gaps between groups are
		/// unused here, so a new call must not reuse a value already taken below.
		/// </summary>
		public static readonly OPCode ShowDataBrowseDialog = Create(6, OPCodeTags.None);
		public static readonly OPCode RefreshData = Create(7, OPCodeTags.None);
		public static readonly OPCode SetSelectedDataRow = Create(8, OPCodeTags.None);

		public static readonly OPCode GetClientCount = Create(11, OPCodeTags.None);
		public static readonly OPCode ReadClientsByFilter = Create(12, OPCodeTags.None);

		public static readonly OPCode GetOrderCount = Create(15, OPCodeTags.None);
		public static readonly OPCode ReadOrderByFilter = Create(16, OPCodeTags.None);

		public static readonly OPCode GetCasefileCount = Create(21, OPCodeTags.None);
		public static readonly OPCode ReadCasefileByFilter = Create(22, OPCodeTags.None);

		public static readonly OPCode GetDebCredCount = Create(26, OPCodeTags.None);
		public static readonly OPCode ReadDebCredByFilter = Create(27, OPCodeTags.None);

		public static readonly OPCode GetCompanyNominalAccountCount = Create(31, OPCodeTags.None);
		public static readonly OPCode ReadCompanyNominalAccountsByFilter = Create(32, OPCodeTags.None);

		public static readonly OPCode GetCompanyCostUnitCount = Create(36, OPCodeTags.None);
		public static readonly OPCode ReadCompanyCostUnitsByFilter = Create(37, OPCodeTags.None);

		public static readonly OPCode GetCompanyCostCentreCount = Create(41, OPCodeTags.None);
		public static readonly OPCode ReadCompanyCostCentresByFilter = Create(42, OPCodeTags.None);

		public static readonly OPCode GetEmployeeCount = Create(45, OPCodeTags.None);
		public static readonly OPCode ReadEmployeesByFilter = Create(46, OPCodeTags.None);
	}
}
