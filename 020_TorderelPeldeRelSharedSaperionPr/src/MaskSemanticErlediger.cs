/*
 * Fills the responsible-employee field (ERLEDIGUNG_BEZ) on an indexing mask. It compares the
 * mask's current field values with the values saved in the mask state object, or reads the
 * workflow context, and picks a change reason. It then walks a fallback chain: law file, then
 * order, then EO classic filing folder or client, then the logged-in user. Each step reads master
 * data through lazily resolved persistence services and writes names back with SetFieldByName. The
 * context container is set by the caller before each PerformErledigerSemantic call and is always
 * cleared when that call ends.
 */
using System;
using System.Linq.Expressions;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Presentation;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.PeldeRel.Shared.Saperion;
using ChangeReason = Torderel.PeldeRel.Shared.Saperion.Presentation.GlobalConstants.ChangeReason;
using NullOrEmptyUnawareString = Torderel.PeldeRel.Shared.Saperion.Presentation.UtilityHelper.NullOrEmptyUnawareString;

namespace Torderel.PeldeRel.Shared.Saperion.Presentation
{
  /// <summary>
  /// Registered as the IMaskSemanticErlediger service. It holds per-call state in ContextContainer,
  /// so one PerformErledigerSemantic run must finish before the next context is set.
  /// </summary>
  [DmsService(typeof (IMaskSemanticErlediger))]
  public class MaskSemanticErlediger : MaskBaseService, IMaskSemanticErlediger
  {
    /// <summary>
    /// Backing fields for the lazily resolved service properties below; each stays null until its
    /// property is first read, then keeps the resolved instance.
    /// </summary>
    private IClientPersistenceService _clientPersistenceService;
    private IUserSchemaPersistenceService _userSchemaPersistenceService;
    private IOrderPersistenceService _orderPersistenceService;
    private ICaseFilePersistenceService _caseFilePersistenceService;
    private IConfigurationService _configurationService;

    private IClientPersistenceService ClientPersistenceService
    {
      get
      {
        // Resolves the service from DmsServiceProvider on first access and caches it, so later
        // lookups reuse the same instance.
        return _clientPersistenceService ??
               (_clientPersistenceService = DmsServiceProvider.GetService<IClientPersistenceService>());
      }
    }

    private IUserSchemaPersistenceService UserSchemaPersistenceService
    {
      get
      {
        return _userSchemaPersistenceService ??
               (_userSchemaPersistenceService = DmsServiceProvider.GetService<IUserSchemaPersistenceService>());
      }
    }

    private IOrderPersistenceService OrderPersistenceService
    {
      get
      {
        return _orderPersistenceService ??
               (_orderPersistenceService = DmsServiceProvider.GetService<IOrderPersistenceService>());
      }
    }

    private ICaseFilePersistenceService CaseFilePersistenceService
    {
      get
      {
        return _caseFilePersistenceService ??
               (_caseFilePersistenceService = DmsServiceProvider.GetService<ICaseFilePersistenceService>());
      }
    }

    private IConfigurationService ConfigurationService
    {
      get { return _configurationService ?? (_configurationService = DmsServiceProvider.GetService<IConfigurationService>()); }
    }

    #region IMaskSemanticErlediger Members

