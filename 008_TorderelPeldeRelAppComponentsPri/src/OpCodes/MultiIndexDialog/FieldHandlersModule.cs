/*
 * Declares the trace operation codes for the field handlers of the multi-index dialog as static
 * readonly fields, each built once when the class is first used. Every field goes through Create,
 * which stamps the PeldeRel domain, the inherited APPLICATION and COMPONENT values and this class's
 * MODULE onto a small per-handler number. Callers pass a field to the tracing framework. Nothing
 * here holds mutable state, so the rule to keep is that each number stays unique within the
 * module.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace  Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes.MultiIndexDialog
{
	/// <summary>
	/// This MicropartsComponent defines all operation codes that are assigned to the field handlers subsystem.
	/// </summary>
	public sealed class FieldHandlersModule : MicropartsComponent
	{
		#region private members

		/// <summary>
		/// MODULE is a const, so it is fixed at compile time and every static field initializer
		/// below can use it wherever it is declared. Changing it moves every code in this class to
		/// another module.
		/// </summary>
		private const Module MODULE = Module.FieldHandlers;

		/// <summary>
		/// Builds one code from the four fixed identifiers plus the given number. Tags default to
		/// None, and every field below also passes None explicitly. For example, Create(18) yields
		/// the PeldeRel domain, APPLICATION, COMPONENT, FieldHandlers and 18.
		/// </summary>
		private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
		{
			return new OPCode(OPDomain.PeldeRel, (int)APPLICATION, (int)COMPONENT, (int)MODULE, code, tags);
		}

		#endregion

		/// <summary>
		/// Each handler gets a block of numbers that starts at a multiple of five: SimpleText at 1,
		/// YearMonthAssessment at 5 and DateAndCheckField at 10. This leaves numbers such as 3 and
		/// 4 unused. Two fields with the same number would carry identical values and could not be
		/// told apart in a trace.
		/// </summary>
		public static readonly OPCode SimpleTextGetInitialEditingInfo = Create(1, OPCodeTags.None);
		public static readonly OPCode SimpleTextGetValueFieldGroup = Create(2, OPCodeTags.None);

		public static readonly OPCode YearMonthAssessmentGetInitialEditingInfo = Create(5, OPCodeTags.None);
		public static readonly OPCode YearMonthAssessmentGetValueFieldGroup = Create(6, OPCodeTags.None);

		public static readonly OPCode DateAndCheckFieldGetInitialEditingInfo = Create(10, OPCodeTags.None);
		public static readonly OPCode DateAndCheckFieldGetValueFieldGroup = Create(11, OPCodeTags.None);
		public static readonly OPCode DateAndCheckFieldMakeResultValueFieldGroupFromCurrentField = Create(12, OPCodeTags.None);
		public static readonly OPCode DateAndCheckFieldAddDependentFieldsToGroup = Create(13, OPCodeTags.None);
		public static readonly OPCode DateAndCheckFieldAddDependentFieldsForReminder = Create(14, OPCodeTags.None);

		public static readonly OPCode LookupTableGetInitialEditingInfo = Create(15, OPCodeTags.None);
		public static readonly OPCode LookupTableGetValueFieldGroup = Create(16, OPCodeTags.None);
		public static readonly OPCode LookupTableGetDdcFieldForMultiIndexField = Create(17, OPCodeTags.None);
		public static readonly OPCode LookupTableGetEditingInfoFromLookupTable = Create(18, OPCodeTags.None);

		public static readonly OPCode EmployeeFieldGetInitialEditingInfo = Create(20, OPCodeTags.None);
		public static readonly OPCode EmployeeFieldGetValueFieldGroup = Create(21, OPCodeTags.None);
		public static readonly OPCode EmployeeFieldAddDependentFields = Create(22, OPCodeTags.None);

		/// <summary>
		/// The filing plan needs fifteen codes, so its block runs from 25 to 39 and the next
		/// handler starts at 40.
		/// </summary>
		public static readonly OPCode FilingPlanGetInitialEditingInfo = Create(25, OPCodeTags.None);
		public static readonly OPCode FilingPlanGetValueFieldGroup = Create(26, OPCodeTags.None);
		public static readonly OPCode FilingPlanCreateFilingPlan = Create(27, OPCodeTags.None);
		public static readonly OPCode FilingPlanAddFoldersForArea = Create(28, OPCodeTags.None);
		public static readonly OPCode FilingPlanAddRegistersForFolder = Create(29, OPCodeTags.None);
		public static readonly OPCode FilingPlanCreateHierarchicalDataItem = Create(30, OPCodeTags.None);
		public static readonly OPCode FilingPlanRequestHierarchicalDataView = Create(31, OPCodeTags.None);
		public static readonly OPCode FilingPlanRequestFieldForHierarchicalDataItem = Create(32, OPCodeTags.None);
		public static readonly OPCode FilingPlanCreateFieldGroupFromDataItem = Create(33, OPCodeTags.None);
		public static readonly OPCode FilingPlanAddDependentFieldsWhenAreaIsGiven = Create(34, OPCodeTags.None);
		public static readonly OPCode FilingPlanAddDependentFieldsWhenAreaIsEmpty = Create(35, OPCodeTags.None);
		public static readonly OPCode FilingPlanAddDependentFieldsWhenFolderIsGiven = Create(36, OPCodeTags.None);
		public static readonly OPCode FilingPlanAddDependentFieldsWhenFolderIsEmpty = Create(37, OPCodeTags.None);
		public static readonly OPCode FilingPlanAddDependentFieldsWhenRegisterIsGiven = Create(38, OPCodeTags.None);
		public static readonly OPCode FilingPlanAddDependentFieldsWhenRegisterIsEmpty = Create(39, OPCodeTags.None);

		public static readonly OPCode YesNoCheckGetInitialEditingInfo = Create(40, OPCodeTags.None);
		public static readonly OPCode YesNoCheckGetValueFieldGroup = Create(41, OPCodeTags.None);

		public static readonly OPCode BrowseDataGetInitialEditingInfo = Create(45, OPCodeTags.None);
		public static readonly OPCode BrowseDataGetValueFieldGroup = Create(46, OPCodeTags.None);

		/// <summary>
		/// The casefile, client and order block uses 50 to 57, and DataAccessInformation takes 58
		/// inside the same block.
		/// </summary>
		public static readonly OPCode CasefileClientOrderFieldHandlerGetInitialEditingInfo = Create(50, OPCodeTags.None);
		public static readonly OPCode CasefileClientOrderGetValueFieldGroup = Create(51, OPCodeTags.None);
		public static readonly OPCode CasefileClientOrderFieldHandlerMakeResultValueFieldGroupFromCurrentField = Create(52, OPCodeTags.None);
		public static readonly OPCode CasefileCientOrderAddDependentFieldsToGroup = Create(53, OPCodeTags.None);
		public static readonly OPCode CasefileClientOrderAddDependentFieldsForClient = Create(54, OPCodeTags.None);
		public static readonly OPCode CasefileClientOrderAddDependentFieldsForOrder = Create(55, OPCodeTags.None);
		public static readonly OPCode CasefileClientOrderAddDependentFieldsForCasefile = Create(56, OPCodeTags.None);
		public static readonly OPCode CasefileClientOrderFieldHandlerInitialize = Create(57, OPCodeTags.None);
		public static readonly OPCode DataAccessInformation = Create(58, OPCodeTags.None);

		/// <summary>
		/// From 60 on the blocks are two numbers wide, so UserRelated takes 60 and 61 and
		/// YearMonthDate takes 62 and 63.
		/// </summary>
		public static readonly OPCode UserRelatedGetInitialEditingInfo = Create(60, OPCodeTags.None);
		public static readonly OPCode UserRelatedGetValueFieldGroup = Create(61, OPCodeTags.None);

		public static readonly OPCode YearMonthDateGetInitialEditingInfo = Create(62, OPCodeTags.None);
		public static readonly OPCode YearMonthDateGetValueFieldGroup = Create(63, OPCodeTags.None);
	}
}
