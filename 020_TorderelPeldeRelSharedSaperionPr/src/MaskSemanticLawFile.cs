/*
 * Completes legal case file details on a form. ExecuteSemanticForMask takes a file number from
 * RA_AKTEN_NR, TMP_RA_AKTEN_NR or, when RA_RUBRUM is edited, from TMP_RA_AKTEN_NR. TMP_RA_AKTEN_NR
 * holds a copy of the last entered number. The file is looked up by its reference number, the two
 * clerks are resolved by employee number, and rubrum, client, order, register number and GUID are
 * written back. DeleteLawfileInfo clears the filled fields whenever input is empty, and both
 * persistence services are fetched on first use.
 */
using System;
using System.Linq;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.PeldeRel.Shared.Saperion.Data;
using Torderel.PeldeRel.Shared.Interfaces.Presentation;
using Torderel.PeldeRel.Shared.Saperion.LowLevel.Api;
using Torderel.PeldeRel.Shared.Saperion.Presentation.UtilityHelper;
using IMask = Torderel.PeldeRel.Shared.Saperion.IMask;

namespace Torderel.PeldeRel.Shared.Saperion.Presentation
{
    [DmsService(typeof(IMaskSemanticBase), Argument = "Lawfile_MaskSemantic")]
    public class MaskSemanticLawFile : MaskBaseService, IMaskSemanticBase
    {
        private ICaseFilePersistenceService _caseFilePersistenceService;
        private IUserSchemaPersistenceService _userSchemaPersistenceService;

        /// <summary>
        /// Fetched from the service provider only while the cached field is null.
        /// </summary>
        private ICaseFilePersistenceService CaseFilePersistenceService
        {
            get { return (_caseFilePersistenceService = _caseFilePersistenceService ?? DmsServiceProvider.GetService<ICaseFilePersistenceService>()); }
        }
        
        private IUserSchemaPersistenceService UserSchemaPersistenceService
        {
            get { return (_userSchemaPersistenceService = _userSchemaPersistenceService ?? DmsServiceProvider.GetService<IUserSchemaPersistenceService>()); }
        }
        
        /// <summary>
        /// Execution of a maskSemantic with an SaperionMask and optional with the name of a field
        /// </summary>
        /// <param name="sourceField"></param>
        /// <param name="nativeMask"></param>
        public void Execute(string sourceField, Saperion.IMask nativeMask)
        {
            var result = false;
            if (nativeMask != null)
            {
                result = ExecuteSemanticForMask(sourceField, nativeMask);
            }
        }

