/*
 * Declares the trace operation codes for the multi-index dialog, from the service entry points
 * through partner lookup, document execution and business requests down to the view's event
 * handlers. Each static readonly field is built once through Create, which combines the PeldeRel
 * domain, the inherited APPLICATION and COMPONENT values, this class's MODULE and a number. The
 * numbers run from 1 to 63 without gaps. A code shows where a trace came from only as long as each
 * number is used once.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace  Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes.MultiIndexDialog
{
	/// <summary>
	/// This MicropartsComponent defines all operation codes that are assigned to the MultiIndexDialog subsystem.
	/// </summary>
	public sealed class MultiIndexDialogModule : MicropartsComponent
	{
		#region private members

		/// <summary>
		/// MODULE is a const, so it is available to every field initializer regardless of order.
		/// Changing it reassigns all 63 codes to a different module.
		/// </summary>
		private const Module MODULE = Module.MultiIndexDialog;

		/// <summary>
		/// Create is built the same way as in the field handlers module, and only MODULE differs.
		/// So 5 means GetMultiIndexFields here but YearMonthAssessmentGetInitialEditingInfo there,
		/// and only the module value separates them.
		/// </summary>
		private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
		{
			return new OPCode(OPDomain.PeldeRel, (int)APPLICATION, (int)COMPONENT, (int)MODULE, code, tags);
		}

		#endregion

		/// <summary>
		/// Renumbering to insert a code between existing ones would change the meaning of codes
		/// already recorded in traces, so new codes go after 63.
		/// </summary>
		public static readonly OPCode ServiceShowMultiIndexMask = Create(1, OPCodeTags.None);

		public static readonly OPCode ServiceResetCurrentRun = Create(2, OPCodeTags.None);

		/// <summary>
		/// Codes 3 to 9 cover partner components: finding them, their category info, their setup
		/// and setup data, plugin loading, and reading multi-index fields from them.
		/// </summary>
		public static readonly OPCode GetPartnerComponents = Create(3, OPCodeTags.None);

		public static readonly OPCode GetPartnerCategoryInfo = Create(4, OPCodeTags.None);

		public static readonly OPCode GetMultiIndexFields = Create(5, OPCodeTags.None);
		public static readonly OPCode GetMultiIndexFieldsFromPartnerComponents = Create(6, OPCodeTags.None);

		public static readonly OPCode GetPartnerSetup = Create(7, OPCodeTags.None);
		public static readonly OPCode GetPartnerSetupData = Create(8, OPCodeTags.None);

		public static readonly OPCode LoadPartnerPlugin = Create(9, OPCodeTags.None);

		public static readonly OPCode GetActiveMultiIndexFields = Create(10, OPCodeTags.None);
		public static readonly OPCode GetActiveMultiIndexFieldsForModel = Create(11, OPCodeTags.None);
		public static readonly OPCode RequestInitialEditingData = Create(12, OPCodeTags.None);

		/// <summary>
		/// Codes 13 to 18 trace the run over documents: executing, setting values per document,
		/// formatting values by type, and reading either the selected or all documents.
		/// </summary>
		public static readonly OPCode Execute = Create(13, OPCodeTags.None);
		public static readonly OPCode SetValuesForDocument = Create(14, OPCodeTags.None);
		public static readonly OPCode FormatIndexFieldValuesByType = Create(15, OPCodeTags.None);
		public static readonly OPCode FormatValueByType = Create(16, OPCodeTags.None);
		public static readonly OPCode ReadSelectedDocuments = Create(17, OPCodeTags.None);
		public static readonly OPCode ReadAllDocuments = Create(18, OPCodeTags.None);

		/// <summary>
		/// The Business prefix groups codes 19 to 29. Several of them share a name with a later
		/// code, such as BusinessRequestFieldGroupForField at 19 and RequestFieldGroupForField at
		/// 37. The distinct numbers keep the two apart in a trace.
		/// </summary>
		public static readonly OPCode BusinessRequestFieldGroupForField = Create(19, OPCodeTags.None);
		public static readonly OPCode BusinessRequestHierarchicalDataItemForField = Create(20, OPCodeTags.None);
		public static readonly OPCode BusinessRequestFieldForHierarchicalDataItem = Create(21, OPCodeTags.None);
		public static readonly OPCode BusinessValidateFieldValueForField = Create(22, OPCodeTags.None);
		public static readonly OPCode BusinessIsKanzleiMarkt = Create(23, OPCodeTags.None);
		public static readonly OPCode BusinessIsUnternehmensMarkt = Create(24, OPCodeTags.None);
		public static readonly OPCode BusinessIsRechtsanwaltsmarkt = Create(25, OPCodeTags.None);
		public static readonly OPCode BusinessRemoveMultiIndexValueField = Create(26, OPCodeTags.None);
		public static readonly OPCode BusinessExecuteMultiIndexing = Create(27, OPCodeTags.None);
		public static readonly OPCode BusinessGetCustomMultiIndexFields = Create(28, OPCodeTags.None);
		public static readonly OPCode BusinessFieldHandlerManagerReset = Create(29, OPCodeTags.None);

		public static readonly OPCode QueryDocumentList = Create(30, OPCodeTags.None);

		/// <summary>
		/// Codes 31 to 45 cover showing the dialog, initializing its parts and workspaces,
		/// terminating, and then requesting data, validating, removing values, cancelling and
		/// checking whether indexing is running.
		/// </summary>
		public static readonly OPCode ShowMultiIndexDialog = Create(31, OPCodeTags.None);
		public static readonly OPCode InitializeSmartParts = Create(32, OPCodeTags.None);
		public static readonly OPCode InitializeWorkspaces = Create(33, OPCodeTags.None);
		public static readonly OPCode DialogOnTerminating = Create(34, OPCodeTags.None);
		public static readonly OPCode ProvideMultiIndexFields = Create(35, OPCodeTags.None);

		public static readonly OPCode RequestInitialEditingInfo = Create(36, OPCodeTags.None);
		public static readonly OPCode RequestFieldGroupForField = Create(37, OPCodeTags.None);
		public static readonly OPCode ExecuteMultiIndexing = Create(38, OPCodeTags.None);
		public static readonly OPCode RequestHierarchicalDataItemForField = Create(39, OPCodeTags.None);
		public static readonly OPCode ShowHierarchicalData = Create(40, OPCodeTags.None);
		public static readonly OPCode RequestFieldForHierarchicalDataItem = Create(41, OPCodeTags.None);
		public static readonly OPCode ValidateFieldValueForField = Create(42, OPCodeTags.None);
		public static readonly OPCode RemoveValueField = Create(43, OPCodeTags.None);
		public static readonly OPCode CancelMultiIndexing = Create(44, OPCodeTags.None);
		public static readonly OPCode IsMultiIndexingRunning = Create(45, OPCodeTags.None);

		/// <summary>
		/// Codes 46 to 63 belong to event handlers and view model updates. The On prefix marks
		/// handlers for list, grid, button and text box events.
		/// </summary>
		public static readonly OPCode OnFieldListSelectedValueChanged = Create(46, OPCodeTags.None);
		public static readonly OPCode OnFieldListLeave = Create(47, OPCodeTags.None);
		public static readonly OPCode FirePropertyChanged = Create(48, OPCodeTags.None);
		public static readonly OPCode OnButtonOkClicked = Create(49, OPCodeTags.None);
		public static readonly OPCode GetValueFromEditControl = Create(50, OPCodeTags.None);
		public static readonly OPCode UpdateResultFieldListViewModel = Create(51, OPCodeTags.None);
		public static readonly OPCode OnButtonExecuteClicked = Create(52, OPCodeTags.None);
		public static readonly OPCode GetMultiIndexValueFieldsFromResultFieldList = Create(53, OPCodeTags.None);
		public static readonly OPCode UpdateEditingInfoViewModels = Create(54, OPCodeTags.None);
		public static readonly OPCode GetMultiIndexValueFieldFromField = Create(55, OPCodeTags.None);
		public static readonly OPCode OnGridFieldValuesSelectionChanged = Create(56, OPCodeTags.None);
		public static readonly OPCode GetGridRowFromSelection = Create(57, OPCodeTags.None);
		public static readonly OPCode OnButtonEditFieldClicked = Create(58, OPCodeTags.None);
		public static readonly OPCode HandleMandatorynextMultiIndexField = Create(59, OPCodeTags.None);
		public static readonly OPCode FillHierarchicalDataViewModel = Create(60, OPCodeTags.None);
		public static readonly OPCode RefreshHierarchicalItemView = Create(61, OPCodeTags.None);
		public static readonly OPCode OnTextBoxFormatValueValidating = Create(62, OPCodeTags.None);
		/// <summary>
		/// Code 63 is the highest in use, so the next new code takes 64.
		/// </summary>
		public static readonly OPCode OnButtonClearFieldClicked = Create(63, OPCodeTags.None);
	}
}
