/*
 * Trace operation codes of the office-integration use cases, one class per module. Each field is
 * built once by Create from the client domain, the use-case component, the module and a code that
 * is unique within the module.
 */
namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces
{
    using Torderel.Framework.Diagnostics.RealTimeTracing;

    /// <summary>
    /// Each nested class passes its own module number as the fourth OPCode argument: 1 for
    /// UseCaseBusinessModule, 2 for UseCaseBusiness2Module, 3 for UseCaseBusiness3Module, 4 for
    /// UseCaseWorkflowsModule. Equal codes in different classes therefore still differ in that
    /// argument.
    /// </summary>
    public static class OpCodes
    {
        /// <summary>
        /// Codes run from 1 to 37 without gaps, assigned in alphabetical order of the field names.
        /// A new field takes 38, because renumbering an existing field changes the code under which
        /// its operation is traced.
        /// </summary>
        public sealed class UseCaseBusinessModule
        {
            /// <summary>
            /// Static readonly fields are initialized in textual order when the class is first
            /// used; Create reads no other static field, so that order can never yield a null or
            /// half-built code.
            /// </summary>
            public static readonly OPCode AddOiDocument = Create(1);
            public static readonly OPCode AddOrUpdateOiDocument = Create(2);
            public static readonly OPCode AddOrUpdateOiDocumentWithKey = Create(3);
            public static readonly OPCode AddRevisionInfo = Create(4);
            public static readonly OPCode AppendDocumentFileExtensionForUseCase = Create(5);
            public static readonly OPCode CloneOiDocument = Create(6);
            public static readonly OPCode DeleteFileAsync = Create(7);
            public static readonly OPCode DeleteTemporaryFiles = Create(8);
            public static readonly OPCode GetAllFileNamesToArchive = Create(9);
            public static readonly OPCode GetArchiveTableName = Create(10);
            public static readonly OPCode GetCurrentRevisionInfo = Create(11);
            public static readonly OPCode GetDefaultCommentFromProfile = Create(12);
            public static readonly OPCode GetDocumentFileNameForUseCase = Create(13);
            public static readonly OPCode GetFileAttributes = Create(14);
            public static readonly OPCode GetFileNameForDocument = Create(15);
            public static readonly OPCode GetOiDocument = Create(16);
            public static readonly OPCode GetOiTemporaryLinksPath = Create(17);
            public static readonly OPCode GetOiTemporaryPath = Create(18);
            public static readonly OPCode GetRevisionCommentByStrategies = Create(19);
            /// <summary>
            /// GuardNoEventsBlock, GuardOiUseCase and GuardSubjectAsFileName take 20 to 22 and
            /// GuardianDispose 23, because the numbering follows the alphabetical order of the
            /// names and not how the operations relate.
            /// </summary>
            public static readonly OPCode GuardNoEventsBlock = Create(20);
            public static readonly OPCode GuardOiUseCase = Create(21);
            public static readonly OPCode GuardSubjectAsFileName = Create(22);
            public static readonly OPCode GuardianDispose = Create(23);
            public static readonly OPCode HasDocumentChanged = Create(24);
            public static readonly OPCode HideRevisionInfo = Create(25);
            public static readonly OPCode IsRequestedOiUseCaseTheSameAsCurrent = Create(26);
            public static readonly OPCode ProcessRevisionInfo = Create(27);
            public static readonly OPCode ProvideEndUserFeedback = Create(28);
            public static readonly OPCode RemoveOiDocument = Create(29);
            public static readonly OPCode SelectOiProfileFromSelectionDialog = Create(30);
            public static readonly OPCode SelectProfile = Create(31);
            public static readonly OPCode SelectProfileByName = Create(32);
            public static readonly OPCode SetCurrentRevisionInfo = Create(33);
            public static readonly OPCode SetDocumentNativeSaved = Create(34);
            public static readonly OPCode SetFileAttribute = Create(35);
            public static readonly OPCode UnguardOiUseCase = Create(36);
            public static readonly OPCode UpdateRevisionInfoViaDialog = Create(37);

            /// <summary>
            /// Private, so codes for this module are made only here, and no caller can pair this
            /// module number with a code of another module.
            /// </summary>
            private static OPCode Create(int code)
            {
                // The first three arguments are the same in all four modules; only the module
                // number, here 1, and the code vary.
                return new OPCode(OPDomain.CLIENT__DOT__NET__APPLICATIONS, 9, 7, 1, code);
            }
        }

        /// <summary>
        /// Codes 1 to 53 are again alphabetical by field name with no gaps; the next new field
        /// takes 54.
        /// </summary>
        public sealed class UseCaseBusiness2Module
        {
            /// <summary>
            /// These codes repeat the numbers 1 to 37 of UseCaseBusinessModule; only the module
            /// number 2 in Create keeps, for example, BuildOiDocumentPropertyFromFieldList apart
            /// from AddOiDocument, which both use code 1.
            /// </summary>
            public static readonly OPCode BuildOiDocumentPropertyFromFieldList = Create(1);
            public static readonly OPCode CheckForSaperionLink = Create(2);
            public static readonly OPCode ConfirmSaperionLinksConversion = Create(3);
            public static readonly OPCode ConvertLegacyDocumentLinks = Create(4);
            public static readonly OPCode ConvertSaperionLinksIntoDlkLinks = Create(5);
            public static readonly OPCode CreateAddress = Create(6);
            public static readonly OPCode CreateDisplayName = Create(7);
            public static readonly OPCode CreateDlkLinkFileFromDmsDocument = Create(8);
            public static readonly OPCode CreateDlkLinkFromSubDocumentWithFileName = Create(9);
            public static readonly OPCode DisposeDocumentLinkAdapters = Create(10);
            public static readonly OPCode ExportLinkedSubDocuments = Create(11);
            public static readonly OPCode ExportSubDocumentWithFileName = Create(12);
            public static readonly OPCode FillLawyerDocumentPropertiesWithOfficeFieldNames = Create(13);
            public static readonly OPCode GetConstFieldMappingValue = Create(14);
            public static readonly OPCode GetDocumentLinkInfo = Create(15);
            public static readonly OPCode GetFieldFieldMappingValue = Create(16);
            public static readonly OPCode GetFieldNamesFromCaptionTemplate = Create(17);
            public static readonly OPCode GetFixDocumentPropertyValue = Create(18);
            public static readonly OPCode GetLeafDocumentFromXhDoc = Create(19);
            public static readonly OPCode GetNativeOfficeDocumentProperty = Create(20);
            public static readonly OPCode GetOfficeDocumentPropertiesFromAdditionalFields = Create(21);
            public static readonly OPCode GetOfficeDocumentPropertiesFromCaptionTemplate = Create(22);
            public static readonly OPCode GetOfficeDocumentPropertyValue = Create(23);
            public static readonly OPCode GetOutlookDocumentLinkInfo = Create(24);
            public static readonly OPCode GetOutlookSubDocumentLinkInfoAsFile = Create(25);
            public static readonly OPCode GetPropertyFieldMappingValue = Create(26);
            public static readonly OPCode GetRootDocumentFromLeafDocument = Create(27);
            public static readonly OPCode GetRootXhDocViaDatabase = Create(28);
            public static readonly OPCode GetStrategy = Create(29);
            public static readonly OPCode GetValueForDocumentProperties = Create(30);
            public static readonly OPCode GetValueForVmVj = Create(31);
            public static readonly OPCode GuardDmsDocumentPropertiesInOffice = Create(32);
            public static readonly OPCode LoadSubDocumentByXhDoc = Create(33);
            public static readonly OPCode PassDocumentPropertiesToOffice = Create(34);
            public static readonly OPCode PassLawyerDocumentPropertiesToOffice = Create(35);
            /// <summary>
            /// These two fields sit in alphabetical order between
            /// PassLawyerDocumentPropertiesToOffice and PostProcessNegativeAndZeroValues, which
            /// gives them 36 and 37.
            /// </summary>
            public static readonly OPCode PostProcessKaw002952 = Create(36);
            public static readonly OPCode PostProcessKaw003802 = Create(37);
            public static readonly OPCode PostProcessNegativeAndZeroValues = Create(38);
            public static readonly OPCode PrepareOfficeDocumentProperties = Create(39);
            public static readonly OPCode ProcessConcreteFieldMapping = Create(40);
            public static readonly OPCode ProcessFieldMappingByBusinessLogic = Create(41);
            public static readonly OPCode ProcessFieldMappingByPostProcessing = Create(42);
            public static readonly OPCode ProcessFieldMappings = Create(43);
            public static readonly OPCode ProcessLegacyDocumentLinks = Create(44);
            public static readonly OPCode ReadConfigurationValue = Create(45);
            public static readonly OPCode ReplaceCaptionTemplateWithFieldValues = Create(46);
            public static readonly OPCode SetReadOnlyAttribute = Create(47);
            public static readonly OPCode UpdateApplicationCaption = Create(48);
            public static readonly OPCode UpdateCaptions = Create(49);
            public static readonly OPCode UpdateCurrentDocumentLink = Create(50);
            public static readonly OPCode UpdateDocumentCaption = Create(51);
            public static readonly OPCode UpdateDocumentProperty = Create(52);
            /// <summary>
            /// UpdateFields is the last name alphabetically and so holds the highest code of this
            /// module, 53.
            /// </summary>
            public static readonly OPCode UpdateFields = Create(53);

            private static OPCode Create(int code)
            {
                // Module number 2; otherwise the same arguments as the other modules' Create.
                return new OPCode(OPDomain.CLIENT__DOT__NET__APPLICATIONS, 9, 7, 2, code);
            }
        }

        /// <summary>
        /// Codes 1 to 16, alphabetical by field name; the next new field takes 17.
        /// </summary>
        public sealed class UseCaseBusiness3Module
        {
            /// <summary>The recorder reason of the lawyer-context steps, which name this class as Reasons.</summary>
            public const Shared.Interfaces.Recorder.Implementation.Reasons Business = Shared.Interfaces.Recorder.Implementation.Reasons.Business;

            /// <summary>
            /// The const Business above is not an OPCode and takes no number, so the codes still
            /// start at 1 here.
            /// </summary>
            public static readonly OPCode AddNewAttachment = Create(1);
            public static readonly OPCode CheckAttachmentsAgainstBlackWhiteLists = Create(2);
            public static readonly OPCode ConvertLawyerDocumentProperties2OfficeDocumentProperties = Create(3);
            public static readonly OPCode CreateLawyerDocumentProperties = Create(4);
            public static readonly OPCode DeleteLawyerFiles = Create(5);
            public static readonly OPCode ExistsLawyerContext = Create(6);
            public static readonly OPCode GuardAttachmentsSubDirectory = Create(7);
            public static readonly OPCode GuardLawyerXmlFile = Create(8);
            public static readonly OPCode PerformCancellationHandling = Create(9);
            public static readonly OPCode PerformInitialFilingFinalization = Create(10);
            public static readonly OPCode RemoveAttachmentsPath = Create(11);
            public static readonly OPCode SaveAttachments = Create(12);
            public static readonly OPCode SaveAttachmentsToAttachmentsPath = Create(13);
            public static readonly OPCode SelectAttachments = Create(14);
            public static readonly OPCode SelectAttachmentsViaDialog = Create(15);
            /// <summary>
            /// UpdateLawyerMasterData, last alphabetically, has the highest code of this module,
            /// 16.
            /// </summary>
            public static readonly OPCode UpdateLawyerMasterData = Create(16);

            private static OPCode Create(int code)
            {
                // Module number 3; the fields of this class share the codes 1 to 16 with the other
                // modules and differ only in this argument.
                return new OPCode(OPDomain.CLIENT__DOT__NET__APPLICATIONS, 9, 7, 3, code);
            }
        }

        /// <summary>
        /// Two codes; RunUseCase is used by the entry point both for the recording scope of every
        /// use case and for every error caught in HandleErrors, so a failure is traced under the
        /// same code as its scope.
        /// </summary>
        public sealed class UseCaseWorkflowsModule
        {
            /// <summary>
            /// IsLawyerContextDocument takes 1 and RunUseCase 2, alphabetical as in the other
            /// modules.
            /// </summary>
            public static readonly OPCode IsLawyerContextDocument = Create(1);
            public static readonly OPCode RunUseCase = Create(2);

            private static OPCode Create(int code)
            {
                // Module number 4.
                return new OPCode(OPDomain.CLIENT__DOT__NET__APPLICATIONS, 9, 7, 4, code);
            }
        }

    }
}
