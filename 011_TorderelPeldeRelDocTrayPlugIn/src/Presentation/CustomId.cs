/*
 * Identifiers for index-mask fields and captions, tray-content commands and states, and per-view
 * fields, all as const strings. Top-level members mostly use an IndexMask prefix, tray items use a
 * TrayContent prefix, and each nested class has its own prefix. Consts are compiled into the
 * assemblies that use them, so those assemblies see the value rather than the member name, and
 * they see a changed value only once rebuilt.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation
{
    public static class CustomId
    {
        /// <summary>
        /// For most members the value is IndexMask, a dot and the member name, so ArchiveDocument
        /// gives IndexMask.ArchiveDocument; members that break this rule are noted below.
        /// </summary>
        public const string ArchiveDocument = "IndexMask.ArchiveDocument";

        public const string DataType = "IndexMask.DataType";

        public const string FormConfiguration = "IndexMask.FormConfiguration";

        public const string TopicRules = "IndexMask.TopicRules";

        public const string TopicExtension = "IndexMask.TopicExtension";

        public const string Client = "IndexMask.Client";

        public const string Company = "IndexMask.Company";

        /// <summary>
        /// IndexMask.BusinessPartner is a different string from Tokens.Company.BusinessPartner,
        /// which uses the Dms.Company prefix.
        /// </summary>
        public const string BusinessPartner = "IndexMask.BusinessPartner";

        public const string BusinessPartnerType = "IndexMask.BusinessPartnerType";

        public const string Assignment = "IndexMask.Assignment";

        /// <summary>
        /// The value writes Lawfile with a lower-case f, as IBrowseLawfile does and ILawFile does
        /// not.
        /// </summary>
        public const string Lawfile = "IndexMask.Lawfile";

        public const string DocumentType = "IndexMask.DocumentType";

        /// <summary>
        /// YearOfAssessment and YearOfAssessmentList are separate ids; MonthOfAssessment has no
        /// list form.
        /// </summary>
        public const string YearOfAssessment = "IndexMask.YearOfAssessment";

        public const string YearOfAssessmentList = "IndexMask.YearOfAssessmentList";

        public const string MonthOfAssessment = "IndexMask.MonthOfAssessment";

        /// <summary>
        /// Responsible and NoticeEmployees name employees, while ResponsibleUser and NoticeUsers
        /// name users; each side has its own browse captions further down.
        /// </summary>
        public const string Responsible = "IndexMask.Responsible";

        public const string NoticeEmployees = "IndexMask.NoticeEmployees";

        public const string ResponsibleUser = "IndexMask.ResponsibleUser";

        public const string NoticeUsers = "IndexMask.NoticeUsers";

        /// <summary>
        /// IndexMask.Note is separate from AssociationMask.Note in AssociationMaskDataView and from
        /// ShowNote below.
        /// </summary>
        public const string Note = "IndexMask.Note";

        /// <summary>
        /// AreaFolderRegister is one combined id beside the single Area, Folder and Register ids;
        /// the same three levels appear in DmsDbKeys and Tokens.Company.
        /// </summary>
        public const string AreaFolderRegister = "IndexMask.AreaFolderRegister";

        public const string Area = "IndexMask.Area";

        public const string Folder = "IndexMask.Folder";

        public const string Register = "IndexMask.Register";

        public const string Topic = "IndexMask.Topic";

        public const string DocumentState = "IndexMask.DocumentState";

        public const string RecordState = "IndexMask.RecordState";

        public const string AccessControlList = "IndexMask.AccessControlList";

        public const string ReferenceFile = "IndexMask.ReferenceFile";

        public const string CreateTaskLinks = "IndexMask.CreateTaskLinks";

        public const string ShowNote = "IndexMask.ShowNote";

        public const string Worker = "IndexMask.Worker";

        public const string MailAction = "IndexMask.MailAction";

        /// <summary>
        /// InboundCommunicationDate and its Outbound twin are different strings from
        /// DateOfInboundCommunication and DateOfOutboundCommunication further down, so pick by the
        /// exact value.
        /// </summary>
        public const string InboundCommunicationDate = "IndexMask.InboundCommunicationDate";

        public const string InboundCommunicationType = "IndexMask.InboundCommunicationType";

        public const string OutboundCommunicationDate = "IndexMask.OutboundCommunicationDate";

        public const string OutboundCommunicationType = "IndexMask.OutboundCommunicationType";

        public const string SiteOfMailAdministration = "IndexMask.SiteOfMailAdministration";

        public const string TaxType = "IndexMask.TaxType";

        /// <summary>
        /// Sender and Receiver each have Type, Number and Nation ids; InitialReceiver and
        /// CompetentAuthority add a Region id between Number and Nation.
        /// </summary>
        public const string SenderType = "IndexMask.SenderType";

        public const string SenderNumber = "IndexMask.SenderNumber";

        public const string SenderNation = "IndexMask.SenderNation";

        public const string ReceiverType = "IndexMask.ReceiverType";

        public const string ReceiverNumber = "IndexMask.ReceiverNumber";

        public const string ReceiverNation = "IndexMask.ReceiverNation";

        public const string PeriodType = "IndexMask.PeriodType";

        public const string InitialReceiverType = "IndexMask.InitialReceiverType";

        public const string InitialReceiverNumber = "IndexMask.InitialReceiverNumber";

        public const string InitialReceiverRegion = "IndexMask.InitialReceiverRegion";

        public const string InitialReceiverNation = "IndexMask.InitialReceiverNation";

        /// <summary>
        /// These mirror InboundCommunicationDate and InboundCommunicationType, with Initial added
        /// to both the member and the value.
        /// </summary>
        public const string InitialInboundCommunicationDate = "IndexMask.InitialInboundCommunicationDate";

        public const string InitialInboundCommunicationType = "IndexMask.InitialInboundCommunicationType";

        public const string CompetentAuthorityType = "IndexMask.CompetentAuthorityType";

        public const string CompetentAuthorityNumber = "IndexMask.CompetentAuthorityNumber";

        public const string CompetentAuthorityRegion = "IndexMask.CompetentAuthorityRegion";

        public const string CompetentAuthorityNation = "IndexMask.CompetentAuthorityNation";

        public const string MissingDocumentDate = "IndexMask.MissingDocumentDate";

        public const string MissingAppealInstruction = "IndexMask.MissingAppealInstruction";

        public const string NotificationAssumption = "IndexMask.NotificationAssumption";

        /// <summary>
        /// The date ids carry no format; the format strings of this namespace are in DmsDateFormat.
        /// </summary>
        public const string DocumentDate = "IndexMask.DocumentDate";

        public const string DocumentDeleteDate = "IndexMask.DocumentDeleteDate";

        public const string ReminderDate = "IndexMask.ReminderDate";

        public const string DocumentInboundDate = "IndexMask.DocumentInboundDate";

        public const string DocumentOutboundDate = "IndexMask.DocumentOutboundDate";

        public const string DateOfAnnouncement = "IndexMask.DateOfAnnouncement";

        public const string PrePeriodFirst = "IndexMask.PrePeriodFirst";

        public const string EndOfPeriod = "IndexMask.EndOfPeriod";

        public const string StateOfWorkType = "IndexMask.StateOfWorkType";

        /// <summary>
        /// The member ends in Caption but the value does not: ReceivingAuthorizationCaption gives
        /// IndexMask.ReceivingAuthorization, and the No variant below works the same way.
        /// </summary>
        public const string ReceivingAuthorizationCaption = "IndexMask.ReceivingAuthorization";

        public const string NoReceivingAuthorizationCaption = "IndexMask.NoReceivingAuthorization";

        /// <summary>
        /// Person and CourseOfLecture are singular here; MultiIndexingDataViewExtender has the
        /// plural Persons and CourseOfLectures under its own prefix.
        /// </summary>
        public const string Person = "IndexMask.Person";

        public const string CourseOfLecture = "IndexMask.CourseOfLecture";

        public const string ReferenceNumber = "IndexMask.ReferenceNumber";

        public const string Priority = "IndexMask.Priority";

        public const string Occasion = "IndexMask.Occasion";

        public const string Author = "IndexMask.Author";

        public const string PlaceOfFinding = "IndexMask.PlaceOfFinding";

        public const string DateOfInboundCommunication = "IndexMask.DateOfInboundCommunication";

        public const string DateOfOutboundCommunication = "IndexMask.DateOfOutboundCommunication";

        public const string CheckTemplate = "IndexMask.CheckTemplate";

        /// <summary>
        /// Browse captions split the member into a sub-path and end in Title_Text, so
        /// EmployeeBrowsingTitle gives IndexMask.EmployeeBrowsing.Title_Text.
        /// </summary>
        public const string EmployeeBrowsingTitle = "IndexMask.EmployeeBrowsing.Title_Text";

        /// <summary>
        /// The Available and Selected labels for employees and users take no Title_Text suffix, as
        /// in IndexMask.EmployeeBrowsing.AvailableEmployees.
        /// </summary>
        public const string EmployeeBrowsingAvailableEmployees = "IndexMask.EmployeeBrowsing.AvailableEmployees";

        public const string EmployeeBrowsingSelectedEmployees = "IndexMask.EmployeeBrowsing.SelectedEmployees";

        public const string UserBrowsingAvailableUsers = "IndexMask.UserBrowsing.AvailableUsers";

        public const string UserBrowsingSelectedUsers = "IndexMask.UserBrowsing.SelectedUsers";

        public const string UserBrowsingTitle = "IndexMask.UserBrowsing.Title_Text";

        /// <summary>
        /// ReferenceNumber, Person, Occasion and CourseOfLecture get only a title caption, with no
        /// Available or Selected labels.
        /// </summary>
        public const string ReferenceNumberBrowsingTitle = "IndexMask.ReferenceNumberBrowsing.Title_Text";

        /// <summary>
        /// A PersonBrowsingTitle and a CourseOfLectureBrowsingTitle also exist in
        /// MultiIndexingDataViewExtender with MultiIndexingDataView values; the pairs are not
        /// interchangeable.
        /// </summary>
        public const string PersonBrowsingTitle = "IndexMask.PersonBrowsing.Title_Text";

        public const string OccasionBrowsingTitle = "IndexMask.OccasionBrowsing.Title_Text";

        public const string CourseOfLectureBrowsingTitle = "IndexMask.CourseOfLectureBrowsing.Title_Text";

        /// <summary>
        /// The Zugferd ids write Zugferd in mixed case in both member and value, except for the
        /// value of the XML error id.
        /// </summary>
        public const string IsZugferdInvoice = "IndexMask.IsZugferdInvoice";

        public const string ZugferdResult = "IndexMask.ZugferdResult";

        public const string ZugferdResultType = "IndexMask.ZugferdResultType";

        public const string ZugferdInvoiceNumber = "IndexMask.ZugferdInvoiceNumber";

        public const string ZugferdInvoiceAmount = "IndexMask.ZugferdInvoiceAmount";

        public const string ZugferdInvoiceDate = "IndexMask.ZugferdInvoiceDate";

        /// <summary>
        /// ZugferdInvoiceSeller and ZugferdInvoiceBuyer drop Invoice from the value, giving
        /// IndexMask.ZugferdSeller and IndexMask.ZugferdBuyer.
        /// </summary>
        public const string ZugferdInvoiceSeller = "IndexMask.ZugferdSeller";

        public const string ZugferdInvoiceBuyer = "IndexMask.ZugferdBuyer";

        /// <summary>
        /// This value uses upper-case ZUGFeRD and underscores, unlike the other Zugferd ids, so
        /// copy it exactly.
        /// </summary>
        public const string ZugferdMessageXmlError = "IndexMask.ZUGFeRD_Message_Xml_Error";

        /// <summary>
        /// From here to TrayContentFileGroup, the member's TrayContent part becomes the prefix, so
        /// TrayContentDocumentAnalyzed gives TrayContent.DocumentAnalyzed.
        /// </summary>
        public const string TrayContentContainer = "TrayContent.Container";

        public const string TrayContentDocument = "TrayContent.Document";

        public const string TrayContentDocumentAnalyzed = "TrayContent.DocumentAnalyzed";

        public const string TrayContentDocumentWaitForAnalysis = "TrayContent.DocumentWaitForAnalysis";

        public const string TrayContentAnalysisErrorOccurred = "TrayContent.AnalysisErrorOccurred";

        public const string TrayContentImportFolder = "TrayContent.ImportFolder";

        public const string TrayContentImportFiles = "TrayContent.ImportFiles";

        /// <summary>
        /// Delete, MoveDown, MoveUp, Rename and Group are strings of their own, separate from the
        /// remove, move and rename events in EventKey; changing one set leaves the other as it was.
        /// </summary>
        public const string TrayContentDelete = "TrayContent.Delete";

        public const string TrayContentMoveDown = "TrayContent.MoveDown";

        public const string TrayContentMoveUp = "TrayContent.MoveUp";

        public const string TrayContentRename = "TrayContent.Rename";

        public const string TrayContentGroup = "TrayContent.Group";

        public const string TrayContentDataQualityPanelToolbar = "TrayContent.DataQualityPanelToolbar";

        /// <summary>
        /// Pea forms its own segment, so the value has three parts, and the last one is spelled
        /// AnalyseDocuments.
        /// </summary>
        public const string TrayContentPeaAnalyseDocuments = "TrayContent.Pea.AnalyseDocuments";

        /// <summary>
        /// TrayContentGroup, TrayContentFileGroup and TrayContentViewGridGroup are three different
        /// values; the last one uses TrayContentView_Grid with an underscore.
        /// </summary>
        public const string TrayContentFileGroup = "TrayContent.FileGroup";

        public const string TrayContentViewGridGroup = "TrayContentView_Grid.Group";

        /// <summary>
        /// The value is just DocTray, with no prefix and no link to the member name.
        /// </summary>
        public const string DocTrayCommonApplication = "DocTray";

        /// <summary>
        /// The member repeats IndexMask but the value contains it once, as in IndexMask.ContextMenu
        /// and IndexMask.ClearFields.
        /// </summary>
        public const string IndexMaskContextMenu = "IndexMask.ContextMenu";

        public const string IndexMaskClearFields = "IndexMask.ClearFields";

        public const string VgsCalled = "IndexMask.VgsCalled";

        /// <summary>
        /// Values start with AccountingView rather than the class name, and they differ from the
        /// Company.AccountingExtender keys in AutomationFieldKeys.Company for the same invoice
        /// fields.
        /// </summary>
        public static class AccountingExtender
        {
            public const string InvoiceNumber = "AccountingView.InvoiceNumber";

            public const string InvoiceDate = "AccountingView.InvoiceDate";

            public const string InvoiceAmount = "AccountingView.InvoiceAmount";

            /// <summary>
            /// The payment date comes as four ids: AsString and AsDate, each with a Store twin that
            /// adds Store to both member and value.
            /// </summary>
            public const string DateOfPaymentAsString = "AccountingView.DateOfPaymentAsString";

            public const string DateOfPaymentAsDate = "AccountingView.DateOfPaymentAsDate";

            public const string StoreDateOfPaymentAsString = "AccountingView.StoreDateOfPaymentAsString";

            public const string StoreDateOfPaymentAsDate = "AccountingView.StoreDateOfPaymentAsDate";

            public const string CostCenter = "AccountingView.CostCenter";

            public const string CostUnit = "AccountingView.CostUnit";

            public const string ImpersonalAccount = "AccountingView.ImpersonalAccount";

            public const string FibuAccount = "AccountingView.FibuAccount";

            /// <summary>
            /// The InvoiceStep ids keep an underscore in the value, as in
            /// AccountingView.InvoiceStep_User, though the member has none.
            /// </summary>
            public const string InvoiceStepUser = "AccountingView.InvoiceStep_User";

            public const string InvoiceStepCheck = "AccountingView.InvoiceStep_Check";

            public const string InvoiceStepName = "AccountingView.InvoiceStep_Name";
        }

        /// <summary>
        /// Values start with AssociationMask rather than the class name, so AssociationMaskNote
        /// gives AssociationMask.Note.
        /// </summary>
        public static class AssociationMaskDataView
        {
            public const string AssociationMaskNote = "AssociationMask.Note";

            public const string AssociationMaskResponsible = "AssociationMask.Responsible";
        }

        /// <summary>
        /// Values add Contract after ContractsView, so Number gives ContractsView.ContractNumber;
        /// ReminderUser has no such addition.
        /// </summary>
        public static class ContractsExtender
        {
            public const string Number = "ContractsView.ContractNumber";

            public const string StartDate = "ContractsView.ContractStartDate";

            public const string EndDate = "ContractsView.ContractEndDate";

            public const string Period = "ContractsView.ContractPeriod";

            public const string ReminderUser = "ContractsView.ReminderUser";

            public const string State = "ContractsView.ContractState";
        }

        /// <summary>
        /// Holds a single id, HumanResourcesView.PersonnelNumber. As in most nested classes, the
        /// value's prefix ends in View while the class name ends in Extender.
        /// </summary>
        public static class HumanResourcesExtender
        {
            public const string PersonnelNumber = "HumanResourcesView.PersonnelNumber";
        }

        /// <summary>
        /// Here the prefix is the class name without Extender: MultiIndexingDataView.
        /// </summary>
        public static class MultiIndexingDataViewExtender
        {
            public const string Persons = "MultiIndexingDataView.Persons";

            public const string CourseOfLectures = "MultiIndexingDataView.CourseOfLectures";

            public const string MultiIndexArchiveType = "MultiIndexingDataView.MultiIndexArchiveType";

            public const string CreateCopy = "MultiIndexingDataView.CreateCopy";

            public const string CreateLink = "MultiIndexingDataView.CreateLink";

            /// <summary>
            /// All three browse parts here end in _Text, Title, Available and Selected alike,
            /// unlike the bare Available and Selected labels at the top level.
            /// </summary>
            public const string PersonBrowsingTitle = "MultiIndexingDataView.PersonBrowsing.Title_Text";

            public const string PersonBrowsingAvailablePersons = "MultiIndexingDataView.PersonBrowsing.AvailablePersons_Text";

            public const string PersonBrowsingSelectedPersons = "MultiIndexingDataView.PersonBrowsing.SelectedPersons_Text";

            public const string CourseOfLectureBrowsingTitle = "MultiIndexingDataView.CourseOfLectureBrowsing.Title_Text";

            public const string CourseOfLectureBrowsingAvailableCourseOfLectures = "MultiIndexingDataView.CourseOfLectureBrowsing.AvailableCourseOfLectures_Text";

            /// <summary>
            /// The value ends in SelectedCourseOfLecture_Text, in the singular, while the member
            /// says SelectedCourseOfLectures, so search by the value.
            /// </summary>
            public const string CourseOfLectureBrowsingSelectedCourseOfLectures = "MultiIndexingDataView.CourseOfLectureBrowsing.SelectedCourseOfLecture_Text";
        }

        /// <summary>
        /// OrderManagement, OrderProcessing and OrderRecords are three classes with three View
        /// prefixes, so their ids never share a prefix.
        /// </summary>
        public static class OrderManagementExtender
        {
            public const string Operation = "OrderManagementView.Operation";

            public const string Project = "OrderManagementView.Project";
        }

        public static class OrderProcessingExtender
        {
            public const string OrderFile = "OrderProcessingView.OrderFile";
        }

        public static class OrderRecordsExtender
        {
            public const string RecordNumber = "OrderRecordsView.RecordNumber";

            public const string RecordDate = "OrderRecordsView.RecordDate";
        }

        /// <summary>
        /// Both ids keep Product in member and value, as in ProductsView.ProductNumber.
        /// </summary>
        public static class ProductsExtender
        {
            public const string ProductNumber = "ProductsView.ProductNumber";

            public const string ProductName = "ProductsView.ProductName";
        }
    }
}