        private bool ExecuteSemanticForMask(string sourceField, Saperion.IMask nativeMask)
        {
            var result = false;
            var lawfileNumber = string.Empty;
            // Because of the using block, the scope is also closed on the early returns inside it.
            using (var scope = DmsRecorder.RecordScope(Reasons.ProcessingForeignSoftware, OpCodes.MaskSemanticsModule.ExecuteSemanticForMaskByLawfile, "{0} | {1}", "Entering Execution of Masksemantic for Lawfile - control: ", string.IsNullOrEmpty(sourceField) ? "<null or empty>" : sourceField))
            {
                // An empty source field clears all file fields and counts as success.
                if (string.IsNullOrEmpty(sourceField))
                {
                    DeleteLawfileInfo(nativeMask);
                    return true;
                }

                if (sourceField == "RA_AKTEN_NR")
                {
                    lawfileNumber = GetSafeFieldValue("RA_AKTEN_NR", nativeMask);
                    scope.RecordInformation("sourceField {0} | has value {1}", sourceField, lawfileNumber);
                    if (string.IsNullOrEmpty(lawfileNumber))
                    {
                        DeleteLawfileInfo(nativeMask);
                        return false;
                    }

                    // InputFormatter normalizes the number using the LawFileNumber format. When
                    // the result differs, the formatted number replaces the user's input on the
                    // mask.
                    var formattedOrder = string.Format(new InputFormatter(), "{0:LawFileNumber}", lawfileNumber);
                    if (!string.Equals(lawfileNumber, formattedOrder))
                    {
                        lawfileNumber = formattedOrder;
                        SetFieldByName("RA_AKTEN_NR", nativeMask, lawfileNumber);
                        scope.RecordInformation("OrderId formatted | has value {0}", lawfileNumber);
                    }

                    // The number is copied to TMP_RA_AKTEN_NR, so a later RA_RUBRUM edit can
                    // restore it.
                    SetFieldByName("TMP_RA_AKTEN_NR", nativeMask, lawfileNumber);
                }

                if (sourceField == "RA_RUBRUM")
                {
                    var lawfileRubrum = GetSafeFieldValue("RA_RUBRUM", nativeMask);
                    scope.RecordInformation("sourceField {0} | has value {1}", sourceField, lawfileRubrum);
                    if (string.IsNullOrEmpty(lawfileRubrum))
                    {
                        DeleteLawfileInfo(nativeMask);
                        return false;
                    }
                    // The number comes from the copy kept in TMP_RA_AKTEN_NR and is written back
                    // to RA_AKTEN_NR before the lookup.
                    lawfileNumber = GetSafeFieldValue("TMP_RA_AKTEN_NR", nativeMask);
                    SetFieldByName("RA_AKTEN_NR", nativeMask, lawfileNumber);
                }

                if (sourceField == "TMP_RA_AKTEN_NR")
                {
                    lawfileNumber = GetSafeFieldValue("TMP_RA_AKTEN_NR", nativeMask);
                    scope.RecordInformation("sourceField {0} | has value {1}", sourceField, lawfileNumber);
                    if (string.IsNullOrEmpty(lawfileNumber))
                    {
                        DeleteLawfileInfo(nativeMask);
                        return false;
                    }
                    // Mirrors the copy back into the visible number field.
                    SetFieldByName("RA_AKTEN_NR", nativeMask, lawfileNumber);
                }

                // Any other source field leaves lawfileNumber empty, so the method returns false
                // without touching the mask.
                if (!string.IsNullOrEmpty(lawfileNumber))
                {
                    var lawfile = GetLawfileByNumber(lawfileNumber);

                    if (lawfile != null)
                    {
                        scope.RecordInformation("Lawfile found, executing semantic");
                        // After formatting, RA_AKTEN_NR holds lawfileNumber. If the stored
                        // reference number differs from that text, the file fields are cleared,
                        // and the writes below still run.
                        if (sourceField == "RA_AKTEN_NR" && !string.Equals(lawfile.CaseFileReference.Number, GetSafeFieldValue("RA_AKTEN_NR", nativeMask)))
                        {
                            scope.RecordInformation("Data from Database (Lawfile Number) does not correspond to maskinformation - clearing lawfile");
                            DeleteLawfileInfo(nativeMask);
                        }

                        // A rubrum on the mask that differs from the stored rubrum also clears the
                        // fields before they are refilled below.
                        if (sourceField == "RA_RUBRUM" && !string.Equals(lawfile.CaseFileReference.Rubrum, GetSafeFieldValue("RA_RUBRUM", nativeMask)))
                        {
                            scope.RecordInformation("Data from Database (Rubrum) does not correspond to maskinformation - clearing lawfile");
                            DeleteLawfileInfo(nativeMask);
                            SetFieldByName("RA_AKTEN_NR", nativeMask, lawfileNumber);
                            SetFieldByName("TMP_RA_AKTEN_NR", nativeMask, lawfileNumber);
                        }

                        scope.RecordInformation("Setting various lawfile information");
                        // GetUserByClerkNumber returns null for a missing number, and that clerk
                        // field is then left unchanged.
                        var accountingClerk = GetUserByClerkNumber(lawfile.AccountingClerkNumber);
                        var partnerClerk = GetUserByClerkNumber(lawfile.PartnerNumber);

                        // The result starts at true and stays true only if every following write
                        // succeeds.
                        result = true;
                        
                        if (accountingClerk != null)
                        {
                            result &= SetFieldByName("RA_SB", nativeMask, accountingClerk.LongName);
                        }

                        if (partnerClerk != null)
                        {
                            result &= SetFieldByName("RA_PARTNER", nativeMask, partnerClerk.LongName);
                        }

                        result &= SetFieldByName("RA_RUBRUM", nativeMask, lawfile.CaseFileReference.Rubrum);
                        result &= SetFieldByName("MANDANT_ID", nativeMask, lawfile.Client.Identifier);
                        result &= SetFieldByName("AUFTRAG_AJ_NR", nativeMask, lawfile.Order.YearNumber);
                        result &= SetFieldByName("RA_REGISTER_NR", nativeMask, lawfile.CaseFileReference.RegisterNumber);
                        result &= SetFieldByName("RA_AKTEN_GUID", nativeMask, lawfile.Guid);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Clears all SaperionFields that get filled
        /// </summary>
        /// <param name="nativeMask"></param>
        private void DeleteLawfileInfo(Saperion.IMask nativeMask)
        {
            // MANDANT_ID and AUFTRAG_AJ_NR are not among the cleared fields, so they keep their
            // last values.
            DmsRecorder.Record(Reasons.ProcessingForeignSoftware, OpCodes.MaskSemanticsModule.DeleteLawfileInfo, "Deleting Lawfile Information");
            SetFieldByName("RA_AKTEN_NR", nativeMask, string.Empty);
            SetFieldByName("RA_SB", nativeMask, string.Empty);
            SetFieldByName("RA_RUBRUM", nativeMask, string.Empty);
            SetFieldByName("TMP_RA_AKTEN_NR", nativeMask, string.Empty);
            SetFieldByName("RA_PARTNER", nativeMask, string.Empty);
            SetFieldByName("RA_REGISTER_NR", nativeMask, string.Empty);
            SetFieldByName("RA_AKTEN_GUID", nativeMask, string.Empty);
        }

        private ICaseFile GetLawfileByNumber(string lawfileNumber)
        {
            DmsRecorder.Record(Reasons.ProcessingForeignSoftware, OpCodes.MaskSemanticsModule.GetLawfileById, "Reading lawfile for lawfile number {0}", Convert.ToString(lawfileNumber));
            
            // Matches on the case file reference number exactly as passed in, which is the
            // formatted form when it comes from RA_AKTEN_NR.
            return CaseFilePersistenceService.GetCaseFile(cf => cf.CaseFileReference.Number == lawfileNumber);
        }

        private IUserSchema GetUserByClerkNumber(int? clerkNumber)
        {
            // Convert.ToString turns a null int? into an empty string, so no user is looked up. A
            // number such as 42 becomes "42" and is compared with EmployeeNumber as text.
            var strClerkNumber = Convert.ToString(clerkNumber);
            DmsRecorder.Record(Reasons.ProcessingForeignSoftware, OpCodes.MaskSemanticsModule.GetUserByClerkNumber, "Reading clerk for lawfile with number {0}", Convert.ToString(clerkNumber));
            if (!string.IsNullOrEmpty(strClerkNumber))
            {
                return UserSchemaPersistenceService.GetUser(oc => oc.EmployeeNumber == strClerkNumber);
            }
            return null;
        }
    }
}
