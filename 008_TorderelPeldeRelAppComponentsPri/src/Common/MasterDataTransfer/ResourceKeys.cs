// ReSharper disable once CheckNamespace
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Common.MasterDataTransfer
{
    /// <summary>
    /// Encapsulates the resource keys for the language resources.
    /// </summary>
    public static class ResourceKeys
    {
        /// <summary>
        /// The title of master data selection step
        /// </summary>
        public const string MasterDataSelectionStep = "Torderel_PeldeRel_AppComponents_MasterDataTransfer_MasterDataSelectionStep";

        /// <summary>
        /// The descriptive Text of master data selection step
        /// </summary>
        public const string MasterDataSelectionInfo = "Torderel_PeldeRel_AppComponents_MasterDataTransfer_MasterDataSelectionInfo";

        /// <summary>
        /// The title of clients selection item
        /// </summary>
        public const string MasterDataSelectionClients = "Torderel_PeldeRel_AppComponents_MasterDataTransfer_MasterDataSelectionClients";

        /// <summary>
        /// The title of pfb selection item
        /// </summary>
        public const string MasterDataSelectionPfb = "Torderel_PeldeRel_AppComponents_MasterDataTransfer_MasterDataSelectionPFB";

        /// <summary>
        /// The title of orders selection item
        /// </summary>
        public const string MasterDataSelectionOrders = "Torderel_PeldeRel_AppComponents_MasterDataTransfer_MasterDataSelectionOrders";

        /// <summary>
        /// The title of case files selection item
        /// </summary>
        public const string MasterDataSelectionCaseFiles = "Torderel_PeldeRel_AppComponents_MasterDataTransfer_MasterDataSelectionCaseFiles";

        /// <summary>
        /// The filter criteria of all orders
        /// </summary>
        public const string FilterCriteriaAllOrders = "Torderel_PeldeRel_AppComponents_MasterDataTransfer_FilterCriteriaAllOrders";

        /// <summary>
        /// The filter criteria of changed orders
        /// </summary>
        public const string FilterCriteriaChangedOrders =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_FilterCriteriaChangedOrders";

        /// <summary>
        /// The filter criteria of orders by year
        /// </summary>
        public const string FilterCriteriaOrdersByYear =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_FilterCriteriaOrdersByYear";

        /// <summary>
        /// The filter criteria of all case files
        /// </summary>
        public const string FilterCriteriaAllCaseFiles =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_FilterCriteriaAllCaseFiles";

        /// <summary>
        /// The filter criteria of only active case files
        /// </summary>
        public const string FilterCriteriaOnlyActiveCaseFiles =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_FilterCriteriaOnlyActiveCaseFiles";

        /// <summary>
        /// The filter criteria of changed case files
        /// </summary>
        public const string FilterCriteriaChangedCaseFiles =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_FilterCriteriaChangedCaseFiles";

        /// <summary>
        /// The title of summary step
        /// </summary>
        public const string SummaryStep = "Torderel_PeldeRel_AppComponents_MasterDataTransfer_SummaryStep";

        /// <summary>
        /// The descriptive Text of summary step
        /// </summary>
        public const string SummaryInfo = "Torderel_PeldeRel_AppComponents_MasterDataTransfer_SummaryInfo";

        /// <summary>
        /// The Clients translation for the summary panel.
        /// </summary>
        public const string SummaryClients = "Torderel_PeldeRel_AppComponents_MasterDataTransfer_SummaryClients";

        /// <summary>
        /// The pfb translation for the summary panel.
        /// </summary>
        public const string SummaryPfb = "Torderel_PeldeRel_AppComponents_MasterDataTransfer_SummaryPfb";

        /// <summary>
        /// The orders translation for the summary panel.
        /// </summary>
        public const string SummaryOrders = "Torderel_PeldeRel_AppComponents_MasterDataTransfer_SummaryOrders";

        /// <summary>
        /// The orders by year translation for the summary panel.
        /// </summary>
        public const string SummaryOrdersByYear = "Torderel_PeldeRel_AppComponents_MasterDataTransfer_SummaryOrdersByYear";

        /// <summary>
        /// The changed orders translation for the summary panel.
        /// </summary>
        public const string SummaryChangedOrders = "Torderel_PeldeRel_AppComponents_MasterDataTransfer_SummaryChangedOrders";

        /// <summary>
        /// The case files translation for the summary panel.
        /// </summary>
        public const string SummaryCaseFiles = "Torderel_PeldeRel_AppComponents_MasterDataTransfer_SummaryCaseFiles";

        /// <summary>
        /// The changed case files translation for the summary panel.
        /// </summary>
        public const string SummaryChangedCaseFiles = "Torderel_PeldeRel_AppComponents_MasterDataTransfer_SummaryChangedCaseFiles";

        /// <summary>
        /// The only active case files translation for the summary panel.
        /// </summary>
        public const string SummaryOnlyActiveCaseFiles = "Torderel_PeldeRel_AppComponents_MasterDataTransfer_SummaryOnlyActiveCaseFiles";

        /// <summary>
        /// A message saying that TORDEREL NuKo admin is required.
        /// </summary>
        public const string SummaryNotNukoAdmin = "Torderel_PeldeRel_AppComponents_MasterDataTransfer_SummaryNotNukoAdmin";

        /// <summary>
        /// A message saying that the master data transfer can take a long time in case of particular selection
        /// </summary>
        public const string SummaryLongLastingTransfer = "Torderel_PeldeRel_AppComponents_MasterDataTransfer_SummaryLongLastingTransfer";

        /// <summary>
        /// The results informatory Text
        /// </summary>
        public const string ResultsInfoText = "Torderel_PeldeRel_AppComponents_MasterDataTransfer_ResultsInfoText";

        /// <summary>
        /// The resuts companies and folder structures translation for the result panel
        /// </summary>
        public const string ResultsCompaniesAndStrcutures = "Torderel_PeldeRel_AppComponents_MasterDataTransfer_ResultsCompaniesAndStructures";

        /// <summary>
        /// The resuts clients translation for the result panel
        /// </summary>
        public const string ResultsClients = "Torderel_PeldeRel_AppComponents_MasterDataTransfer_ResultsClients";

        /// <summary>
        /// The resuts clients for case file number found translation for the result panel
        /// </summary>
        public const string ResultsClientsReferencingCaseFiles = "Torderel_PeldeRel_AppComponents_MasterDataTransfer_ResultsClientsReferencingCaseFiles";

        /// <summary>
        /// The resuts pfb translation for the result panel
        /// </summary>
        public const string ResultsPfb = "Torderel_PeldeRel_AppComponents_MasterDataTransfer_ResultsPfb";

        /// <summary>
        /// The resuts orders translation for the result panel
        /// </summary>
        public const string ResultsOrders = "Torderel_PeldeRel_AppComponents_MasterDataTransfer_ResultsOrders";

        /// <summary>
        /// The resuts orders referencing case files translation for the result panel
        /// </summary>
        public const string ResultsOrdersReferencingCaseFiles =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_ResultsOrdersReferencingCaseFiles";

        /// <summary>
        /// The resuts orders by year translation for the result panel
        /// </summary>
        public const string ResultsOrdersByYear = "Torderel_PeldeRel_AppComponents_MasterDataTransfer_ResultsOrdersByYear";

        /// <summary>
        /// The resuts changed orders translation for the result panel
        /// </summary>
        public const string ResultsChangedOrders = "Torderel_PeldeRel_AppComponents_MasterDataTransfer_ResultsChangedOrders";

        /// <summary>
        /// The resuts case files translation for the result panel
        /// </summary>
        public const string ResultsCaseFiles = "Torderel_PeldeRel_AppComponents_MasterDataTransfer_ResultsCaseFiles";

        /// <summary>
        /// The resuts only active case files translation for the result panel
        /// </summary>
        public const string ResultsOnlyActiveCaseFiles = "Torderel_PeldeRel_AppComponents_MasterDataTransfer_ResultsOnlyActiveCaseFiles";

        /// <summary>
        /// The resuts changed case files translation for the result panel
        /// </summary>
        public const string ResultsChangedCaseFiles = "Torderel_PeldeRel_AppComponents_MasterDataTransfer_ResultsChangedCaseFiles";

        /// <summary>
        /// The 'of' translation for the result panel
        /// </summary>
        public const string ResultsOf = "Torderel_PeldeRel_AppComponents_MasterDataTransfer_ResultsOf";

        /// <summary>
        /// The log message for the result panel
        /// </summary>
        public const string ResultsLogMessage = "Torderel_PeldeRel_AppComponents_MasterDataTransfer_ResultsLogMessage";

        /// <summary>
        /// The command line help arguments meltdown headline
        /// </summary>
        public const string CommandLineHelpArgumentsHeadline = "Torderel_PeldeRel_AppComponents_MasterDataTransfer_CommandLineArgumentsHeadline";

        /// <summary>
        /// The clients argument key, text and description for commmand line help
        /// </summary>
        public const string CommandLineHelpClientsArgument = "Torderel_PeldeRel_AppComponents_MasterDataTransfer_CommandLineHelpClientsArgument";

        /// <summary>
        /// The PfB argument key, text and description for commmand line help
        /// </summary>
        public const string CommandLineHelpPfbArgument = "Torderel_PeldeRel_AppComponents_MasterDataTransfer_CommandLineHelpPfbArgument";

        /// <summary>
        /// The orders argument  key, text and description for commmand line help
        /// </summary>
        public const string CommandLineHelpOrdersArgument = "Torderel_PeldeRel_AppComponents_MasterDataTransfer_CommandLineHelpOrdersArgument";

        /// <summary>
        /// The changed orders argument  key, text and description for commmand line help
        /// </summary>
        public const string CommandLineHelpChangedOrdersArgument =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_CommandLineHelpChangedOrdersArgument";

        /// <summary>
        /// The case files argument  key, text and description for commmand line help
        /// </summary>
        public const string CommandLineHelpCaseFilesArgument = "Torderel_PeldeRel_AppComponents_MasterDataTransfer_CommandLineHelpCaseFilesArgument";

        /// <summary>
        /// The changed case files argument  key, text and description for commmand line help
        /// </summary>
        public const string CommandLineHelpChangedCaseFilesArgument =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_CommandLineHelpChangedCaseFilesArgument";

        /// <summary>
        /// Hint about possiblity to combine commandline transfer-arguments with selection setting
        /// </summary>
        public const string CommandLineHelpCombinationHint =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_CommandLineHelpCombinationHint";

        /// <summary>
        /// Example for combination of commandline transfer-arguments with selection setting
        /// </summary>
        public const string CommandLineHelpCombinationExample =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_CommandLineHelpCombinationExample";

        /// <summary>
        /// Key to information image
        /// </summary>
        public const string ImageInfo16X16 = "FI_Information_16x16";

        /// <summary>
        /// Key to information image
        /// </summary>
        public const string ImageInfo48X48 = "SI_Information_48x48";

        /// <summary>
        /// Key to Warning image
        /// </summary>
        public const string ImageWarning16X16 = "SI_Warnung_16x16";

        /// <summary>
        /// Key to Error image
        /// </summary>
        public const string ImageError16X16 = "SI_Fehler_16x16";

        /// <summary>
        /// Key to Ok image
        /// </summary>
        public const string ImageOk16X16 = "SI_Ok_16x16";

        /// <summary>
        /// Translation key for CommandlineHelp button text
        /// </summary>
        public const string CommandLineHelpCloseButton = "Torderel_PeldeRel_AppComponents_MasterDataTransfer_CommandLineHelp_CloseButton";

        /// <summary>
        /// The single company master data item
        /// </summary>
        public const string MasterdataTransferItemNameSingleCompany =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_SingleCompany";

        /// <summary>
        /// The single client master data item
        /// </summary>
        public const string MasterdataTransferItemNameSingleClient =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_SingleClient";

        /// <summary>
        /// The single order master data item
        /// </summary>
        public const string MasterdataTransferItemNameSingleOrder =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_SingleOrder";

        /// <summary>
        /// The single case file master data item
        /// </summary>
        public const string MasterdataTransferItemNameSingleCaseFile =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_SingleCaseFile";

        /// <summary>
        /// The single unit master data item
        /// </summary>
        public const string MasterdataTransferItemNameSingleUnit =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_SingleUnit";

        /// <summary>
        /// The single addressor or recipient master data item
        /// </summary>
        public const string MasterdataTransferItemNameSingleAddressorOrRecipient =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_SingleAddressorOrRecipient";

        /// <summary>
        /// The single addressor or recipient indiv master data item
        /// </summary>
        public const string MasterdataTransferItemNameSingleAddressorOrRecipientIndiv =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_SingleAddressorOrRecipientIndiv";

        /// <summary>
        /// The single inbound document type master data item
        /// </summary>
        public const string MasterdataTransferItemNameSingleInboundDocumentType =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_SingleInboundDocumentType";

        /// <summary>
        /// The single outbound document type master data item
        /// </summary>
        public const string MasterdataTransferItemNameSingleOutboundDocumentType =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_SingleOutboundDocumentType";

        /// <summary>
        /// The inbound type master data item
        /// </summary>
        public const string MasterdataTransferItemNameSingleInboundType =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_SingleInboundType";

        /// <summary>
        /// The outbound type master data item
        /// </summary>
        public const string MasterdataTransferItemNameSingleOutboundType =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_SingleOutboundType";

        /// <summary>
        /// The multiple company master data item
        /// </summary>
        public const string MasterdataTransferItemNameMultipleCompany =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_MultipleCompany";

        /// <summary>
        /// The multiple client master data item
        /// </summary>
        public const string MasterdataTransferItemNameMultipleClient =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_MultipleClient";

        /// <summary>
        /// The multiple order master data item
        /// </summary>
        public const string MasterdataTransferItemNameMultipleOrder =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_MultipleOrder";

        /// <summary>
        /// The multiple case file master data item
        /// </summary>
        public const string MasterdataTransferItemNameMultipleCaseFile =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_MultipleCaseFile";

        /// <summary>
        /// The multiple units master data item
        /// </summary>
        public const string MasterdataTransferItemNameMultipleUnit =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_MultipleUnit";

        /// <summary>
        /// The multiple addressor or recipient master data item
        /// </summary>
        public const string MasterdataTransferItemNameMultipleAddressorOrRecipient =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_MultipleAddressorOrRecipient";

        /// <summary>
        /// The multiple addressor or recipient indiv master data item
        /// </summary>
        public const string MasterdataTransferItemNameMultipleAddressorOrRecipientIndiv =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_MultipleAddressorOrRecipientIndiv";

        /// <summary>
        /// The multiple inbound document type master data item
        /// </summary>
        public const string MasterdataTransferItemNameMultipleInboundDocumentType =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_MultipleInboundDocumentType";

        /// <summary>
        /// The multiple outbound document type master data item
        /// </summary>
        public const string MasterdataTransferItemNameMultipleOutboundDocumentType =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_MultipleOutboundDocumentType";

        /// <summary>
        /// The multiple inbound type master data item
        /// </summary>
        public const string MasterdataTransferItemNameMultipleInboundType =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_MultipleInboundType";

        /// <summary>
        /// The Multiple outbound type master data item
        /// </summary>
        public const string MasterdataTransferItemNameMultipleOutboundType =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_MultipleOutboundType";

        /// <summary>
        /// The wait cursor text for the guid assignment
        /// </summary>
        public const string GuidAssignmentWaitingCaption = "Torderel_PeldeRel_AppComponents_MasterDataTransfer_GuidAssignment_Waiting_Caption";

        /// <summary>
        /// The "Error" text of the error box for the guid assignment
        /// </summary>
        public const string GuidAssignmentError = "Torderel_PeldeRel_AppComponents_MasterDataTransfer_GuidAssignment_Error";

        /// <summary>
        /// The progress bar text for the reading of the companies and folder structures in the guid assignment
        /// </summary>
        public const string GuidAssignmentErrorCompanyAndStructureReadProgress =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_GuidAssignment_CompanyAndStructure_Read_Progress";

        /// <summary>
        /// The error text of the error box for the reading of the companies and folder structures in the guid assignment
        /// </summary>
        public const string GuidAssignmentCompanyAndStructureReadError =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_GuidAssignment_CompanyAndStructure_Read_Error";

        /// <summary>
        /// The progress bar text of the writing of the companies and folder structures in the guid assignment
        /// </summary>
        public const string GuidAssignmentErrorCompanyAndStructureWriteProgress =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_GuidAssignment_CompanyAndStructure_Write_Progress";

        /// <summary>
        /// The error text of the error box for the writing of the companies and folder structures in the guid assignment
        /// </summary>
        public const string GuidAssignmentErrorCompanyAndStructureError =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_GuidAssignment_CompanyAndStructure_Error";

        /// <summary>
        /// The result string text if a company could not be found in the writing of the companies and folder structures in the guid assignment
        /// </summary>
        public const string GuidAssignmentErrorCompanyAndStructureWriteCompanyResultError =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_GuidAssignment_CompanyAndStructure_Write_Company_Result_Error";

        /// <summary>
        /// The result string text if a branch could not be found in the writing of the companies and folder structures in the guid assignment
        /// </summary>
        public const string GuidAssignmentErrorCompanyAndStructureWriteBrachResultError =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_GuidAssignment_CompanyAndStructure_Write_Brach_Result_Error";

        /// <summary>
        /// The result string text if a cost centre could not be found in the writing of the companies and folder structures in the guid assignment
        /// </summary>
        public const string GuidAssignmentErrorCompanyAndStructureWriteCostCentreResultError =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_GuidAssignment_CompanyAndStructure_Write_CostCentre_Result_Error";

        /// <summary>
        /// The result string text if a subject group could not be found in the writing of the companies and folder structures in the guid assignment
        /// </summary>
        public const string GuidAssignmentErrorCompanyAndStructureWriteSubjectGroupResultError =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_GuidAssignment_CompanyAndStructure_Write_SubjectGroup_Result_Error";

        /// <summary>
        /// The result string text if a branch did not had the same company in the writing of the companies and folder structures in the guid assignment
        /// </summary>
        public const string GuidAssignmentErrorCompanyAndStructureBranchDataConsistencyResultWarning =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_GuidAssignment_CompanyAndStructure_Write_BranchDataConsistency_Result_Warning";

        /// <summary>
        /// The progress bar text of the preparing clients in the guid assignment
        /// </summary>
        public const string GuidAssignmentClientPrepareProgress =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_GuidAssignment_Client_Prepare_Progress";

        /// <summary>
        /// The progress bar text of the assigning clients aguid mapping in the guid assignment
        /// </summary>
        public const string GuidAssignmentErrorClientAssignGuidMappingProgress =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_GuidAssignment_Client_AssignGuidMapping_Progress";

        /// <summary>
        /// The progress bar text of the writing clients in the guid assignment
        /// </summary>
        public const string GuidAssignmentClientWriteProgress =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_GuidAssignment_Client_Write_Progress";

        /// <summary>
        /// The progress bar text of the writing more clients in the guid assignment
        /// </summary>
        public const string GuidAssignmentClientsWriteProgress =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_GuidAssignment_Clients_Write_Progress";

        /// <summary>
        /// The result string text if a client could not be written in the guid assignment
        /// </summary>
        public const string GuidAssignmentErrorClientWriteResultError =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_GuidAssignment_Client_Write_Result_Error";

        /// <summary>
        /// The result string text if a more clients could not be written in the guid assignment
        /// </summary>
        public const string GuidAssignmentErrorClientsWriteResultError =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_GuidAssignment_Clients_Write_Result_Error";

        /// <summary>
        /// The error text of the error box for the writing of the clients in the guid assignment
        /// </summary>
        public const string GuidAssignmentErrorClientError =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_GuidAssignment_Client_Error";


        /// <summary>
        /// The result string text if no guid was found for a client in the guid assignment
        /// </summary>
        public const string GuidAssignmentClientNoGuidFound =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_GuidAssignment_Client_No_Guid_Found";


        /// <summary>
        /// The wait cursor text for the master data transfer
        /// </summary>
        public const string MasterdataTransferWaitingCaption = "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Waiting_Caption";

        /// <summary>
        /// The result string text if a company or a folder structure could not be read
        /// </summary>
        public const string MasterdataTransferCompanyAndStructureReadResultError =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_CompanyAndStructure_Read_Result_Error";

        /// <summary>
        /// The progress bar text of the reading of a company and a folder structure
        /// </summary>
        public const string MasterdataTransferCompanyAndStructureReadProgress =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_CompanyAndStructure_Read_Progress";

        /// <summary>
        /// The result string text if a company or a folder structure could not be written
        /// </summary>
        public const string MasterdataTransferCompanyAndStructureWriteResultError =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_CompanyAndStructure_Write_Result_Error";

        /// <summary>
        /// The progress bar text of the writing of a company and a folder structure
        /// </summary>
        public const string MasterdataTransferCompanyAndStructureWriteProgress =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_CompanyAndStructure_Write_Progress";

        /// <summary>
        /// The progress bar text of the writing of a single transfer company and a folder structure
        /// </summary>
        public const string MasterdataTransferCompanyAndStructureWriteSingleTransferProgress =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_CompanyAndStructure_Write_SingleTransfer_ProgressProgress";

        /// <summary>
        /// The result string text if a client could not be read
        /// </summary>
        public const string MasterdataTransferClientReadResultError =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Client_Read_Result_Error";

        /// <summary>
        /// The progress bar text of the reading of all clients
        /// </summary>
        public const string MasterdataTransferClientReadAllProgress =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Client_Read_All_Progress";

        /// <summary>
        /// The progress bar text of the reading of all clients with cccertain guids
        /// </summary>
        public const string MasterdataTransferClientReadSpecificGuidsProgress =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Client_Read_SpecificGuids_Progress";

        /// <summary>
        /// The progress bar text of the reading of a single transfer client
        /// </summary>
        public const string MasterdataTransferClientReadSingleTransferProgress =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Client_Read_SingleTransfer_Progress";

        /// <summary>
        /// The progress bar text of the reading only clients having performance lawyers
        /// </summary>
        public const string MasterdataTransferClientReadHavingPerformanceLawyerProgress =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Client_Read_HavingPerformanceLawyer_Progress";

        /// <summary>
        /// The result string text if a client could not be written
        /// </summary>
        public const string MasterdataTransferClientWriteResultError =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Client_Write_Result_Error";

        /// <summary>
        /// The progress bar text of the writing of a client
        /// </summary>
        public const string MasterdataTransferClientWriteProgress =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Client_Write_Progress";

        /// <summary>
        /// The progress bar text of the writing of all clients as xml
        /// </summary>
        public const string MasterdataTransferClientWriteAsXmlProgress =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Client_Write_AsXml_Progress";

        /// <summary>
        /// The progress bar text of the writing of a single client
        /// </summary>
        public const string MasterdataTransferClientWriteSingleTransferProgress =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Client_Write_SingleTransfer_Progress";

        /// <summary>
        /// The error text of the error box for the the setting the property "All clients Ok"
        /// </summary>
        public const string MasterdataTransferClientSetPropertyTransAllClientsOkError =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Client_SetPropertyTransAllClientsOk_Error";

        /// <summary>
        /// The result string text if a client group could not be read
        /// </summary>
        public const string MasterdataTransferClientGroupReadResultError =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_ClientGroup_Read_Result_Error";

        /// <summary>
        /// The progress bar text of the reading of all client groups
        /// </summary>
        public const string MasterdataTransferClientGroupReadAllProgress =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_ClientGroup_Read_All_Progress";

        /// <summary>
        /// The progress bar text of the reading of a single transfer client group
        /// </summary>
        public const string MasterdataTransferClientGroupReadSingleTransferProgress =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_ClientGroup_Read_SingleTransfer_Progress";

        /// <summary>
        /// The progress bar text of the reading the clients of the client groups
        /// </summary>
        public const string MasterdataTransferClientGroupReadSpecificGuidsProgress =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_ClientGroup_Read_SpecificGuids_Progress";

        /// <summary>
        /// The error text of the error box for the the saving the client group to dms
        /// </summary>
        public const string MasterdataTransferClientSaveClientGrouptoDmsError =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Client_SaveClientGrouptoDms_Error";

        /// <summary>
        /// The error text of the error box for the the the transfer of inbound, outbound and addressor recipients to dms
        /// </summary>
        public const string MasterdataTransferInboundOutboundAddressorRecipientsTransferError =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_InboundOutboundAddressorRecipients_Transfer_Error";

        /// <summary>
        /// The progress bar text of the reading of an addressor recipient
        /// </summary>
        public const string MasterdataTransferAdressorRecipientReadProgress =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_AdressorRecipient_Read_Progress";

        /// <summary>
        /// The result string text if a addressor recipient could not be read
        /// </summary>
        public const string MasterdataTransferAdressorRecipientReadResultError =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_AdressorRecipient_Read_Result_Error";

        /// <summary>
        /// The progress bar text of the writing of an addressor recipient
        /// </summary>
        public const string MasterdataTransferAdressorRecipientWriteProgress =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_AdressorRecipient_Write_Progress";

        /// <summary>
        /// The error text of the error box for the the writing of an addressor recipient
        /// </summary>
        public const string MasterdataTransferAdressorRecipientWriteError =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_AdressorRecipient_Write_Error";

        /// <summary>
        /// The error text of the error box for the the transfer of an addressor recipient
        /// </summary>
        public const string MasterdataTransferAdressorRecipientError =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_AdressorRecipient_Error";

        /// <summary>
        /// The error text of the error box for the the deletion of an addressor recipient
        /// </summary>
        public const string MasterdataTransferAdressorRecipientDeleteError =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_AdressorRecipient_Delete_Error";

        /// <summary>
        /// The information text, if there are no indiv values in the dms for an addressor or recipient
        /// </summary>
        public const string MasterdataTransferAdressorIndivTabellenNotInstalledInfoText =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_AdressorRecipient_IndivTabellen_Not_Installed_Info_Text";

        /// <summary>
        /// /// The progress bar text of the reading of an addressor or receiptient indiv value
        /// </summary>
        public const string MasterdataTransferAdressorRecipientIndivReadText =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_AdressorRecipient_Indiv_Read_Progress";

        /// <summary>
        /// The result string text if a addressor recipient indiv value could not be read
        /// </summary>
        public const string MasterdataTransferAdressorRecipientIndivReadResultError =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_AdressorRecipient_Indiv_Read_Result_Error";

        /// <summary>
        /// The progress bar text of the writing of an addressor or recipient indiv value
        /// </summary>
        public const string MasterdataTransferAdressorRecipientIndivWriteProgress =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_AdressorRecipient_Indiv_Write_Progress";

        /// <summary>
        /// The error text of the error box for the the writing of an addressor or recipient indiv value
        /// </summary>
        public const string MasterdataTransferAdressorRecipientIndivWriteError =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_AdressorRecipient_Indiv_Write_Error";

        /// <summary>
        /// The error text of the error box for the the transfer of an inbound document type to dms
        /// </summary>
        public const string MasterdataTransferInboundDocumentTypeError =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_InboundDocumentType_Error";

        /// <summary>
        /// The error text of the error box for the the deletion of an inbound document type from dms
        /// </summary>
        public const string MasterdataTransferInboundDocumentTypeDeleteError =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_InboundDocumentType_Delete_Error";

        /// <summary>
        /// The progress bar text of the reading an inbound document type
        /// </summary>
        public const string MasterdataTransferInboundDocumentTypeReadProgress =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_InboundDocumentType_Read_Progress";

        /// <summary>
        /// The result string text if an inbound document type could not be read
        /// </summary>
        public const string MasterdataTransferInboundDocumentTypeReadResultError =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_InboundDocumentType_Read_Result_Error";

        /// <summary>
        /// The progress bar text of the writing inbound document type
        /// </summary>
        public const string MasterdataTransferInboundDocumentTypeWriteProgress =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_InboundDocumentType_Write_Progress";

        /// <summary>
        /// The error text of the error box for the the writing inbound document type
        /// </summary>
        public const string MasterdataTransferInboundDocumentTypeWriteError =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_InboundDocumentType_Write_Error";

        /// <summary>
        /// The error text of the error box for the the transfer of an outbound document type to dms
        /// </summary>
        public const string MasterdataTransferOutboundDocumentTypeError =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_OutboundDocumentType_Error";

        /// <summary>
        /// The error text of the error box for the the deletion of an outbound document type from dms
        /// </summary>
        public const string MasterdataTransferOutboundDocumentTypeDeleteError =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_OutboundDocumentType_Delete_Error";

        /// <summary>
        /// The progress bar text of the reading an outbound document type
        /// </summary>
        public const string MasterdataTransferOutboundDocumentTypeReadProgress =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_OutboundDocumentType_Read_Progress";

        /// <summary>
        /// The result string text if an outbound document type could not be read
        /// </summary>
        public const string MasterdataTransferOutboundDocumentTypeReadResultError =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_OutboundDocumentType_Read_Result_Error";

        /// <summary>
        /// The progress bar text of the writing outbound document type
        /// </summary>
        public const string MasterdataTransferOutboundDocumentTypeWriteProgress =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_OutboundDocumentType_Write_Progress";

        /// <summary>
        /// The error text of the error box for the the writing outbound document type
        /// </summary>
        public const string MasterdataTransferOutboundDocumentTypeWriteError =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_OutboundDocumentType_Write_Error";

        /// <summary>
        /// The error text of the error box for the the transfer of an inbound type to dms
        /// </summary>
        public const string MasterdataTransferInboundTypeError =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_InboundType_Error";

        /// <summary>
        /// The error text of the error box for the the deletion of an inbound type from dms
        /// </summary>
        public const string MasterdataTransferInboundTypeDeleteError =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_InboundType_Delete_Error";

        /// <summary>
        /// The progress bar text of the reading an inbound type
        /// </summary>
        public const string MasterdataTransferInboundTypeReadProgress =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_InboundType_Read_Progress";

        /// <summary>
        /// The result string text if an inbound type could not be read
        /// </summary>
        public const string MasterdataTransferInboundTypeReadResultError =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_InboundType_Read_Result_Error";

        /// <summary>
        /// The progress bar text of the writing inbound type
        /// </summary>
        public const string MasterdataTransferInboundTypeWriteProgress =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_InboundType_Write_Progress";

        /// <summary>
        /// The error text of the error box for the the writing inbound type
        /// </summary>
        public const string MasterdataTransferInboundTypeWriteError =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_InboundType_Write_Error";

        /// <summary>
        /// The error text of the error box for the the transfer of an outbound type to dms
        /// </summary>
        public const string MasterdataTransferOutboundTypeError =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_OutboundType_Error";

        /// <summary>
        /// The error text of the error box for the the deletion of an outbound type from dms
        /// </summary>
        public const string MasterdataTransferOutboundTypeDeleteError =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_OutboundType_Delete_Error";

        /// <summary>
        /// The progress bar text of the reading an outbound type
        /// </summary>
        public const string MasterdataTransferOutboundTypeReadProgress =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_OutboundType_Read_Progress";

        /// <summary>
        /// The result string text if an outbound type could not be read
        /// </summary>
        public const string MasterdataTransferOutboundTypeReadResultError =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_OutboundType_Read_Result_Error";

        /// <summary>
        /// The progress bar text of the writing outbound type
        /// </summary>
        public const string MasterdataTransferOutboundTypeWriteProgress =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_OutboundType_Write_Progress";

        /// <summary>
        /// The error text of the error box for the the writing outbound type
        /// </summary>
        public const string MasterdataTransferOutboundTypeWriteError =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_OutboundType_Write_Error";

        /// <summary>
        /// The progress bar text of the reading an order
        /// </summary>
        public const string MasterdataTransferOrderReadProgress =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Order_Read_Progress";

        /// <summary>
        /// The result string text if an order could not be read
        /// </summary>
        public const string MasterdataTransferOrderReadResultError =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Order_Read_Result_Error";

        /// <summary>
        /// The progress bar text of the reading all orders
        /// </summary>
        public const string MasterdataTransferOrderReadAllProgress =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Order_Read_All_Progress";

        /// <summary>
        /// The result string text if an order could not be written
        /// </summary>
        public const string MasterdataTransferOrderWriteResultError =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Order_Write_Result_Error";

        /// <summary>
        /// The progress bar text of the writing all orders with client orders
        /// </summary>
        public const string MasterdataTransferOrderWriteAllClientProgress =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Order_Write_AllClient_Progress";

        /// <summary>
        /// The progress bar text of the writing all orders with manage orders
        /// </summary>
        public const string MasterdataTransferOrderWriteAllManageProgress =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Order_Write_AllManage_Progress";

        /// <summary>
        /// The progress bar text of the writing all orders with client order with specific year
        /// </summary>
        public const string MasterdataTransferOrderWriteAllClientOrderYearProgress =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Order_Write_AllClientOrderYear_Progress";

        /// <summary>
        /// The progress bar text of the writing all orders with manage order with specific year
        /// </summary>
        public const string MasterdataTransferOrderWriteAllManageOrderYearProgress =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Order_Write_AllManageOrderYear_Progress";

        /// <summary>
        /// The progress bar text of the writing all orders with client orders having case files
        /// </summary>
        public const string MasterdataTransferOrderWriteAllClientHavingCaseFileProgress =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Order_Write_AllClientHavingCaseFile_Progress";

        /// <summary>
        /// The progress bar text of the writing all orders with client client orders having case files
        /// </summary>
        public const string MasterdataTransferOrderWriteAllClientReferencingClientProgress =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Order_Write_AllClientReferencingClient_Progress";

        /// <summary>
        /// The progress bar text of the writing all orders with specific client order numbers
        /// </summary>
        public const string MasterdataTransferOrderWriteAllClientSpecificYearNumbersProgress =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Order_Write_AllClientSpecificYearNumbers_Progress";

        /// <summary>
        /// The progress bar text of the writing all orders with client order of specific clients
        /// </summary>
        public const string MasterdataTransferOrderWriteAllReferencingClientGuidsProgress =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Order_Write_AllReferencingClientGuids_Progress";

        /// <summary>
        /// The progress bar text of the writing all orders with manage client orders having case files
        /// </summary>
        public const string MasterdataTransferOrderWriteAllManageReferencingClientProgress =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Order_Write_AllManageReferencingClient_Progress";

        /// <summary>
        /// The progress bar text of the writing all orders with specific manage client orders numbers
        /// </summary>
        public const string MasterdataTransferOrderWriteAllManageSpecificYearNumbersProgress =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Order_Write_AllManageSpecificYearNumbers_Progress";

        /// <summary>
        /// The progress bar text of the writing all orders with client orders changed none standard password
        /// </summary>
        public const string MasterdataTransferOrderWriteAllClientChangedProgress =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Order_Write_AllClientChanged_Progress";

        /// <summary>
        /// The progress bar text of the writing all orders with manage orders changed none standard password
        /// </summary>
        public const string MasterdataTransferOrderWriteAllManageChangedProgress =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Order_Write_AllManageChanged_Progress";

        /// <summary>
        /// The progress bar text of the writing all orders as xml
        /// </summary>
        public const string MasterdataTransferOrderWriteAsXmlProgress =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Order_Write_AsXml_Progress";

        /// <summary>
        /// The progress bar text of the writing a single transfer order
        /// </summary>
        public const string MasterdataTransferOrderWriteSingleTransferProgress =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Order_Write_SingleTransfer_Progress";

        /// <summary>
        /// The error text of the error box for the the setting the property "All orders Ok"
        /// </summary>
        public const string MasterdataTransferOrderSetPropertyTransAllOrdersOkError =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Order_SetPropertyTransAllOrdersOk_Error";

        /// <summary>
        /// The result string text if a case file could not be read
        /// </summary>
        public const string MasterdataTransferCaseFileReadResultError =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_CaseFile_Read_Result_Error";

        /// <summary>
        /// The progress bar text of the reading of all case files
        /// </summary>
        public const string MasterdataTransferCaseFileReadAllProgress =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_CaseFile_Read_All_Progress";

        /// <summary>
        /// The progress bar text of the reading of active case files
        /// </summary>
        public const string MasterdataTransferCaseFileReadActiveProgress =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_CaseFile_Read_Active_Progress";

        /// <summary>
        /// The progress bar text of the reading of changed case files
        /// </summary>
        public const string MasterdataTransferCaseFileReadChangedProgress =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_CaseFile_Read_Changed_Progress";

        /// <summary>
        /// The progress bar text of the reading all case files with certain guids
        /// </summary>
        public const string MasterdataTransferCaseFileReadSpecificGuidsProgress =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_CaseFile_Read_SpecificGuids_Progress";

        /// <summary>
        /// The progress bar text of the reading a single transfer case file
        /// </summary>
        public const string MasterdataTransferCaseFileReadSingleTransferProgress =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_CaseFile_Read_SingleTransfer_Progress";

        /// <summary>
        /// The result string text if a case file could not be written
        /// </summary>
        public const string MasterdataTransferCaseFileWriteResultError =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_CaseFile_Write_Result_Error";

        /// <summary>
        /// The progress bar text of the writing all case files
        /// </summary>
        public const string MasterdataTransferCaseFileWriteAllProgress =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_CaseFile_Write_All_Progress";

        /// <summary>
        /// The progress bar text of the writing active case files
        /// </summary>
        public const string MasterdataTransferCaseFileWriteAllFilterActiveCaseFileProgress =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_CaseFile_Write_FilterActiveCaseFile_Progress";

        /// <summary>
        /// The progress bar text of the writing changed case files
        /// </summary>
        public const string MasterdataTransferCaseFileWriteAllChangedProgress =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_CaseFile_Write_AllChanged_Progress";

        /// <summary>
        /// The progress bar text of the writing  all case files with certain guids
        /// </summary>
        public const string MasterdataTransferCaseFileWriteSpecificGuidsProgress =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_CaseFile_Write_SpecificGuids_Progress";

        /// <summary>
        /// The progress bar text of the writing a single transfer case file
        /// </summary>
        public const string MasterdataTransferCaseFileWriteSingleTransferProgress =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_CaseFile_Write_SingleTransfer_Progress";

        /// <summary>
        /// The progress bar text of the writing all case files as xml
        /// </summary>
        public const string MasterdataTransferCaseFileWriteAsXmlProgress =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_CaseFile_Write_AsXml_Progress";

        /// <summary>
        /// The warning text if the last date could not be found
        /// </summary>
        public const string MasterdataTransferCaseFileNoLastDateFound =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_CaseFile_NoLastDateFound";

        /// <summary>
        /// The error text of the error box for the transfer of a single case file
        /// </summary>
        public const string MasterdataTransferCaseFileSingleCaseFileTransferError =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_CaseFile_Single_CaseFile_Transfer_Error";

        /// <summary>
        /// The error text of the error box for the the setting the property "All case files Ok"
        /// </summary>
        public const string MasterdataTransferCaseFileSetPropertyTransAllCaseFilesOkError =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_CaseFile_SetPropertyOk_Error";

        /// <summary>
        /// The error text of the error box for the setting of the case file sync date
        /// </summary>
        public const string MasterdataTransferCaseFileSetCaseFileSyncDateError =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_CaseFile_SetCaseFileSyncDate_Error";

        /// <summary>
        /// The result string text if a unit could not be read
        /// </summary>
        public const string MasterdataTransferUnitReadResultError =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Unit_Read_Result_Error";

        /// <summary>
        /// The progress bar text of the reading a single transfer unit
        /// </summary>
        public const string MasterdataTransferUnitReadSingleTransferProgress =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Unit_Read_SingleTransfer_Progress";

        /// <summary>
        /// The progress bar text of the reading all units
        /// </summary>
        public const string MasterdataTransferUnitReadAllProgress =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Unit_Read_All_Progress";

        /// <summary>
        /// The result string text if a unit could not be written
        /// </summary>
        public const string MasterdataTransferUnitWriteResultError =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Unit_Write_Result_Error";

        /// <summary>
        /// The error text of the error box for the the removing duplicates in units
        /// </summary>
        public const string MasterdataTransferUnitDeleteDuplicatesError =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Unit_Delete_Duplicates_Error";

        /// <summary>
        /// The progress bar text of the writing all units
        /// </summary>
        public const string MasterdataTransferUnitWriteAllProgress =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Unit_Write_All_Progress";

        /// <summary>
        /// The progress bar text of the writing a single transfer unit
        /// </summary>
        public const string MasterdataTransferUnitWriteSingleTransferProgress =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Unit_Write_SingleTransfer_Progress";

        /// <summary>
        /// The header text line of the protocol for all addressors and recipients
        /// </summary>
        public const string MasterdataTransferProtocolAddressorRecipientHeaderAll =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_AddressorRecipient_Header_All";

        /// <summary>
        /// The header text line of the protocol for specific addressors and recipients
        /// </summary>
        public const string MasterdataTransferProtocolAddressorRecipientIndividualHeaderAll =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_AddressorRecipient_Individual_Header_All";

        /// <summary>
        /// The header text line of the protocol for all case files
        /// </summary>
        public const string MasterdataTransferProtocolCaseFileHeaderAll =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_CaseFile_Header_All";

        /// <summary>
        /// The header text line of the protocol for active case files
        /// </summary>
        public const string MasterdataTransferProtocolCaseFileHeaderActive =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_CaseFile_Header_Active";

        /// <summary>
        /// The header text line of the protocol for all changed case files
        /// </summary>
        public const string MasterdataTransferProtocolCaseFileHeaderChanged =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_CaseFile_Header_Changed";

        /// <summary>
        /// The header text line of the protocol for specific case files
        /// </summary>
        public const string MasterdataTransferProtocolCaseFileHeaderSpecificMulti =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_CaseFile_Header_Specific_Multi";

        /// <summary>
        /// The header text line of the protocol for specific case files
        /// </summary>
        public const string MasterdataTransferProtocolCaseFileHeaderSpecificSingle =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_CaseFile_Header_Specific_Single";

        /// <summary>
        /// The header text line of the protocol for all clients
        /// </summary>
        public const string MasterdataTransferProtocolClientHeaderAll =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_Client_Header_All";

        /// <summary>
        /// The header text line of the protocol for all clients having performance lawyers
        /// </summary>
        public const string MasterdataTransferProtocolClientHeaderAllHavingPerformanceLawyer =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_Client_Header_All_HavingPerformanceLawyer";

        /// <summary>
        /// The header text line of the protocol for specific clients
        /// </summary>
        public const string MasterdataTransferProtocolClientHeaderSpecificMulti =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_Client_Header_Specific_Multi";

        /// <summary>
        /// The header text line of the protocol for specific clients
        /// </summary>
        public const string MasterdataTransferProtocolClientHeaderSpecificSingle =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_Client_Header_Specific_Single";

        /// <summary>
        /// The header text line of the protocol for all companies and folder structure
        /// </summary>
        public const string MasterdataTransferProtocolCompanyAndStructureHeaderAll =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_CompanyAndStructure_Header_All";

        /// <summary>
        /// The header text line of the protocol for specific a single company and folder structure
        /// </summary>
        public const string MasterdataTransferProtocolCompanyAndStructureHeaderSpecificSingle =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_CompanyAndStructure_Header_Specific_Single";

        /// <summary>
        /// The header text line of the protocol for all inbound document types
        /// </summary>
        public const string MasterdataTransferProtocolInboundDocumentTypeHeaderAll =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_InboundDocumentType_Header_All";

        /// <summary>
        /// The header text line of the protocol for PfbMain
        /// </summary>
        public const string MasterdataTransferProtocolPfBHeaderMain =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_PfB_Header_Main";

        /// <summary>
        /// The header text line of the protocol for all inbound types
        /// </summary>
        public const string MasterdataTransferProtocolInboundTypeHeaderAll =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_InboundType_Header_All";

        /// <summary>
        /// The header text line of the protocol for lawyers
        /// </summary>
        public const string MasterdataTransferProtocolLawyerHeaderMain =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_Lawyer_Header_Main";

        /// <summary>
        /// The header text line of the protocol for the reassignment of guids of companies and structures
        /// </summary>
        public const string MasterdataTransferProtocolGuidIdAssignCompaniesAndStructuresHeader =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_GuidIdAssignCompaniesAndStructures_Header";

        /// <summary>
        /// The header text line of the protocol for the branch data consistency in the reassignment of guids of companies and structures
        /// </summary>
        public const string MasterdataTransferProtocolGuidIdAssignCompaniesAndStructuresBranchDataConsistencyHeader =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_GuidIdAssignCompaniesAndStructuresBranchDataConsistency_Header";

        /// <summary>
        /// The header text line of the protocol for the reassignment of clients
        /// </summary>
        public const string MasterdataTransferProtocolGuidIdAssignClientsHeader =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_GuidIdAssignClients_Header";

        /// <summary>
        /// The header text line of the protocol for all orders
        /// </summary>
        public const string MasterdataTransferProtocolOrderHeaderAll =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_Order_Header_All";

        /// <summary>
        /// The header text line of the protocol for orders with specific year
        /// </summary>
        public const string MasterdataTransferProtocolOrderHeaderOrderYear =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_Order_Header_OrderYear";

        /// <summary>
        /// The header text line of the protocol for orders having case files
        /// </summary>
        public const string MasterdataTransferProtocolOrderHeaderHavingCaseFile =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_Order_Header_HavingCaseFile";

        /// <summary>
        /// The header text line of the protocol for changed orders
        /// </summary>
        public const string MasterdataTransferProtocolOrderHeaderChanged =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_Order_Header_Changed";

        /// <summary>
        /// The header text line of the protocol for clent orders
        /// </summary>
        public const string MasterdataTransferProtocolOrderClientHeader =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_OrderClient_Header";

        /// <summary>
        /// The header text line of the protocol for manage  orders
        /// </summary>
        public const string MasterdataTransferProtocolOrderManageHeader =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_OrderManage_Header";

        /// <summary>
        /// The header text line of the protocol for clent orders having specific client
        /// </summary>
        public const string MasterdataTransferProtocolOrderClientHeaderHavingSpecificClient =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_OrderClient_Header_HavingSpecificClient";

        /// <summary>
        /// The header text line of the protocol for manage orders having specific client
        /// </summary>
        public const string MasterdataTransferProtocolOrderManageHeaderHavingSpecificClient =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_OrderManage_Header_HavingSpecificClient";

        /// <summary>
        /// The header text line of the protocol for specific orders
        /// </summary>
        public const string MasterdataTransferProtocolOrderHeaderSpecificMulti =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_Order_Header_Specific_Multi";

        /// <summary>
        /// The header text line of the protocol for specific orders
        /// </summary>
        public const string MasterdataTransferProtocolOrderHeaderSpecificSingle =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_Order_Header_Specific_Single";

        /// <summary>
        /// The header text line of the protocol for all outbound document types
        /// </summary>
        public const string MasterdataTransferProtocolOutboundDocumentTypeHeaderAll =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_OutboundDocumentType_Header_All";

        /// <summary>
        /// The header text line of the protocol for all outbound types
        /// </summary>
        public const string MasterdataTransferProtocolOutboundTypeHeaderAll =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_OutboundType_Header_All";

        /// <summary>
        /// The header text line of the protocol for all units
        /// </summary>
        public const string MasterdataTransferProtocolUnitHeaderAll =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_Unit_Header_All";

        /// <summary>
        /// The header text line of the protocol for specific units
        /// </summary>
        public const string MasterdataTransferProtocolUnitHeaderSpecificSingle =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_Unit_Header_Specific_Single";

        /// <summary>
        /// The canceled text line of the protocol
        /// </summary>
        public const string MasterdataTransferProtocolResultCanceled =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_ResultCanceled";

        /// <summary>
        /// The success text line of the protocol
        /// </summary>
        public const string MasterdataTransferProtocolResultSuccess =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_ResultSuccess";

        /// <summary>
        /// The warning text  text line of the protocol
        /// </summary>
        public const string MasterdataTransferProtocolResultWarning =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_ResultWarning";

        /// <summary>
        /// The Error text line of the protocol
        /// </summary>
        public const string MasterdataTransferProtocolResultError =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_ResultError";

        /// <summary>
        /// The count line of the protocol
        /// </summary>
        public const string MasterdataTransferProtocolProtokollAndSetCounts =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_ProtokollAndSetCounts";

        /// <summary>
        /// The count line of the protocol
        /// </summary>
        public const string MasterdataTransferProtocolProtokollAndSetCountsSingleTransfer =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_ProtokollAndSetCountsSingleTransfer";

        /// <summary>
        /// The count line of the protocol
        /// </summary>
        public const string MasterdataTransferProtocolProtokollAndSetCountsSingleTransferWarning =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_ProtokollAndSetCountsSingleTransferWarning";

        /// <summary>
        /// The warning line1 of the protocol
        /// </summary>
        public const string MasterdataTransferProtocolWarningObject1 =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_WarningObject1";
        
        /// <summary>
        /// The warning line2 of the protocol
        /// </summary>
        public const string MasterdataTransferProtocolWarningObject2 =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_WarningObject2";

        /// <summary>
        /// The warning line1 of the protocol if the object could not be read
        /// </summary>
        public const string MasterdataTransferProtocolWarningObjectRead1 =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_WarningObjectRead1";

        /// <summary>
        /// The warning line2 of the protocol if the object could not be read
        /// </summary>
        public const string MasterdataTransferProtocolWarningObjectRead2 =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_WarningObjectRead2";

        /// <summary>
        /// The warning line1 of the protocol
        /// </summary>
        public const string MasterdataTransferProtocolWarning1 =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_Warning1";

        /// <summary>
        /// The warning line2 of the protocol
        /// </summary>
        public const string MasterdataTransferProtocolWarning2 =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_Warning2";

        /// <summary>
        /// The error line1 of the protocol
        /// </summary>
        public const string MasterdataTransferProtocolError1 =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_Error1";

        /// <summary>
        /// The error line2 of the protocol
        /// </summary>
        public const string MasterdataTransferProtocolError2 =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_Error2";

        /// <summary>
        /// The duration line of the protocol
        /// </summary>
        public const string MasterdataTransferProtocolDuration =
            "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_Duration";
    }
}
