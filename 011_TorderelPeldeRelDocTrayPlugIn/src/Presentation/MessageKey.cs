/*
 * Message codes used to look up user messages, each a const string made of DKO followed by five
 * digits. The numbering is not continuous: 10007, 10008 and 10014 to 10016, among others, do not
 * appear here, so a new code cannot be found by counting constants. Being const, each value is
 * built into calling assemblies at compile time.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation
{
    public static class MessageKey
    {
        #region Constants

        public const string FieldHasNoValue = "DKO10001";

        public const string DmsConnectLoginFailed = "DKO10002";

        public const string DmsNotFound = "DKO10003";

        public const string DmsLoginFailed = "DKO10004";

        public const string NoDocumentSelected = "DKO10005";

        public const string LateValidationError = "DKO10006";

        public const string CouldNotSynchClient = "DKO10009";

        public const string CouldNotSynchAssignment = "DKO10010";

        public const string CouldNotSynchLawFile = "DKO10011";

        public const string CouldNotFindUser = "DKO10012";

        public const string MultipleUserPnr = "DKO10013";

        public const string TopicMaxLenghExeeded = "DKO10017";

        public const string VgsProcessNotCreated = "DKO10023";

        public const string VgsProcessCreated = "DKO10024";

        public const string VgsProcessAlreadyExists = "DKO10025";

        public const string VgsDapNotStarted = "DKO10026";

        public const string PeaClientValidationReduced = "DKO10037";

        public const string PeaClientValidation = "DKO10038";

        public const string ZUGFeRDDocumentsNotArchived = "DKO10039";

        public const string NoteAccessDenied = "DKO10040";

        public const string ControlStepNotCheckable = "DKO10041";

        public const string SettingsChanged = "DKO10042";

        public const string RemoveCheckedStep = "DKO10043";

        public const string ControlStepDoubleCheck = "DKO10044";

        public const string PeaDocumentTypeValidation = "DKO10046";

        public const string DataTransferNotAvailable = "DKO10047";

        public const string DataTransferFailed = "DKO10048";

        public const string NoClientPreassignment = "DKO10049";

        public const string ClientPreassignmentBecauseOfDocumentType = "DKO10050";

        /// <summary>
        /// Duplicate id messages exist separately for Ordner (10051) and Register (10052).
        /// </summary>
        public const string OrdnerDataDuplicateId = "DKO10051";

        public const string RegisterDataDuplicateId = "DKO10052";

        public const string DocumentNrInfo = "DKO10053";

        public const string ArchiveDocumentFailed = "DKO10054";

        /// <summary>
        /// The archive messages form a fixed grid: persons and person, course of lectures and
        /// course of lecture, each for copy and for link, matching MultiIndexArchiveType.Copy and
        /// Link. The failure codes 10063 to 10066 follow in the order person link, person copy,
        /// course link, course copy.
        /// </summary>
        public const string ArchivePersonsCopy = "DKO10055";

        public const string ArchivePersonCopy = "DKO10056";

        public const string ArchivePersonsLink = "DKO10057";

        public const string ArchivePersonLink = "DKO10058";

        public const string ArchiveCourseOfLecturesCopy = "DKO10059";

        public const string ArchiveCourseOfLectureCopy = "DKO10060";

        public const string ArchiveCourseOfLecturesLink = "DKO10061";

        public const string ArchiveCourseOfLectureLink = "DKO10062";

        public const string ArchivePersonLinkFailed = "DKO10063";

        public const string ArchivePersonCopyFailed = "DKO10064";

        public const string ArchiveCourseOfLectureLinkFailed = "DKO10065";

        public const string ArchiveCourseOfLectureCopyFailed = "DKO10066";

        /// <summary>
        /// Each multi-select rule has two codes, one plain and one ending in Validation, numbered
        /// one apart: 10067/10068 and 10069/10070.
        /// </summary>
        public const string CourseOfLectureMultiSelectNotAllowed = "DKO10067";

        public const string CourseOfLectureMultiSelectNotAllowedValidation = "DKO10068";

        public const string PersonsMultiSelectNotAllowed = "DKO10069";

        public const string PersonsMultiSelectNotAllowedValidation = "DKO10070";

        public const string DocumentNrReadFailed = "DKO10071";

        /// <summary>
        /// Not a message code but a key whose text carries the number of DKO10072; it shares that
        /// number with ValidationTopicToLang below.
        /// </summary>
        public const string ValidationTopicToLangMessageParamsDko10072 = "MessageParamsDKO10072";

        public const string ValidationTopicToLang = "DKO10072";

        public const string DocumentDeleteDateInPaste = "DKO10073";

        public const string DocumentReminderDateInPaste = "DKO10074";

		public const string ExtendedTopicInoundNotAllowedQuestion = "DKO10075";

		public const string ExtendedTopicOutboundNotAllowedQuestion = "DKO10076";

		#endregion Constants
	}
}
