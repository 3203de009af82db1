/*
 * Keys that identify views, written like full type names. The first five belong to the
 * PeldeRel.Dokumentekorb.Presentation family, the company and association masks and archive data
 * use short Torderel.PeldeRel.DocTrayPlugIn keys, and the extender views carry a
 * Presentation.Company.Extender or Presentation.Association.Extender path. The strings only look
 * like type names, so renaming or moving a view class leaves its key unchanged unless the constant
 * is edited too, and a const change reaches callers only after they are recompiled.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation
{
    public static class SmartPartKey
    {
        #region Constants

        public const string Dokumentekorb =
            "PeldeRel.Dokumentekorb.Presentation.DokumentekorbView";

        public const string DokumentekorbViewer =
            "PeldeRel.Dokumentekorb.Presentation.DokumentekorbViewerView";

        public const string DokumentekorbIndexMask =
            "PeldeRel.Dokumentekorb.Presentation.DokumentekorbIndexMaskView";

        public const string DokumentekorbArchiveData =
            "PeldeRel.Dokumentekorb.Presentation.ArchiveDataView";

        public const string DokumentekorbDocTraySettingsView =
            "PeldeRel.Dokumentekorb.Presentation.DocTraySettingsView";

        public const string CompanyMask = "Torderel.PeldeRel.DocTrayPlugIn.Company.IndexMask";
        
        public const string CompanyArchiveData = "Torderel.PeldeRel.DocTrayPlugIn.Company.ArchiveData";

        public const string AssociationMask = "Torderel.PeldeRel.DocTrayPlugIn.Association.IndexMask";

        public const string AssociationArchiveData = "Torderel.PeldeRel.DocTrayPlugIn.Association.ArchiveData";

        public const string  MultiIndexingDataView= "Torderel.PeldeRel.DocTrayPlugIn.Presentation.Association.Extender.MultiIndexingDataView";

        /// <summary>
        /// The company extender view keys share one prefix and differ only in the final view name:
        /// one per company area listed in ProgramParts, plus ControlStepView.
        /// </summary>
        public const string AccountingView = "Torderel.PeldeRel.DocTrayPlugIn.Presentation.Company.Extender.AccountingView";

        public const string ControlProcessView = "Torderel.PeldeRel.DocTrayPlugIn.Presentation.Company.Extender.ControlProcessView";

        public const string HumanResourcesView = "Torderel.PeldeRel.DocTrayPlugIn.Presentation.Company.Extender.HumanResourcesView";

        public const string ContractsView = "Torderel.PeldeRel.DocTrayPlugIn.Presentation.Company.Extender.ContractsView";

        public const string OrderRecordsView = "Torderel.PeldeRel.DocTrayPlugIn.Presentation.Company.Extender.OrderRecordsView";

        public const string OrderManagementView = "Torderel.PeldeRel.DocTrayPlugIn.Presentation.Company.Extender.OrderManagementView";

        public const string OrderProcessingView = "Torderel.PeldeRel.DocTrayPlugIn.Presentation.Company.Extender.OrderProcessingView";

        public const string ControlStepView = "Torderel.PeldeRel.DocTrayPlugIn.Presentation.Company.Extender.ControlStepView";

        public const string ProductsView = "Torderel.PeldeRel.DocTrayPlugIn.Presentation.Company.Extender.ProductsView";

        #endregion Constants
    }
}
