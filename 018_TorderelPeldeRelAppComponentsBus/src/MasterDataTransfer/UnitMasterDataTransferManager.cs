/*
 * Copies organisational units read from the lawyer data provider into the document management
 * store through the unit persistence service. ExecuteMasterDataTransfer first removes duplicate
 * units by number, then transfers either one unit chosen by number or all units. Every step
 * records its outcome on a TransferResult, and CheckContinueWorkAllowed is consulted before the
 * next step. Each unit goes through SaveUnitToDms, which updates a stored unit only when the
 * comparer finds a difference and inserts a new one otherwise. Services are resolved lazily from
 * the work item, and the optional wait dialog receives progress text and supplies the cancellation
 * token.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Torderel.PeldeRel.AppComponents.Interfaces.WaitDialog;
using Torderel.PeldeRel.AppComponents.PrivateInterface;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Exceptions.MasterDataTransfer;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ResourceDataModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;

namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer
{
    [Service(typeof(IUnitMasterDataTransferManager))]
    public sealed class UnitMasterDataTransferManager : IUnitMasterDataTransferManager
    {
        /// <summary>
        /// The work item is the only source of dependencies; the service fields below stay null
        /// until their property is first read.
        /// </summary>
        private readonly WorkItem workItem;

        private IResourceDataManager _resourceDataManager;

        private IUnitPersistenceService _unitPersistenceService;

        private ILawyerDataProvider _lawyerDataProvider;

        private IProtocolMasterDataTransferManager _protocolMasterDataTransferManager;

        public UnitMasterDataTransferManager([ServiceDependency] WorkItem workItem)
        {
            this.workItem = workItem;
        }

        #region User Interface  Services
        /// <summary>
        /// Resolved on first access and cached in the field, so later reads reuse the same
        /// instance; the other service properties follow the same pattern.
        /// </summary>
        private IResourceDataManager ResourceDataManager
        {
            get { return _resourceDataManager ?? (_resourceDataManager = workItem.Services.Get<IResourceDataManager>(true)); }
        }
        #endregion

        #region Http-Proxies
        private IUnitPersistenceService UnitPersistenceService
        {
            get { return _unitPersistenceService ?? (_unitPersistenceService = workItem.Services.Get<IUnitPersistenceService>(true)); }
        }

        private ILawyerDataProvider LawyerDataProvider
        {
            get { return _lawyerDataProvider ?? (_lawyerDataProvider = workItem.Services.Get<ILawyerDataProvider>(true)); }
        }

        private IProtocolMasterDataTransferManager ProtocolMasterDataTransferManager
        {
            get { return _protocolMasterDataTransferManager ?? (_protocolMasterDataTransferManager = workItem.Services.Get<IProtocolMasterDataTransferManager>(true)); }
        }
        #endregion

        /// <summary>
        /// Returns an empty TransferResult without touching any data when CaseFiles is false, or
        /// when a specific unit is requested with a negative number. Both branches run the
        /// duplicate cleanup first, and its result replaces the local one, so the cleanup outcome
        /// is what the continue check and every later step work on.
        /// </summary>
        public TransferResult ExecuteMasterDataTransfer(IWaitDialog waitingDialog, DataTransferOptions dataTransferOptions)
        {
            using (DmsRecorder.RecordScope(Reasons.Logging, OpCodes.UnitMasterDataTransferManagerModule.ExecuteMasterDataTransfer, null, Business.Namespace.TraceCategory, this))
            {
                var transferResult = new TransferResult();
                try
                {
                    if (dataTransferOptions.CaseFiles == false)
                    {
                        return transferResult;
                    }

                    // FilterUnits must be set from here on, because GetUnit and GetUnitList read
                    // it without a null check.
                    Guard.ArgumentNotNull(dataTransferOptions.FilterUnits, "DataTransferOptions.FilterUnits");
                    if(dataTransferOptions.FilterUnits.SpecificUnit)
                    {
                        if (dataTransferOptions.FilterUnits.SearchUnitNumber < 0)
                        {
                            return transferResult;
                        }
                        transferResult = DeleteDuplicateUnitsByNumber();
                        if (transferResult.CheckContinueWorkAllowed() == false)
                        {
                            return transferResult;
                        }
                        return TransferSingleUnit(waitingDialog, dataTransferOptions, transferResult);
                    }
                    else
                    {
                        transferResult = DeleteDuplicateUnitsByNumber();
                        if (transferResult.CheckContinueWorkAllowed() == false)
                        {
                            return transferResult;
                        }
                        return TransferMultipleUnits(waitingDialog, dataTransferOptions, transferResult);
                    }
                }

                #region Exception Handling

                catch (DmsAppComponentsBusinessException ex)
                {
                    // Business exceptions are written to the protocol and to the current result
                    // and are not rethrown, so the caller gets the result back with the error
                    // recorded.
                    ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.UnitMasterDataTransferManagerModule.ExecuteMasterDataTransfer, Business.Namespace.TraceCategory, transferResult, ex, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Unit_Write_Result_Error", null);
                }
                catch (Exception ex)
                {
                    ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.UnitMasterDataTransferManagerModule.ExecuteMasterDataTransfer, Business.Namespace.TraceCategory, transferResult, ex, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Unit_Write_Result_Error", null);
                    // Other exceptions are also recorded, including non-DMS ones rethrown by the
                    // helpers below; only those classed as system exceptions propagate to the
                    // caller.
                    if (DmsExceptionHelper.IsSystemException(ex))
                    {
                        throw;
                    }
                }
                #endregion
                // Reached only after a swallowed exception; the result carries whatever was
                // recorded up to and during the failure.
                return transferResult;
            }
        }

        private TransferResult TransferMultipleUnits(IWaitDialog waitingDialog, DataTransferOptions dataTransferOptions, TransferResult transferResult)
        {
            using (DmsRecorder.RecordScope(Reasons.Logging, OpCodes.UnitMasterDataTransferManagerModule.TransferMultipleUnits, null, Business.Namespace.TraceCategory, this))
            {
                // GetUnitList records read errors on transferResult and returns an empty list
                // rather than null, so the check below decides whether to go on.
                var unitsInDms = GetUnitList(waitingDialog, dataTransferOptions, transferResult);
                if (transferResult.CheckContinueWorkAllowed() == false)
                {
                    return transferResult;
                }
                var unitEqualityComparer = new UnitEqualityComparer();

                int transferCounter = 0;
                // Materialised once so the count and the loop use the same items without
                // enumerating the provider's sequence twice.
                var unitsInDmsDonNet8 = unitsInDms.ToArray();
                var unitcCount = unitsInDmsDonNet8.Count();
                // transferCounter counts units attempted and drives the progress text, while
                // scannedCount counts only units saved without exception. With 5 units where the
                // 2nd throws a DMS exception, the text ends at 5 of 5 and scannedCount is 4.
                int scannedCount = 0;

                // A format string filled with the current position and the total, for example 3
                // and 5 for the third of five units.
                var text = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Unit_Write_All_Progress", "Torderel.PeldeRel.AppComponents.Resources");
               
                
                foreach (var unitInDms in unitsInDmsDonNet8)
                {
                    try
                    {
                        // Cancellation is checked before each unit, so a save already under way
                        // finishes. After a break, the counts are still logged below with the
                        // units saved so far.
                        if (CheckWaitingCanceled(waitingDialog, transferResult))
                        {
                            break;
                        }
                        transferCounter++;
                        SetWaitingSubText(waitingDialog, string.Format(text, transferCounter, unitcCount));
                        SaveUnitToDms(unitInDms, unitEqualityComparer);
                        scannedCount++;
                    }
                    catch (Exception exception)
                    {
                        // A DMS exception for one unit becomes a warning labelled with that unit
                        // and the loop moves on to the next unit. Any other exception leaves the
                        // loop and reaches ExecuteMasterDataTransfer's handlers.
                        if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(exception))
                        {
                            //ignore: continue with unit.
                            ProtocolMasterDataTransferManager.ProtcolAndResultWarningObject(OpCodes.UnitMasterDataTransferManagerModule.TransferMultipleUnits, Business.Namespace.TraceCategory, transferResult, exception, unitInDms.GetBez(ResourceDataManager));
                        }
                        else
                        {
                            throw;
                        }
                    }
                }
                // Logs saved units against the total and stores both on the result; this also runs
                // after a cancel. For example, cancelling before the 4th of 10 units with no
                // failures logs 3 of 10.
                ProtocolMasterDataTransferManager.ProtokollAndSetCounts(OpCodes.UnitMasterDataTransferManagerModule.TransferMultipleUnits, Business.Namespace.TraceCategory, transferResult, scannedCount, unitcCount, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_MultipleUnit");
               
                return transferResult;
            }
        }

        private TransferResult TransferSingleUnit(IWaitDialog waitingDialog, DataTransferOptions dataTransferOptions, TransferResult transferResult)
        {
            using (DmsRecorder.RecordScope(Reasons.Logging, OpCodes.UnitMasterDataTransferManagerModule.TransferSingleUnit, null, Business.Namespace.TraceCategory, this))
            {
                // GetUnit returns null both when no unit was found and after a recorded DMS read
                // error. The continue check runs first, so an error that blocks further work
                // returns before the not-found branch.
                var unitInDms = GetUnit(waitingDialog, dataTransferOptions, transferResult);
                if (transferResult.CheckContinueWorkAllowed() == false)
                {
                    return transferResult;
                }
                // No unit was found, so the single transfer is logged as unsuccessful and labelled
                // from the filter's unit number, since there is no unit object to name it.
                if (unitInDms == null)
                {
                    string displayText = GetBez(dataTransferOptions.FilterUnits);
                    ProtocolMasterDataTransferManager.ProtokollAndSetCountsSingleTransfer(OpCodes.UnitMasterDataTransferManagerModule.TransferSingleUnit, Business.Namespace.TraceCategory, transferResult, false, displayText);
                   return transferResult;                
                }

                var unitEqualityComparer = new UnitEqualityComparer();
                // Stays false when SaveUnitToDms throws a DMS exception, so the final log reports
                // a failed transfer alongside the warning written in the catch.
                var transferSuccess = false;
                try
                {
                    var text = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Unit_Write_SingleTransfer_Progress", "Torderel.PeldeRel.AppComponents.Resources");
                    SetWaitingSubText(waitingDialog, text);
                    SaveUnitToDms(unitInDms, unitEqualityComparer);
                    transferSuccess = true;
                }
                catch (Exception exception)
                {
                    if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(exception))
                    {
                        ProtocolMasterDataTransferManager.ProtcolAndResultWarningObject(OpCodes.UnitMasterDataTransferManagerModule.TransferSingleUnit, Business.Namespace.TraceCategory, transferResult, exception, unitInDms.GetBez(ResourceDataManager));
                    }
                    else
                    {
                        throw;
                    }
                }
                ProtocolMasterDataTransferManager.ProtokollAndSetCountsSingleTransfer(OpCodes.UnitMasterDataTransferManagerModule.TransferSingleUnit, Business.Namespace.TraceCategory, transferResult, transferSuccess, unitInDms.GetBez(ResourceDataManager));
               
                return transferResult;
            }
        }

        /// <summary>
        /// Reads one unit from the lawyer data provider by the filter's SearchUnitNumber. Returns
        /// null when the filter is not for a specific unit, when the number is negative, when the
        /// provider returns none, or after a DMS exception recorded on transferResult; non-DMS
        /// exceptions propagate.
        /// </summary>
        private IUnit GetUnit(IWaitDialog waitingDialog, DataTransferOptions dataTransferOptions, TransferResult transferResult)
        {
            using (DmsRecorder.RecordScope(Reasons.Logging, OpCodes.UnitMasterDataTransferManagerModule.GetUnit, null, Business.Namespace.TraceCategory, this))
            {
                IUnit unit = null;
                try
                {
                    if (dataTransferOptions.FilterUnits.SpecificUnit)
                    {
                        if (dataTransferOptions.FilterUnits.SearchUnitNumber >= 0)
                        {
                            ProtocolMasterDataTransferManager.HeaderObject("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_Unit_Header_Specific_Single");
                            var text = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Unit_Read_All_Progress", "Torderel.PeldeRel.AppComponents.Resources");
                            SetWaitingSubText(waitingDialog, text);
                            int unitNumber = dataTransferOptions.FilterUnits.SearchUnitNumber;
                            unit = LawyerDataProvider.GetUnitByNumber(unitNumber);
                        }
                    }
                    else
                    {
                        // Only reached when SpecificUnit is false; the error goes to the trace log
                        // alone and transferResult is left unchanged.
                        DmsRecorder.RecordError(Reasons.Logging, OpCodes.UnitMasterDataTransferManagerModule.GetUnit, Business.Namespace.TraceCategory, "Invalid Filter for unit set!");
                    }
                }
                catch (Exception exception)
                {
                    if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(exception))
                    {
                        ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.UnitMasterDataTransferManagerModule.GetUnit, Business.Namespace.TraceCategory, transferResult, exception, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Unit_Read_Result_Error", null);
                    }
                    else
                    {
                        throw;
                    }
                }
                return unit;
            }
        }

        /// <summary>
        /// Reads all units only when NoFilter is set; for any other filter nothing is read and an
        /// empty list is returned.
        /// </summary>
        private IEnumerable<IUnit> GetUnitList(IWaitDialog waitingDialog, DataTransferOptions dataTransferOptions, TransferResult transferResult)
        {
            using (DmsRecorder.RecordScope(Reasons.Logging, OpCodes.UnitMasterDataTransferManagerModule.GetUnitList, null, Business.Namespace.TraceCategory, this))
            {
                IEnumerable<IUnit> result = null;
                try
                {
                    if (dataTransferOptions.FilterUnits.NoFilter)
                    {
                        ProtocolMasterDataTransferManager.HeaderObject("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_Unit_Header_All");
                        var text = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Unit_Read_All_Progress", "Torderel.PeldeRel.AppComponents.Resources");
                        SetWaitingSubText(waitingDialog, text);
                        // With CancellationToken.None, the dialog's cancel cannot interrupt this
                        // read; cancellation is first honoured in the per-unit loop.
                        result = LawyerDataProvider.GetAllUnits(System.Threading.CancellationToken.None);
                    }
                }
                catch (Exception exception)
                {
                    if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(exception))
                    {
                        ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.UnitMasterDataTransferManagerModule.GetUnitList, Business.Namespace.TraceCategory, transferResult, exception, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Unit_Read_Result_Error", null);
                    }
                    else
                    {
                        throw;
                    }
                }
                // Null after a DMS read error or for a filter without NoFilter; an empty list lets
                // the caller enumerate it and count 0 of 0.
                if (result == null)
                {
                    result = new List<IUnit>();
                }
                return result;
            }
        }

        /// <summary>
        /// Builds the display label for the single-unit log from a resource format string and the
        /// filter's unit number. Returns empty for a null filter or a negative number.
        /// </summary>
        private string GetBez(FilterUnits filter)
        {
            if (filter == null)
            {
                return string.Empty;
            }
            if (filter.SearchUnitNumber < 0)
            {
                return string.Empty;
            }
            var text = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_SingleUnit", "Torderel.PeldeRel.AppComponents.Resources");
            return string.Format(text, filter.SearchUnitNumber);
        }

        /// <summary>
        /// A null dialog means the run can never be cancelled. On cancel, the result code is set to
        /// CanceledByUser, so the returned result reports the cancel even though the loop only
        /// breaks.
        /// </summary>
        private bool CheckWaitingCanceled(IWaitDialog waitingDialog, TransferResult transferResult)
        {
            if (waitingDialog != null)
            {
                if (waitingDialog.CancellationToken.IsCancellationRequested)
                {
                    transferResult.ResultCode = ResultCode.Canceled;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// With no dialog the call does nothing, which lets every caller pass a null dialog.
        /// </summary>
        private void SetWaitingSubText(IWaitDialog waitDialog, string subText)
        {
            if (waitDialog == null)
            {
                return;
            }            
            waitDialog.SubStatusText = subText;
        }

        /// <summary>
        /// Works on its own new TransferResult and returns it, with ResultCode OK only when the
        /// delete call returns normally. A DMS exception is recorded on that result instead, and
        /// other exceptions propagate.
        /// </summary>
        private TransferResult DeleteDuplicateUnitsByNumber()
        {
            using (DmsRecorder.RecordScope(Reasons.Debugging, OpCodes.UnitMasterDataTransferManagerModule.DeleteDuplicateUnitsByNumber, null, Business.Namespace.TraceCategory, this))
            {
                TransferResult transferResult = new TransferResult();
                try
                {
                    UnitPersistenceService.DeleteDuplicateUnitsByNumber();
                    transferResult.ResultCode = ResultCode.Success;
                }
                catch (Exception e)
                {
                    if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(e))
                    {
                        ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.UnitMasterDataTransferManagerModule.DeleteDuplicateUnitsByNumber, Business.Namespace.TraceCategory, transferResult, e, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Unit_Delete_Duplicates_Error", null);
                    }
                    else
                    {
                        throw;
                    }
                }               
                return transferResult;
            }
        }

        /// <summary>
        /// Matches by Number through the unit persistence service. A stored unit is updated only
        /// when EqualsTo with the comparer reports a difference, so unchanged units cause no write.
        /// A missing unit is created from a fresh DTO and inserted.
        /// </summary>
        private void SaveUnitToDms(IUnit unit, UnitEqualityComparer unitEqualityComparer)
        {
            using (DmsRecorder.RecordScope(Reasons.Logging, OpCodes.UnitMasterDataTransferManagerModule.SaveUnitToDms, null, Business.Namespace.TraceCategory, this))
            {
                Guard.ArgumentNotNull(unit, "unit");
                Guard.ArgumentNotNull(unitEqualityComparer, "unitEqualityComparer");

                int unitNumber = unit.Number;
                var unitInDms = UnitPersistenceService.GetUnitByNumber(unitNumber);
                if (unitInDms != null)
                {
                    if (unitInDms.EqualsTo(unit, unitEqualityComparer) == false)
                    {
                        // The copy goes onto the stored object, so its fields outside
                        // SetRelevantData keep their values in the update.
                        SetRelevantData(unitInDms, unit);
                        UnitPersistenceService.UpdateUnit(unitInDms);
                        DmsRecorder.RecordInformation(Reasons.Logging, OpCodes.UnitMasterDataTransferManagerModule.SaveUnitToDms, Business.Namespace.TraceCategory, "Update unit - Number: '{0}'", unitNumber);
                    }
                    else
                    {
                        DmsRecorder.RecordInformation(Reasons.Logging, OpCodes.UnitMasterDataTransferManagerModule.SaveUnitToDms, Business.Namespace.TraceCategory, "No Update - No change - Number: '{0}'", unitNumber);
                    }
                }
                else
                {
                    unitInDms = DmsServiceProvider.GetDto<IUnit>();
                    SetRelevantData(unitInDms, unit);
                    UnitPersistenceService.InsertUnit(unitInDms);
                }
             }
        }

        /// <summary>
        /// Copies only Number, Name and Guid from the source and stamps the target with modify user
        /// "transfer" and SysIndexState 0. Every other field on the target is left as it was, and
        /// both arguments are required.
        /// </summary>
        private void SetRelevantData(IUnit target, IUnit source)
        {
            using (DmsRecorder.RecordScope(Reasons.Debugging, OpCodes.UnitMasterDataTransferManagerModule.SetRelevantData, null, Business.Namespace.TraceCategory, this))
            {
                Guard.ArgumentNotNull(target, "target");
                Guard.ArgumentNotNull(source, "source");

                target.SysModifyUser = "transfer";
                target.SysIndexState = 0;
                target.Number = source.Number;
                target.Name = source.Name;
                target.Guid = source.Guid;
            }
        }
    }
}
