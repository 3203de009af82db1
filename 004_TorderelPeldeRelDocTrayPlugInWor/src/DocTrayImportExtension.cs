/*
 * Supplies the document tray with its import folder definitions, read from the cached DMS
 * configuration. GetPlugInImportFolders first checks the DMS connection and returns an empty list
 * if the check fails. Otherwise it builds one definition for each of two fixed configuration
 * sections, document import first and image import second. Both service objects are resolved from
 * the injected work item on first use and cached afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PeldeRel.Dokumentekorb.Public;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.Data.Saperion;
using Torderel.PeldeRel.DocTrayPlugIn.Business;

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow
{
    public class DocTrayImportExtension : IDocTrayImportExtension
    {
        private ISaperionAccessController _saperionAccessController;
        private CheckSaperionConnection _checkSaperionConnection;
        private readonly WorkItem _workItem;
        /// <summary>
        /// Names of the configuration sections that GetImportFolderDefinition reads its keys from.
        /// </summary>
        private const string DocImportSectionName = "TORDEREL A_DocuImport";
        private const string ImageImportSectionName = "TORDEREL A_ImageImport";

        [InjectionConstructor]
        public DocTrayImportExtension([ServiceDependency] WorkItem workItem)
        {
            _workItem = workItem;
        }

        internal ISaperionAccessController SaperionAccessController
        {
            get
            {
                _saperionAccessController = _saperionAccessController ?? (_saperionAccessController =
                    _workItem.Services.Get<ISaperionAccessController>(true));
                return _saperionAccessController;
            }
        }

        private CheckSaperionConnection CheckSaperionConnection
        {
            get
            {
                _checkSaperionConnection = _checkSaperionConnection ?? (_checkSaperionConnection =
                    _workItem.Services.Get<CheckSaperionConnection>(true));
                return _checkSaperionConnection;
            }
        }

        public IList<ImportFolderDefinition> GetPlugInImportFolders()
        {
            using (IMethodTrace methodTrace = Tracer.TraceMethod(Level.Flow, "Torderel.PeldeRel.DocTrayPlugIn.Workflow.DocTrayImportExtension.GetDmsImportFolders", this))
            {
                if (!CheckSaperionConnection.CheckSaperionAccessSuccess(false))
                {
                    IList<ImportFolderDefinition> dontCareResult = new List<ImportFolderDefinition>(0);
                    Tracer.SetMethodReturnValue(methodTrace, dontCareResult);
                    return dontCareResult;
                }

                // Always two entries, in the order of this array.
                var result = new[] { DocImportSectionName, ImageImportSectionName }.Select(GetImportFolderDefinition).ToList();
                Tracer.SetMethodReturnValue(methodTrace, result);
                return result;
            }
        }

        private ImportFolderDefinition GetImportFolderDefinition(string folderSectionName)
        {
            using (IMethodTrace methodTrace = Tracer.TraceMethod(Level.Flow, "Torderel.PeldeRel.DocTrayPlugIn.Workflow.DocTrayImportExtension.GetImportFolderDefinition", this, folderSectionName))
            {
                // Loeschen is compared to true without regard to case and defaults to false. So
                // TRUE or True moves the original documents, and any other value, or no value,
                // leaves them untouched.
                var importFolder = new ImportFolderDefinition
                                   {
                                       Path = SaperionAccessController.ReadCachedString(folderSectionName, "Dir"),
                                       ImportBehavior = (String.Compare(SaperionAccessController.ReadCachedString(folderSectionName, "Loeschen", "false"), "true", true) == 0) ? ImportBehavior.MoveOriginalDocuments : ImportBehavior.LeaveOriginalDocumentsUntouched
                                   };
                // Both sections read the same FileMaskImage key. The masks are lowercased and
                // split at semicolons, so "*.TIF;*.Pdf" becomes "*.tif" and "*.pdf". An empty
                // value gives one empty mask.
                var imageFilemask = SaperionAccessController.ReadCachedString(folderSectionName, "FileMaskImage");
                importFolder.FileMasks = imageFilemask.ToLower().Split(';');
                // BackupPath is read only when Backup equals true, ignoring case. Otherwise it
                // stays unset.
                if (String.Compare(SaperionAccessController.ReadCachedString(folderSectionName, "Backup", "false"), "true", true) == 0)
                {
                    importFolder.BackupPath = SaperionAccessController.ReadCachedString(folderSectionName, "BackupPath");
                    }
                // Neither definition is user-specific.
                importFolder.SetPropertiesToUserSpecificImportFolder = false;
                importFolder.SetUserSpecificImportFolder = false;

                // The hint text shown to the user follows the import behaviour chosen above.
                var behavior = importFolder.ImportBehavior == ImportBehavior.LeaveOriginalDocumentsUntouched ? "Dateien nicht löschen" : "Dateien löschen";
                importFolder.UserHintImportFolder = importFolder.Path;
                importFolder.UserHintImportBehavior = behavior;
                Tracer.SetMethodReturnValue(methodTrace, importFolder);
                return importFolder;
            }
        }
    }
}
