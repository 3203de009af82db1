namespace Torderel.PeldeRel.AppComponents.PrivateInterface.MasterDataTransfer.OpCodes
{
    /// <summary>
    /// Defines the MasterDataTransfer component and its modules.
    /// </summary>    
    public class MasterDataTransferComponent : Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes.DmsApplication
    {
        /// <summary>
        /// Defines the component.
        /// </summary>
        protected const Component COMPONENT = Component.MasterDataTransfer;

        /// <summary>
        /// Defines all modules of MasterDataTransfer.
        /// </summary>
        protected enum Module
        {
            /// <summary>
            /// No module
            /// </summary>
            None,

            /// <summary>
            /// Modul der Programmstartlogik
            /// </summary>
            Program,

            /// <summary>
            /// Business Schicht Manager GUID-Zuordnung.
            /// </summary>
            BusinessGuidAssignManager,

            /// <summary>
            /// Business Schicht Manager MasterDataTransfer.
            /// </summary>
            BusinesMasterDataTransferManager,

            /// <summary>
            /// Business Schicht Manager MasterDataTransfer - Mandant und Strukturen.
            /// </summary>
            BusinessCompanyAndStructureMasterDataTransferManager,

            /// <summary>
            /// Business Schicht Manager MasterDataTransfer - Mandanten.
            /// </summary>
            BusinessClientMasterDataTransferManager,

            /// <summary>
            /// Business Schicht Manager MasterDataTransfer - Aufträge.
            /// </summary>
            BusinessOrderMasterDataTransferManager,

            /// <summary>
            /// Business Schicht Manager MasterDataTransfer - Adressat im Eingang bzw. Empfänger im Ausgang.
            /// </summary>
            BusinessInboundOutboundAddressorRecipientsMasterDataTransferManager,

            /// <summary>
            /// Business Schicht Manager MasterDataTransfer - Eingangsart.
            /// </summary>
            BusinessInboundTypeMasterDataTransferManager,

            /// <summary>
            /// Business Schicht Manager MasterDataTransfer - Ausgangsart.
            /// </summary>
            BusinessOutboundTypeMasterDataTransferManager,

            /// <summary>
            /// Business Schicht Manager MasterDataTransfer - Eingangsarten.
            /// </summary>
            BusinessInboundDocumentTypeMasterDataTransferManager,

            /// <summary>
            /// Business Schicht Manager MasterDataTransfer - Ausgangsarten.
            /// </summary>
            BusinessOutboundDocumentTypeMasterDataTransferManager,

            /// <summary>
            /// Business Schicht Manager MasterDataTransfer - Absender/Versender.
            /// </summary>
            BusinessAddressorRecipientsMasterDataTransferManager,

            /// <summary>
            /// Business Schicht Manager MasterDataTransfer - Sachbearbeiter.
            /// </summary>
            BusinessLawyerMasterDataTransferManager,

            /// <summary>
            /// Business Schicht Manager MasterDataTransfer - Akte.
            /// </summary>
            BusinessCaseFileMasterDataTransferManager,

            /// <summary>
            /// Business Schicht Manager MasterDataTransfer - OE.
            /// </summary>
            BusinessUnitMasterDataTransferManager,

            /// <summary>
            /// Business Schicht MasterDataTransferCache
            /// </summary>
            BusinessMasterDataTransferCacheManager,

            /// <summary>
            /// Business Schicht MasterDataTransfer Environment Service.
            /// </summary>
            BusinessMasterDataTransferEnvironmentService,

            /// <summary>
            /// Business Schicht Manager MasterDataTransfer - Protokoll.
            /// </summary>
            BusinessProtocolMasterDataTransferManager,

            /// <summary>
            /// ContentWorkItem
            /// </summary>
            ContentWorkItem,

            /// <summary>
            /// MainActionContext
            /// </summary>
            MainActionContext,

            /// <summary>
            /// MainWorkItem
            /// </summary>    
            MainWorkItem,

            /// <summary>
            /// MasterDataTransferWizardWorkItem
            /// </summary>
            MasterDataTransferWizardWorkItem,

            /// <summary>
            /// CommandLineHelpWorkItem
            /// </summary>
            CommandLineHelpWorkItem,

            /// <summary>
            /// MasterDataTransferOrchestratorWorkItem
            /// </summary>
            MasterDataTransferOrchestratorWorkItem,

            /// <summary>
            /// CommandLineParameters
            /// </summary>
            CommandLineParameters,

            /// <summary>
            /// <see cref="Torderel.PeldeRel.AppComponents.CommandLine.CommandLineManager">CommandLineManager</see>
            /// </summary>
            CommandLineManager,

            /// <summary>
            /// DdmaMasterDataTransferService.
            /// </summary>
            DdmaMasterDataTransferService,

            /// <summary>
            /// MasterDataTransferBrowsingService
            /// </summary>
            MasterDataTransferBrowsingService,

            /// <summary>
            /// RichClientMasterDataTransferService
            /// </summary>
            RichClientMasterDataTransferService,

            /// <summary>
            /// DocTrayMasterDataTransferService
            /// </summary>
            DocTrayMasterDataTransferService,

            /// <summary>
            /// Die Startseite der Wizards.
            /// </summary>    
            StartPageController,

            /// <summary>
            /// Die Ansicht der Startseite der Wizards.
            /// </summary>
            StartPageView,

            /// <summary>
            /// Die Startseite des WizardsController für den WI-Export
            /// </summary>
            WizardStartPageController,

            /// <summary>
            /// Die Startseite des WizardsView für den WI-Export
            /// </summary>
            WizardStartPageView,

            /// <summary>
            /// Die Seite für die Eingabe der Filterkriterien im Wizard.
            /// </summary>
            WizardFilterCriteriaController,

            /// <summary>
            /// Die Ansicht des Wizards.
            /// </summary>
            WizardFilterCriteriaView,

            /// <summary>
            /// Diese Seite stellt eine Zusammenfassung der Filterkriterien dar.
            /// </summary>
            WizardSummaryController,

            /// <summary>
            /// Die Ansicht des Wizards.
            /// </summary>
            WizardSummaryView,

            /// <summary>
            /// Diese Seite entscheidet welche Stammdaten der Wizard überträgt..
            /// </summary>
            WizardMasterDataSelectionController,

             /// <summary>
            /// Die Ansicht des Wizards.
            /// </summary>
            WizardMasterDataSelectionView,

            /// <summary>
            /// Diese Seite zeigt die Befehlszeilenargumente.
            /// </summary>
            CommandLineHelpController,

            /// <summary>
            /// Die Ansicht des Wizards.
            /// </summary>
            CommandLineHelpView,

            /// <summary>
            /// Diese Seite zeigt die Ergebnisse an.
            /// </summary>
            WizardResultController,

            /// <summary>
            /// Die Ansicht des Wizards.
            /// </summary>
            WizardResultView,

            /// <summary>
            /// Stammdaten für Downstream-Archivierung
            /// </summary>
            DownstreamArchivingMasterDataTransferService,

            /// <summary>
            /// Basisklasse für <see cref="BusinessMasterDataTransferHelper"/>
            /// </summary>
            BusinessMasterDataTransferHelper
        }
    }
}
