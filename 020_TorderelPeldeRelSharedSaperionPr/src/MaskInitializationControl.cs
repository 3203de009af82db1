/*
 * Decides which semantic fill-in services to run for a mask being filed, and which mask field each
 * one starts from, then runs them. Execute turns the incoming object into an IMask.
 * GetNecessaryActions then builds a dictionary from service to field name, and
 * ExecuteServicesByContext calls each service with that name and the mask. While choosing, the
 * Prepare methods resolve entered names or numbers to identifiers through
 * IDmsDataModelAccessService and write them back into the mask. The mask therefore changes even
 * when a later step does not use the result. The nine services are looked up by name on first use
 * and cached per instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using Torderel.PeldeRel.Shared.Saperion;
using Torderel.PeldeRel.Shared.Saperion.Presentation.UtilityHelper;
using Torderel.PeldeRel.Shared.Saperion.LowLevel.Api;

namespace Torderel.PeldeRel.Shared.Saperion.Presentation
{
    /// <summary>
    /// Maskeninitialisierung, dass soll heißen, hier werden Maskenfelder mit definierten Presets mit Semantischen Services 
    /// (z.B. ORDNER_BEZ => DmsMaskInit.Folder) versehen und somit mit default Infos (aufgrund von bestimmten Rahmenbedingungen) gefüllt.
    /// </summary>
    [DmsService(typeof(IMaskInitializationControl))]
    public class MaskInitializationControl : MaskBaseService, IMaskInitializationControl
    {
        /// <summary>
        /// Each field caches one named IMaskSemanticBase, resolved by its property below. The same
        /// instance then serves as the dictionary key on every add, so a service appears at most
        /// once per run.
        /// </summary>
        private IMaskSemanticBase _maskSemanticClient;
        private IMaskSemanticBase _maskSemanticOrder;
        private IMaskSemanticBase _maskSemanticLawfile;
        private IMaskSemanticBase _maskSemanticCompanyStructure;
        private IMaskSemanticBase _maskSemanticExtendedTopic;
        private IMaskSemanticBase _maskSemanticArea;
        private IMaskSemanticBase _maskSemanticFolder;
        private IMaskSemanticBase _maskSemanticRegister;
        private IMaskSemanticBase _maskSemanticFormatRule;

        /// <summary>
        /// Maske mit allen benutzerdefinierte Felder als Eingabeparameter.
        /// </summary>
        /// <param name="saperionMask">Maske mit benutzerdefinierte Feldern.</param>
        public void Execute(object saperionMask)
        {
            // A null argument, or one for which ToNative yields null, ends the call without
            // touching the mask.
            if (saperionMask == null)
                return;

            var nativeMask = ToNative<IMask>(typeof(Mask), saperionMask);
            if (nativeMask == null)
                return;

            // Building the actions already writes looked-up identifiers into the mask. The
            // services only run when at least one entry was collected.
            IDictionary<IMaskSemanticBase, string> contextStrategies = GetNecessaryActions(nativeMask);
            if (contextStrategies.Count > 0)
            {
                ExecuteServicesByContext(contextStrategies, nativeMask);
            }
        }

        /// <summary>
        /// Required by the interface; the container is neither stored nor used here.
        /// </summary>
        public void SetContextContainer(IContextContainer contextContainer) { }

        /// <summary>
        /// Resolved by name on first access. A null result is not cached, so the lookup repeats
        /// next time. All the service properties below follow the same pattern with their own
        /// service names.
        /// </summary>
        private IMaskSemanticBase MaskSemanticClient
        {
            get
            {
                if (_maskSemanticClient == null)
                {
                    _maskSemanticClient = DmsServiceProvider.GetService<IMaskSemanticBase>("Client_MaskSemantic");
                }
                return _maskSemanticClient;
            }
        }

        private IMaskSemanticBase MaskSemanticOrder
        {
            get
            {
                if (_maskSemanticOrder == null)
                {
                    _maskSemanticOrder = DmsServiceProvider.GetService<IMaskSemanticBase>("Order_MaskSemantic");
                }
                return _maskSemanticOrder;
            }
        }

        private IMaskSemanticBase MasKSemanticLawfile
        {
            get
            {
                if (_maskSemanticLawfile == null)
                {
                    _maskSemanticLawfile = DmsServiceProvider.GetService<IMaskSemanticBase>("Lawfile_MaskSemantic");
                }
                return _maskSemanticLawfile;
            }
        }

        private IMaskSemanticBase MaskSemanticCompanyStructure
        {
            get
            {
                if (_maskSemanticCompanyStructure == null)
                {
                    _maskSemanticCompanyStructure = DmsServiceProvider.GetService<IMaskSemanticBase>("CompanyStructure_MaskSemantic");
                }
                return _maskSemanticCompanyStructure;
            }
        }

        private IMaskSemanticBase MaskSemanticExtendedTopic
        {
            get
            {
                if (_maskSemanticExtendedTopic == null)
                {
                    _maskSemanticExtendedTopic = DmsServiceProvider.GetService<IMaskSemanticBase>("ExtendedTopic_MaskSemantic");
                }
                return _maskSemanticExtendedTopic;
            }
        }

        private IMaskSemanticBase MaskSemanticArea
        {
            get
            {
                if (_maskSemanticArea == null)
                {
                    _maskSemanticArea = DmsServiceProvider.GetService<IMaskSemanticBase>("Area_MaskSemantic");
                }
                return _maskSemanticArea;
            }
        }

        private IMaskSemanticBase MaskSemanticFolder
        {
            get
            {
                if (_maskSemanticFolder == null)
                {
                    _maskSemanticFolder = DmsServiceProvider.GetService<IMaskSemanticBase>("Folder_MaskSemantic");
                }
                return _maskSemanticFolder;
            }
        }

        private IMaskSemanticBase MaskSemanticRegister
        {
            get
            {
                if (_maskSemanticRegister == null)
                {
                    _maskSemanticRegister = DmsServiceProvider.GetService<IMaskSemanticBase>("Register_MaskSemantic");
                }
                return _maskSemanticRegister;
            }
        }

        private IMaskSemanticBase MasKSemanticFormatRule
        {
            get
            {
                if (_maskSemanticFormatRule == null)
                {
                    _maskSemanticFormatRule = DmsServiceProvider.GetService<IMaskSemanticBase>("FormatRule_MaskSemantic");
                }
                return _maskSemanticFormatRule;
            }
        }


        // Diese Methode ermittelt, welche Initialisierungen/ Containerfüllungen ausgeführt werden müssen.

        private IDictionary<IMaskSemanticBase, string> GetNecessaryActions(IMask nativeMask)
        {
            // Keys are service instances and values are the mask field names (or empty strings)
            // each service receives. A key holds only one value, so SafeAdd decides whether a
            // later add for the same service replaces an earlier one.
            var contextStrategies = new Dictionary<IMaskSemanticBase, string>();

            if (nativeMask != null)
            {
                // All three run before the branch below. Order and client lookups can therefore
                // write identifiers into the mask even when the case-file branch is taken.
                string lawfileContext = PrepareLawFileContext(nativeMask);
                string orderContext = PrepareOrderContext(nativeMask);
                string clientContext = PrepareClientContext(nativeMask);

                // Priority is case file, then order, then client, and only the first non-empty
                // context is used. Example: if RA_AKTEN_NR and TMP_RA_AKTEN_NR are empty and no
                // case file matches, but AUFTRAG_BEZ matches an order, orderContext is
                // "AUFTRAG_BEZ" and the second branch runs.
                if (!String.IsNullOrEmpty(lawfileContext))
                {
                    contextStrategies.SafeAdd(MasKSemanticLawfile, lawfileContext);
                    // The other three services receive the names of their own identifier fields
                    // rather than the case-file context.
                    contextStrategies.SafeAdd(MaskSemanticClient, "MANDANT_ID");
                    contextStrategies.SafeAdd(MaskSemanticOrder, "AUFTRAG_AJ_NR");
                    contextStrategies.SafeAdd(MaskSemanticCompanyStructure, "KZL_UNT_ID");
                }
                else if (!String.IsNullOrEmpty(orderContext))
                {
                    contextStrategies.SafeAdd(MaskSemanticOrder, orderContext);
                    contextStrategies.SafeAdd(MaskSemanticCompanyStructure, "KZL_UNT_ID");
                    contextStrategies.SafeAdd(MasKSemanticLawfile, "RA_AKTEN_NR");
                    contextStrategies.SafeAdd(MaskSemanticClient, "MANDANT_ID");
                }
                else if (!String.IsNullOrEmpty(clientContext))
                {
                    // With only a client known, the case-file and order services receive an empty
                    // string instead of a field name.
                    contextStrategies.SafeAdd(MasKSemanticLawfile, String.Empty);
                    contextStrategies.SafeAdd(MaskSemanticOrder, String.Empty);
                    contextStrategies.SafeAdd(MaskSemanticClient, clientContext);
                    contextStrategies.SafeAdd(MaskSemanticCompanyStructure, "KZL_UNT_ID");
                }

                // A non-empty BETREFF_EXT adds the extended-topic service and names the area,
                // folder and register ID fields for their services. The register, folder and area
                // blocks below may add the same services again with other values.
                if (!String.IsNullOrEmpty(GetSafeFieldValue("BETREFF_EXT", nativeMask)))
                {
                    contextStrategies.SafeAdd(MaskSemanticExtendedTopic, "BETREFF_EXT");
                    contextStrategies.SafeAdd(MaskSemanticArea, "ARP_BEREICH_ID");
                    contextStrategies.SafeAdd(MaskSemanticFolder, "ARP_ORDNER_ID");
                    contextStrategies.SafeAdd(MaskSemanticRegister, "ARP_REGISTER_ID");
                }

                // Each of these may write its ID field into the mask. The blocks then run in
                // register, folder, area order: a register context names the folder and area ID
                // fields, while an area context passes empty strings downward.
                var registerContext = PrepareRegisterContext(nativeMask);
                var folderContext = PrepareFolderContext(nativeMask);
                var areaContext = PrepareAreaContext(nativeMask);

                if (!string.IsNullOrEmpty(registerContext))
                {
                    contextStrategies.SafeAdd(MaskSemanticRegister, registerContext);
                    contextStrategies.SafeAdd(MaskSemanticFolder, "ARP_ORDNER_ID");
                    contextStrategies.SafeAdd(MaskSemanticArea, "ARP_BEREICH_ID");
                }

                // A folder context names the area ID field for the area service and gives the
                // register service an empty string.
                if (!string.IsNullOrEmpty(folderContext))
                {
                    contextStrategies.SafeAdd(MaskSemanticFolder, folderContext);
                    contextStrategies.SafeAdd(MaskSemanticArea, "ARP_BEREICH_ID");
                    contextStrategies.SafeAdd(MaskSemanticRegister, String.Empty);
                }

                if (!string.IsNullOrEmpty(areaContext))
                {
                    // An area context gives the folder and register services empty strings.
                    contextStrategies.SafeAdd(MaskSemanticArea, areaContext);
                    contextStrategies.SafeAdd(MaskSemanticFolder, String.Empty);
                    contextStrategies.SafeAdd(MaskSemanticRegister, String.Empty);
                }
                //Präfix auf Kategorie
                if (!String.IsNullOrEmpty(GetSafeFieldValue("BETREFF_EXT", nativeMask)))
                {
                    // The format-rule service is added last and receives BETREFF_EXT, the same
                    // field that triggered the extended-topic block above.
                    contextStrategies.SafeAdd(MasKSemanticFormatRule, "BETREFF_EXT");
                }
            }

            // Empty when nativeMask is null or no context was found; Execute then runs no service.
            return contextStrategies;
        }
        private string PrepareAreaContext(IMask nativeMask)
        {
            // Returns the field name that carries the area context, or empty. An entered
            // ARP_BEREICH_ID wins; otherwise ARP_BEREICH_BEZ is looked up by the area's
            // Description.
            if (!string.IsNullOrEmpty(GetSafeFieldValue("ARP_BEREICH_ID", nativeMask)))
            {
                return "ARP_BEREICH_ID";
            }

            var areaName = GetSafeFieldValue("ARP_BEREICH_BEZ", nativeMask);
            if (!string.IsNullOrEmpty(areaName))
            {
                var dataModelAccessService = DmsServiceProvider.GetService<IDmsDataModelAccessService>();
                if (dataModelAccessService != null)
                {
                    var dataModelAccess = dataModelAccessService.AsDataModelAccess<IArea>();
                    if (dataModelAccess != null)
                    {
                        // Only records with SysIndexState below 65000 are matched. When several
                        // share the description, the first one returned is taken.
                        var area = dataModelAccess.Read(a => a.Description == areaName && a.SysIndexState < 65000).FirstOrDefault();

                        // An identifier of zero or less counts as not found. Example: an area with
                        // Identifier 12 writes "12" into ARP_BEREICH_ID and the method returns
                        // "ARP_BEREICH_ID", the same as for an entered ID.
                        if (area != null && area.Identifier > 0)
                        {
                            SetFieldByName("ARP_BEREICH_ID", nativeMask, Convert.ToString(area.Identifier));

                            return "ARP_BEREICH_ID";
                        }
                    }
                }
            }

            // Empty when no name was entered, a service or data access is missing, or no usable
            // record matched.
            return string.Empty;
        }

        private string PrepareFolderContext(IMask nativeMask)
        {
            // Follows the same scheme as PrepareAreaContext, except that folders are matched on
            // Name rather than Description.
            if (!string.IsNullOrEmpty(GetSafeFieldValue("ARP_ORDNER_ID", nativeMask)))
            {
                return "ARP_ORDNER_ID";
            }

            var folderName = GetSafeFieldValue("ARP_ORDNER_BEZ", nativeMask);
            if (!string.IsNullOrEmpty(folderName))
            {
                var dataModelAccessService = DmsServiceProvider.GetService<IDmsDataModelAccessService>();
                if (dataModelAccessService != null)
                {
                    var dataModelAccess = dataModelAccessService.AsDataModelAccess<IFolder>();
                    if (dataModelAccess != null)
                    {
                        var folder = dataModelAccess.Read(f => f.Name == folderName && f.SysIndexState < 65000).FirstOrDefault();

                        // Example: a folder with Identifier 7 sets ARP_ORDNER_ID to "7". The
                        // returned name is the ID field, so GetNecessaryActions treats a looked-up
                        // ID like an entered one.
                        if (folder != null && folder.Identifier > 0)
                        {
                            SetFieldByName("ARP_ORDNER_ID", nativeMask, Convert.ToString(folder.Identifier));

                            return "ARP_ORDNER_ID";
                        }
                    }
                }
            }

            return string.Empty;
        }

        private string PrepareRegisterContext(IMask nativeMask)
        {
            // Follows the folder scheme: an entered ARP_REGISTER_ID wins, otherwise
            // ARP_REGISTER_BEZ is matched on the register's Name.
            if (!string.IsNullOrEmpty(GetSafeFieldValue("ARP_REGISTER_ID", nativeMask)))
            {
                return "ARP_REGISTER_ID";
            }

            var regiswterName = GetSafeFieldValue("ARP_REGISTER_BEZ", nativeMask);
            if (!string.IsNullOrEmpty(regiswterName))
            {
                var dataModelAccessService = DmsServiceProvider.GetService<IDmsDataModelAccessService>();
                if (dataModelAccessService != null)
                {
                    var dataModelAccess = dataModelAccessService.AsDataModelAccess<IRegister>();
                    if (dataModelAccess != null)
                    {
                        var register = dataModelAccess.Read(r => r.Name == regiswterName && r.SysIndexState < 65000).FirstOrDefault();

                        if (register != null && register.Identifier > 0)
                        {
                            SetFieldByName("ARP_REGISTER_ID", nativeMask, Convert.ToString(register.Identifier));

                            return "ARP_REGISTER_ID";
                        }
                    }
                }
            }

            return string.Empty;
        }

        private string PrepareClientContext(IMask nativeMask)
        {
            // Checks in this order: MANDANT_ID, TMP_MANDANT_ID, a lookup by MANDANT_NR, then a
            // lookup by MANDANT_BEZ. The returned name tells which of these anchored the client.
            if (!string.IsNullOrEmpty(GetSafeFieldValue("MANDANT_ID", nativeMask)))
            {
                return "MANDANT_ID";
            }

            if (!string.IsNullOrEmpty(GetSafeFieldValue("TMP_MANDANT_ID", nativeMask)))
            {
                return "TMP_MANDANT_ID";
            }

            var clientNumber = GetSafeFieldValue("MANDANT_NR", nativeMask);
            if (!string.IsNullOrEmpty(clientNumber))
            {
                var dataModelAccessService = DmsServiceProvider.GetService<IDmsDataModelAccessService>();
                if (dataModelAccessService != null)
                {
                    var dataModelAccess = dataModelAccessService.AsDataModelAccess<IClient>();
                    if (dataModelAccess != null)
                    {
                        var client = dataModelAccess.Read(c => c.Number == clientNumber && c.SysIndexState < 65000).FirstOrDefault();

                        // A match by number writes its Identifier into MANDANT_ID but returns
                        // "MANDANT_NR", so the client service gets the number field's name.
                        // Example: MANDANT_NR "100" matching a client with Identifier "A1" sets
                        // MANDANT_ID to "A1" and returns "MANDANT_NR".
                        if (client != null && !string.IsNullOrEmpty(client.Identifier))
                        {
                            SetFieldByName("MANDANT_ID", nativeMask, client.Identifier);

                            return "MANDANT_NR";
                        }
                    }
                }
            }

            // Reached when no number was entered or the number lookup failed. A name match writes
            // TMP_MANDANT_ID, not MANDANT_ID, and returns "MANDANT_BEZ".
            var clientName = GetSafeFieldValue("MANDANT_BEZ", nativeMask);
            if (!string.IsNullOrEmpty(clientName))
            {
                var dataModelAccessService = DmsServiceProvider.GetService<IDmsDataModelAccessService>();
                if (dataModelAccessService != null)
                {
                    var dataModelAccess = dataModelAccessService.AsDataModelAccess<IClient>();
                    if (dataModelAccess != null)
                    {
                        var client = dataModelAccess.Read(c => c.Name == clientName && c.SysIndexState < 65000).FirstOrDefault();

                        if (client != null && !string.IsNullOrEmpty(client.Identifier))
                        {
                            SetFieldByName("TMP_MANDANT_ID", nativeMask, client.Identifier);

                            return "MANDANT_BEZ";
                        }
                    }
                }
            }

            return string.Empty;
        }

        private string PrepareOrderContext(IMask nativeMask)
        {

            // Checks in this order: AUFTRAG_AJ_NR, TMP_AUFTRAG_AJ_NR, then a lookup of AUFTRAG_BEZ
            // by the order's Name.
            if (!string.IsNullOrEmpty(GetSafeFieldValue("AUFTRAG_AJ_NR", nativeMask)))
            {
                return "AUFTRAG_AJ_NR";
            }

            if (!string.IsNullOrEmpty(GetSafeFieldValue("TMP_AUFTRAG_AJ_NR", nativeMask)))
            {
                return "TMP_AUFTRAG_AJ_NR";
            }

            var orderName = GetSafeFieldValue("AUFTRAG_BEZ", nativeMask);
            if (!string.IsNullOrEmpty(orderName))
            {
                var dataModelAccessService = DmsServiceProvider.GetService<IDmsDataModelAccessService>();
                if (dataModelAccessService != null)
                {
                    var dataModelAccess = dataModelAccessService.AsDataModelAccess<IOrder>();
                    if (dataModelAccess != null)
                    {
                        var order = dataModelAccess.Read(o => o.Name == orderName && o.SysIndexState < 65000).FirstOrDefault();

                        // An order without a YearNumber counts as not found. A match stores
                        // YearNumber in TMP_AUFTRAG_AJ_NR and returns "AUFTRAG_BEZ", not the field
                        // it wrote.
                        if (order != null && !string.IsNullOrEmpty(order.YearNumber))
                        {
                            SetFieldByName("TMP_AUFTRAG_AJ_NR", nativeMask, order.YearNumber);

                            return "AUFTRAG_BEZ";
                        }
                    }
                }
            }

            return string.Empty;
        }

        private string PrepareLawFileContext(IMask nativeMask)
        {
            // Checks in this order: RA_AKTEN_NR, TMP_RA_AKTEN_NR, then a case file whose reference
            // Rubrum equals RA_RUBRUM.
            if (!string.IsNullOrEmpty(GetSafeFieldValue("RA_AKTEN_NR", nativeMask)))
            {
                return "RA_AKTEN_NR";
            }

            if (!string.IsNullOrEmpty(GetSafeFieldValue("TMP_RA_AKTEN_NR", nativeMask)))
            {
                return "TMP_RA_AKTEN_NR";
            }

            var lawfileRubrum = GetSafeFieldValue("RA_RUBRUM", nativeMask);
            if (!string.IsNullOrEmpty(lawfileRubrum))
            {
                var dataModelAccessService = DmsServiceProvider.GetService<IDmsDataModelAccessService>();
                if (dataModelAccessService != null)
                {
                    var dataModelAccess = dataModelAccessService.AsDataModelAccess<ICaseFile>();
                    if (dataModelAccess != null)
                    {
                        var casefile = dataModelAccess.Read(c => c.CaseFileReference.Rubrum == lawfileRubrum && c.SysIndexState < 65000).FirstOrDefault();

                        // A match stores the reference Number in TMP_RA_AKTEN_NR and returns
                        // "RA_RUBRUM". A null or empty number counts as not found.
                        if (casefile != null && !string.IsNullOrEmpty(casefile.CaseFileReference.Number))
                        {
                            SetFieldByName("TMP_RA_AKTEN_NR", nativeMask, casefile.CaseFileReference.Number);

                            return "RA_RUBRUM";
                        }
                    }
                }
            }

            return string.Empty;
        }

        private void ExecuteServicesByContext(IEnumerable<KeyValuePair<IMaskSemanticBase, string>> contextStrategies, IMask nativeMask)
        {
            // Each service is called once with its field name (or empty string) and the same mask
            // object, which already holds every identifier the Prepare methods wrote.
            foreach (var strategy in contextStrategies)
            {
                strategy.Key.Execute(strategy.Value, nativeMask);
            }
        }
    }
}