    public void PerformErledigerSemantic(object saperionMask, int currentControlId)
    {
      // The recorder scope spans the whole run; a null mask is logged as "<null>" so that building
      // the scope message cannot throw.
      using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Essential, OpCodes.MaskSemanticsModule.PerformErledigerSemantic,
                                                            "{0} | {1}", saperionMask != null ? saperionMask.ToString() : "<null>", currentControlId))
      {
        try
        {
          if (saperionMask != null)
          {
            // Converts the incoming mask object into the IMask abstraction, using the low-level
            // Mask type as the source type.
            IMask nativeMask = ToNative<IMask>(typeof (Torderel.PeldeRel.Shared.Saperion.LowLevel.Api.Mask), saperionMask);
            IControl nativeControl = GetControlFromId(nativeMask, currentControlId);

            // A mask whose state object reports a responsible-employee preset is left untouched.
            // This return is inside the try, so the finally block still clears the context.
            if (MaskHasErledigerVorbelegung(nativeControl))
              return;

            if (nativeMask != null && nativeControl != null)
            {
              // && binds tighter than ||, so a known application context skips the relevance check
              // entirely. Without such a context, the control must be one of the watched fields,
              // or some watched value must have changed.
              if (ContextContainer != null && ContextContainer.Application != ApplicationContext.Unknown ||
                  IsErledigerSemanticRelevant(nativeMask, nativeControl))
              {
                // The change reason is computed here again even when the relevance check already
                // computed it; both calls read the same state object and fields.
                ChangeReason typeChanged = GetNecessaryAction(nativeMask, nativeControl);

                if (typeChanged != ChangeReason.None)
                {
                  bool success = SetErledigerByFieldType(typeChanged, nativeMask);

                  DmsRecorder.Record(Reasons.Detail, OpCodes.MaskSemanticsModule.PerformErledigerSemantic,
                                     "Setting the 'Erlediger' was a success overall: {0}", success);
                }
              }
              else
              {
                scope.RecordInformation("Erlediger-semantic NOT relevant!");
              }
            }
            else
            {
              DmsRecorder.RecordWarning(Reasons.Essential, OpCodes.MaskSemanticsModule.PerformErledigerSemantic, null,
                                        "mask or control is <null>!");
            }
          }
          else
          {
            DmsRecorder.RecordWarning(Reasons.Essential, OpCodes.MaskSemanticsModule.PerformErledigerSemantic, null,
                                      "Saperion-mask is <null>!");
          }
        }
        catch (Exception ex)
        {
          DmsRecorder.RecordError(OpCodes.MaskSemanticsModule.PerformErledigerSemantic, ex);
        }
        finally
        {
          // The context is only valid for a single run. Clearing it here means a stale workflow
          // context cannot drive the next call.
          ContextContainer = null;
        }
      }
    }

    /// <summary>
    /// Must be called before each PerformErledigerSemantic, because that method resets the context
    /// to null when it finishes.
    /// </summary>
    public void SetContextContainer(IContextContainer contextContainer)
    {
      ContextContainer = contextContainer;
    }

    /// <summary>
    /// Returns true only when the mask has an ERLEDIGUNG_BEZ control and the meta-information
    /// service reports a preset for this mask; otherwise it returns false.
    /// </summary>
    public bool CheckErledigerFormatRule(IMask nativeMask)
    {
      try
      {
        IControl nativeControl = FindControlByName(nativeMask, "ERLEDIGUNG_BEZ");
        bool result = false;
        if (nativeControl != null)
        {
          IResponsibleEmployeeFieldMetaInformation responsibleEmployeeFieldMetaInformation = DmsServiceProvider.GetService<IResponsibleEmployeeFieldMetaInformation>();
          // The meta-information service is resolved on every call instead of being cached like
          // the persistence services.
          if (responsibleEmployeeFieldMetaInformation.ResponsibleEmployeeHasPreset(nativeMask))
          {
            result = true;
          }
        }
        return result;
      }
      catch (Exception exception)
      {
        DmsRecorder.RecordError(OpCodes.MaskSemanticsModule.CheckErledigerFormatRule, exception);
        // Unlike PerformErledigerSemantic, this method records the error and then rethrows it to
        // the caller.
        throw;
      }
    }

    #endregion

    /// <summary>
    /// Set by SetContextContainer, read by GetNecessaryAction and the fixed-value step, and cleared
    /// after every run.
    /// </summary>
    private IContextContainer ContextContainer { get; set; }

    /// <summary>
    /// Runs a cascade in which each step may rewrite type to hand over to the next one. Example:
    /// InitializeWithData becomes Lawfile. With no law-file number it becomes Assignment on EO
    /// comfort, or EoClassicFiling otherwise. A missing order employee then turns it into Client. A
    /// client without mandate responsibility turns it into User, which writes the logged-in user's
    /// long name. Returns whether the last write succeeded.
    /// </summary>
    private bool SetErledigerByFieldType(ChangeReason type, IMask nativeMask)
    {
      bool success = false;

      try
      {
        // When the fixed value cannot be written, success stays false and type matches none of the
        // later branches, so only the final user fallback applies.
        if (type == ChangeReason.InitializeWithFixedValue)
        {
          success = SetResponsibleEmployeeForInitilazationWithFixedValue(nativeMask);
        }

        // Auto-naming initialization starts the full lookup chain at the law file.
        if (type == ChangeReason.InitializeWithData)
        {
          type = ChangeReason.Lawfile;
        }

        // The success checks in this and the following branches keep an earlier successful step
        // from being overwritten.
        if (type == ChangeReason.Lawfile)
        {
          if (!success)
          {
            type = SetResponsibleEmployeeForLawfile(nativeMask, ref success, type);
          }
        }

        if (type == ChangeReason.Assignment)
        {
          if (!success)
          {
            type = SetResponsibleEmployeeForAssignment(nativeMask, ref success, type);
          }
        }

        // EoClassicFiling and Client share one branch: the folder-based lookup is tried first, and
        // the client's mandate responsibility is the fallback.
        if (type == ChangeReason.Client || type == ChangeReason.EoClassicFiling)
        {
          if (!success)
          {
            string clientId = GetSafeFieldValue("MANDANT_ID", nativeMask);
            string folderName = GetSafeFieldValue("ARP_ORDNER_BEZ", nativeMask);
            string departmentName = GetSafeFieldValue("ARP_BEREICH_BEZ", nativeMask);
            string responsibleEmployee = string.Empty;

            if(!string.IsNullOrEmpty(clientId))
            {
              IClient client = ClientPersistenceService.GetClientById(clientId);
              // The folder lookup runs only when a folder or department name is present, the
              // system is not EO comfort, and the client record exists.
              if (!((string.IsNullOrEmpty(folderName) && string.IsNullOrEmpty(departmentName)) || (ConfigurationService.IsMasterDataSystemEoComfort() || client == null)))
              {
                responsibleEmployee = SetResponsibleEmployeeForEoClassicClient(nativeMask, folderName, responsibleEmployee, client, ref success);
              }
              
              // An empty result means no folder rule matched, so the client's mandate
              // responsibility is tried next. A non-empty name whose write failed skips this step
              // and falls to the user fallback.
              if (string.IsNullOrEmpty(responsibleEmployee))
              {
                type = SetResponsibleEmployeeForClient(nativeMask, clientId, ref success, type);
              }
            }
            else
            {
              // Without a client id there is nothing to look up, so control goes straight to the
              // user fallback.
              type = ChangeReason.User;
            }
          }
        }

        // Also catches every earlier step that ended without a successful write, for any type.
        if (type == ChangeReason.User || !success)
        {
          success = SetResponsibleEmployeeForUser(nativeMask, success);
        }

        return success;
      }
      catch (Exception exception)
      {
        // Logs the error and returns whatever success value had been reached before the exception.
        DmsRecorder.RecordError(OpCodes.MaskSemanticsModule.SetErledigerByFieldType, exception);
        return success;
      }
    }

    /// <summary>
    /// Maps the DMS login name to the user schema's long name and writes it. When the application,
    /// the login name or the long name is missing, the incoming success value is returned
    /// unchanged.
    /// </summary>
    private bool SetResponsibleEmployeeForUser(IMask nativeMask, bool success)
    {
      ISaperionApplication saperionApplication = DmsServiceProvider.GetService<ISaperionApplication>();
      if (saperionApplication != null && !string.IsNullOrEmpty(saperionApplication.UserName))
      {
        string torderelUserName = GetTorderelUserNameByDmsUser(saperionApplication.UserName);
        if (!string.IsNullOrEmpty(torderelUserName))
        {
          DmsRecorder.Record(Reasons.Detail, OpCodes.MaskSemanticsModule.SetErledigerByFieldType, "'Erlediger' as 'User' found named '{0}'", torderelUserName);
          success = SetFieldByName("ERLEDIGUNG_BEZ", nativeMask, torderelUserName);
          DmsRecorder.Record(Reasons.Detail, OpCodes.MaskSemanticsModule.SetErledigerByFieldType, "Changing the value was a success: {0}", success);
        }
      }
      return success;
    }

    /// <summary>
    /// Writes the client's mandate responsibility into both ERLEDIGUNG_BEZ and MANDANT_VERANTW. If
    /// no responsibility exists, it returns User so the caller falls back to the logged-in user.
    /// </summary>
    private ChangeReason SetResponsibleEmployeeForClient(IMask nativeMask, string clientId, ref bool success, ChangeReason reason)
    {
      ChangeReason type = reason;
      string employee = GetErledigerByclientId(clientId);
      if (!string.IsNullOrEmpty(employee))
      {
        DmsRecorder.Record(Reasons.Detail, OpCodes.MaskSemanticsModule.SetErledigerByFieldType, "'Erlediger' for 'Client' found named '{0}'", employee);
        // && short-circuits, so MANDANT_VERANTW is written only after ERLEDIGUNG_BEZ succeeds.
        // success is true only if both writes succeed.
        success = SetFieldByName("ERLEDIGUNG_BEZ", nativeMask, employee) && SetFieldByName("MANDANT_VERANTW", nativeMask, employee);
        DmsRecorder.Record(Reasons.Detail, OpCodes.MaskSemanticsModule.SetErledigerByFieldType, "Changing the values was a success: {0}", success);
      }
      else
      {
        DmsRecorder.Record(Reasons.Detail, OpCodes.MaskSemanticsModule.SetErledigerByFieldType, "No 'Erlediger' found for 'Client' - going for 'User'");
        type = ChangeReason.User;
      }
      return type;
    }

    /// <summary>
    /// Chooses a competence field of the client from keywords in the folder name, ignoring case; a
    /// later match overrides an earlier one. Example: a folder named "Lohnsteuer" matches LOHN and
    /// then STEUER, so CompetenceTaxDeclaration wins. The name is written only when non-empty, and
    /// that name is returned.
    /// </summary>
    private string SetResponsibleEmployeeForEoClassicClient(IMask nativeMask, string folderName, string responsibleEmployee, IClient client, ref bool success)
    {
      if (folderName.ToUpper().Contains("LOHN"))
      {
        responsibleEmployee = client.CompetenceWageAccounting;
      }

      if (folderName.ToUpper().Contains("FINANZ") || folderName.ToUpper().Contains("FIBU"))
      {
        responsibleEmployee = client.CompetenceAccounting;
      }

      if (folderName.ToUpper().Contains("ABSCHL"))
      {
        responsibleEmployee = client.CompetenceAnnualAccounts;
      }

      if (folderName.ToUpper().Contains("STEUER"))
      {
        responsibleEmployee = client.CompetenceTaxDeclaration;
      }

      if (folderName.ToUpper().Contains("BERATUNG"))
      {
        responsibleEmployee = client.CompetenceBusinessCounselling;
      }

      if (folderName.ToUpper().Contains("RECHT"))
      {
        responsibleEmployee = client.CompetenceLegalCounselling;
      }

      // The department-id rule is applied only when no folder keyword produced a name.
      if (string.IsNullOrEmpty(responsibleEmployee))
      {
        string departmentId = GetSafeFieldValue("ARP_BEREICH_ID", nativeMask);
        if (departmentId == "51")
        {
          responsibleEmployee = client.CompetenceFinancialAudit;
        }
      }

      if (!string.IsNullOrEmpty(responsibleEmployee))
      {
        DmsRecorder.Record(Reasons.Detail, OpCodes.MaskSemanticsModule.SetErledigerByFieldType, "'Erlediger' for 'Folder' found named '{0}'", responsibleEmployee);
        success = SetFieldByName("ERLEDIGUNG_BEZ", nativeMask, responsibleEmployee);
        DmsRecorder.Record(Reasons.Detail, OpCodes.MaskSemanticsModule.SetErledigerByFieldType, "Changing the values was a success: {0}", success);
      }
      // The caller checks this return value, not success, to decide whether to try the client's
      // mandate responsibility.
      return responsibleEmployee;
    }

    /// <summary>
    /// Looks up the order by its AUFTRAG_AJ_NR year number and writes the order's responsible
    /// employee into ERLEDIGUNG_BEZ and AUFTRAG_VERANTW. A missing number or employee hands over to
    /// Client.
    /// </summary>
    private ChangeReason SetResponsibleEmployeeForAssignment(IMask nativeMask, ref bool success, ChangeReason reason)
    {
      ChangeReason type = reason;
      string assignmentId = GetSafeFieldValue("AUFTRAG_AJ_NR", nativeMask);
      string clientId = GetSafeFieldValue("MANDANT_ID", nativeMask);

      if (!string.IsNullOrEmpty(assignmentId))
      {
        string employee = GetErledigerByAuftragAjNr(assignmentId);

        if (!string.IsNullOrEmpty(employee))
        {
          DmsRecorder.Record(Reasons.Detail, OpCodes.MaskSemanticsModule.SetErledigerByFieldType, "'Erlediger' for 'Assignment' found named '{0}'", employee);
          // As in the client step, AUFTRAG_VERANTW is written only if the ERLEDIGUNG_BEZ write
          // succeeded.
          success = SetFieldByName("ERLEDIGUNG_BEZ", nativeMask, employee)
            && SetFieldByName("AUFTRAG_VERANTW", nativeMask, employee);
          DmsRecorder.Record(Reasons.Detail, OpCodes.MaskSemanticsModule.SetErledigerByFieldType, "Changing the values was a success: {0}", success);

          // After a found order, MANDANT_VERANTW also receives the client's mandate
          // responsibility. The result of that write is only logged and does not change success.
          if (!string.IsNullOrEmpty(clientId))
          {
            string employeeClient = GetErledigerByclientId(clientId);

            if (!string.IsNullOrEmpty(employeeClient))
            {
              DmsRecorder.Record(Reasons.Detail, OpCodes.MaskSemanticsModule.SetErledigerByFieldType, "'Erlediger' for 'Client' of the 'Assignment found' named '{0}'", employeeClient);
              bool successSset = SetFieldByName("MANDANT_VERANTW", nativeMask, employeeClient);
              DmsRecorder.Record(Reasons.Detail, OpCodes.MaskSemanticsModule.SetErledigerByFieldType, "Changing the value for the temporary field was a success: {0}", successSset);
            }
          }
        }
        else
        {
          DmsRecorder.Record(Reasons.Detail, OpCodes.MaskSemanticsModule.SetErledigerByFieldType, "No 'Erlediger' found for 'Assignment' - going for 'Client'");
          type = ChangeReason.Client;
        }
      }
      else
      {
        type = ChangeReason.Client;
      }
      return type;
    }

    /// <summary>
    /// Resolves the law file's clerk to a user long name and writes it. If no name is found, it
    /// hands over to Assignment on EO comfort systems and to EoClassicFiling otherwise.
    /// </summary>
    private ChangeReason SetResponsibleEmployeeForLawfile(IMask nativeMask, ref bool success, ChangeReason reason)
    {
      ChangeReason type = reason;
      string lawFileNumber = GetSafeFieldValue("RA_AKTEN_NR", nativeMask);
      if (!string.IsNullOrEmpty(lawFileNumber))
      {
        string employee = ConvertLawFileResponsibleEmployeeName(lawFileNumber);

        if (!string.IsNullOrEmpty(employee))
        {
          DmsRecorder.Record(Reasons.Detail, OpCodes.MaskSemanticsModule.SetErledigerByFieldType, "'Erlediger' for 'Lawfile' found named '{0}'", employee);
          success = SetFieldByName("ERLEDIGUNG_BEZ", nativeMask, employee);
          DmsRecorder.Record(Reasons.Detail, OpCodes.MaskSemanticsModule.SetErledigerByFieldType, "Changing the value was a success: {0}", success);
        }
        else
        {
          DmsRecorder.Record(Reasons.Detail, OpCodes.MaskSemanticsModule.SetErledigerByFieldType, "No 'Erlediger' found for 'Lawfile' - going for 'Assignment'");
          type = ConfigurationService.IsMasterDataSystemEoComfort() ? ChangeReason.Assignment : ChangeReason.EoClassicFiling;
        }
      }
      else
      {
        type = ConfigurationService.IsMasterDataSystemEoComfort() ? ChangeReason.Assignment : ChangeReason.EoClassicFiling;
      }
      return type;
    }

    /// <summary>
    /// Writes the responsible employee supplied by the workflow context. Without a context or value
    /// it writes an empty string, so the field is cleared rather than left as it was.
    /// </summary>
    private bool SetResponsibleEmployeeForInitilazationWithFixedValue(IMask nativeMask)
    {
      string employee = string.Empty;
      if (ContextContainer != null && !string.IsNullOrEmpty(ContextContainer.ResponsibleEmployee))
      {
        employee = ContextContainer.ResponsibleEmployee;
      }
      return SetFieldByName("ERLEDIGUNG_BEZ", nativeMask, employee);
    }

    /// <summary>
    /// Finds the user whose EmployeeNumber equals the given string and returns the long name, or an
    /// empty string if there is no match or no long name.
    /// </summary>
    private string GetPeldeRelUserNameByEmployeeNumber(string lawFileEmployeeNumber)
    {
      IUserSchema userSchema =
        UserSchemaPersistenceService.GetUser(u => u.EmployeeNumber == lawFileEmployeeNumber);

      if (userSchema != null && !string.IsNullOrEmpty(userSchema.LongName))
      {
        return userSchema.LongName;
      }

      return string.Empty;
    }

    /// <summary>
    /// Same lookup as above, but matched on LoginName; used for the logged-in user fallback.
    /// </summary>
    private string GetTorderelUserNameByDmsUser(string userName)
    {
      IUserSchema userSchema =
        UserSchemaPersistenceService.GetUser(u => u.LoginName == userName);

      if (userSchema != null && !string.IsNullOrEmpty(userSchema.LongName))
      {
        return userSchema.LongName;
      }

      return string.Empty;
    }

    /// <summary>
    /// Returns the client's CompetenceMandateResponsibility, or an empty string when the client is
    /// unknown or has none.
    /// </summary>
    private string GetErledigerByclientId(string clientId)
    {
      IClient client = ClientPersistenceService.GetClientById(clientId);

      if (client != null && !string.IsNullOrEmpty(client.CompetenceMandateResponsibility))
      {
        return client.CompetenceMandateResponsibility;
      }

      return string.Empty;
    }

    /// <summary>
    /// Matches the order whose YearNumber equals the AUFTRAG_AJ_NR field value and returns its
    /// ResponsibleEmployee, or an empty string.
    /// </summary>
    private string GetErledigerByAuftragAjNr(string auftragId)
    {
      IOrder order = OrderPersistenceService.GetOrder(o => o.YearNumber == auftragId);

      if (order != null && !string.IsNullOrEmpty(order.ResponsibleEmployee))
      {
        return order.ResponsibleEmployee;
      }

      return string.Empty;
    }

    /// <summary>
    /// Finds the case file by its reference number. It returns the accounting clerk number as a
    /// string, for example 1234 becomes "1234", or an empty string when there is no case file or
    /// the number is null.
    /// </summary>
    private string GetEmployeeNumberByLawfileNumber(string lawFileNumber)
    {
      ICaseFile caseFile = CaseFilePersistenceService.GetCaseFile(cf => cf.CaseFileReference.Number == lawFileNumber);

      if (caseFile != null)
      {
          if (caseFile.AccountingClerkNumber.HasValue)
          {
              return Convert.ToString(caseFile.AccountingClerkNumber);
          }
      }
      return string.Empty;
    }

    /// <summary>
    /// Two-step lookup: law-file number to clerk number, then clerk number to user long name. An
    /// empty string at either step gives an empty result.
    /// </summary>
    private string ConvertLawFileResponsibleEmployeeName(string aktenNumber)
    {
      string responsibleEmployee = string.Empty;

      string userId = GetEmployeeNumberByLawfileNumber(aktenNumber);
      if (!string.IsNullOrEmpty(userId))
      {
        responsibleEmployee = GetPeldeRelUserNameByEmployeeNumber(userId);
      }

      return responsibleEmployee;
    }

    /// <summary>
    /// Relevant when the current control is one of the watched fields, or when any watched value
    /// differs from its saved state.
    /// </summary>
    private bool IsErledigerSemanticRelevant(IMask nativeMask, IControl nativeControl)
    {
      if (CheckControlRelevant(nativeControl))
        return true;

      if (CheckControlValueChanged(nativeMask, nativeControl))
        return true;

      return false;
    }

    private bool CheckControlRelevant(IControl nativeControl)
    {
      bool result = false;

      if (nativeControl != null)
      {
        var name = nativeControl.Name;
        // Covers the client, order, law-file and folder-name controls, the same groups
        // GetNecessaryAction compares.
        if (name == "MANDANT_ID" || name == "MANDANT_BEZ" || name == "MANDANT_NR" || name == "AUFTRAG_AJ_NR"
            || name == "AUFTRAG_BEZ" || name == "RA_AKTEN_NR" || name == "RA_RUBRUM" || name == "ARP_ORDNER_BEZ")
        {
          result = true;
        }
      }

      return result;
    }

    /// <summary>
    /// Reduces GetNecessaryAction to a yes or no, so a workflow context or any changed watched
    /// field counts as a change.
    /// </summary>
    private bool CheckControlValueChanged(IMask nativeMask, IControl nativeControl)
    {
      bool result = false;

      ChangeReason reason = GetNecessaryAction(nativeMask, nativeControl);

      if (reason != ChangeReason.None)
        result = true;

      return result;
    }

    /// <summary>
    /// Picks one change reason in fixed priority: workflow context, then law file, then order, then
    /// EO classic folder, then client. The first group found to differ wins. With no state object
    /// for the control's window, the result is None.
    /// </summary>
    private ChangeReason GetNecessaryAction(IMask nativeMask, IControl nativeControl)
    {
      ChangeReason typeChanged = ChangeReason.None;
      // The saved field values live in the state object found through the control's window handle;
      // nativeControl must not be null here.
      IDmsMaskStateObject maskStateObject = GetStateObjectViaControl(nativeControl.HWnd);

      if (maskStateObject != null)
      {
        if (ContextContainer != null)
        {
          // Auto naming starts the full lookup chain, while assignment workflows use the fixed
          // employee carried by the context.
          if (ContextContainer.Workflow == WorkflowContext.IndexingWithAutoNaming) //initial auto naming
          {
            typeChanged = ChangeReason.InitializeWithData;
          }

          if (ContextContainer.Workflow == WorkflowContext.IndexingWithAssignment || ContextContainer.Workflow == WorkflowContext.IndexingWithAssignmentWithoutAutoNaming) //initialize with known person from the workflow
          {
            typeChanged = ChangeReason.InitializeWithFixedValue;
          }
        }

        // Each later check runs only while nothing has been detected yet. This keeps the priority
        // order, so a law-file change wins over a simultaneous client change.
        if (typeChanged == ChangeReason.None)
        {
          typeChanged = CheckChangeReasonLawfile(nativeMask, maskStateObject, typeChanged);
        }

        if (typeChanged == ChangeReason.None)
        {
          typeChanged = CheckChangeReasonAssignment(nativeMask, maskStateObject, typeChanged);
        }

        //EO classic section
        if (typeChanged == ChangeReason.None && IsEoClassicChangeAllowed(nativeMask))
        {
          // The folder comparison only runs on systems that are not EO comfort and when the
          // law-file number is empty.
          typeChanged = CheckChangeReasonEoClassicFIling(nativeMask, maskStateObject, typeChanged);
        }

        if (typeChanged == ChangeReason.None)
        {
          typeChanged = CheckChangeReasonClient(nativeMask, maskStateObject, typeChanged);
        }
      }

      return typeChanged;
    }

    /// <summary>
    /// Allowed only on systems that are not EO comfort, and then only when RA_AKTEN_NR is empty.
    /// The field is read only when the first condition holds.
    /// </summary>
    private bool IsEoClassicChangeAllowed(IMask nativeMask)
    {
      bool isAllowed = !ConfigurationService.IsMasterDataSystemEoComfort();

      if (isAllowed)
      {
        bool assumedLawFileFree = string.IsNullOrEmpty(GetSafeFieldValue("RA_AKTEN_NR", nativeMask));
        isAllowed &= assumedLawFileFree;
      }

      return isAllowed;
    }

    /// <summary>
    /// Returns Client when the client name, number or id differs from the saved state; otherwise it
    /// returns the incoming reason unchanged.
    /// </summary>
    private ChangeReason CheckChangeReasonClient(IMask nativeMask, IDmsMaskStateObject maskStateObject,
                                                 ChangeReason typeChanged)
    {
      NullOrEmptyUnawareString savedClientBezName = maskStateObject["MANDANT_BEZ"];
      NullOrEmptyUnawareString currentClientBezName = GetSafeFieldValue("MANDANT_BEZ", nativeMask);

      NullOrEmptyUnawareString savedClientNumber = maskStateObject["MANDANT_NR"];
      NullOrEmptyUnawareString currentClientNumber = GetSafeFieldValue("MANDANT_NR", nativeMask);

      NullOrEmptyUnawareString savedClientId = maskStateObject["MANDANT_ID"];
      NullOrEmptyUnawareString currentClientId = GetSafeFieldValue("MANDANT_ID", nativeMask);

      if (savedClientBezName != currentClientBezName || savedClientNumber != currentClientNumber || savedClientId != currentClientId)
      {
        typeChanged = ChangeReason.Client;
      }
      return typeChanged;
    }

    /// <summary>
    /// Compares folder id and name and department id and name against the saved state; any
    /// difference yields EoClassicFiling.
    /// </summary>
    private ChangeReason CheckChangeReasonEoClassicFIling(IMask nativeMask, IDmsMaskStateObject maskStateObject,
                                                          ChangeReason typeChanged)
    {
      NullOrEmptyUnawareString savedFolderId = maskStateObject["ARP_ORDNER_ID"];
      NullOrEmptyUnawareString currentFolderId = GetSafeFieldValue("ARP_ORDNER_ID", nativeMask);

      NullOrEmptyUnawareString savedFolderBezName = maskStateObject["ARP_ORDNER_BEZ"];
      NullOrEmptyUnawareString currentFolderBezName = GetSafeFieldValue("ARP_ORDNER_BEZ", nativeMask);

      NullOrEmptyUnawareString savedDepartmentBezName = maskStateObject["ARP_BEREICH_BEZ"];
      NullOrEmptyUnawareString currentDepartmentBezName = GetSafeFieldValue("ARP_BEREICH_BEZ", nativeMask);
      NullOrEmptyUnawareString savedDepartmentId = maskStateObject["ARP_BEREICH_ID"];
      NullOrEmptyUnawareString currentDepartmentId = GetSafeFieldValue("ARP_BEREICH_ID", nativeMask);

      if (savedFolderBezName != currentFolderBezName || savedFolderId != currentFolderId || savedDepartmentId != currentDepartmentId ||
          savedDepartmentBezName != currentDepartmentBezName)
      {
        typeChanged = ChangeReason.EoClassicFiling;
      }
      return typeChanged;
    }

    /// <summary>
    /// Compares the order name and year number; any difference yields Assignment.
    /// </summary>
    private ChangeReason CheckChangeReasonAssignment(IMask nativeMask, IDmsMaskStateObject maskStateObject,
                                                     ChangeReason typeChanged)
    {
      NullOrEmptyUnawareString savedAssignmentBezName = maskStateObject["AUFTRAG_BEZ"];
      NullOrEmptyUnawareString currentAssignmentBezName = GetSafeFieldValue("AUFTRAG_BEZ", nativeMask);

      NullOrEmptyUnawareString savedAssignmentYearId = maskStateObject["AUFTRAG_AJ_NR"];
      NullOrEmptyUnawareString currentAssignmentYearId = GetSafeFieldValue("AUFTRAG_AJ_NR", nativeMask);

      if (savedAssignmentBezName != currentAssignmentBezName || savedAssignmentYearId != currentAssignmentYearId)
      {
        typeChanged = ChangeReason.Assignment;
      }
      return typeChanged;
    }

    /// <summary>
    /// Compares the law-file number and rubrum; any difference yields Lawfile.
    /// </summary>
    private ChangeReason CheckChangeReasonLawfile(IMask nativeMask, IDmsMaskStateObject maskStateObject,
                                                  ChangeReason typeChanged)
    {
      NullOrEmptyUnawareString savedLawFileNumber = maskStateObject["RA_AKTEN_NR"];
      NullOrEmptyUnawareString currentLawFileNumber = GetSafeFieldValue("RA_AKTEN_NR", nativeMask);

      NullOrEmptyUnawareString savedLawFileRubrum = maskStateObject["RA_RUBRUM"];
      NullOrEmptyUnawareString currentLawFileRubrum = GetSafeFieldValue("RA_RUBRUM", nativeMask);

      if (savedLawFileNumber != currentLawFileNumber || savedLawFileRubrum != currentLawFileRubrum)
      {
        typeChanged = ChangeReason.Lawfile;
      }
      return typeChanged;
    }

    /// <summary>
    /// Reads the preset flag from the state object. A missing state object gives false, and any
    /// exception is recorded and also treated as no preset.
    /// </summary>
    private bool MaskHasErledigerVorbelegung(IControl nativeControl)
    {
      bool result = false;
      try
      {
        IDmsMaskStateObject maskStateObject = GetStateObjectViaControl(nativeControl.HWnd);
        if (maskStateObject != null)
        {
          result = maskStateObject.HasErledigerVorbelegung;
        }
      }
      catch (Exception exception)
      {
        DmsRecorder.RecordError(OpCodes.MaskSemanticsModule.MaskHasErledigerVorbelegung, exception);
      }
      return result;
    }
  }
}
