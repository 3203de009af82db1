/*
 * When a control on the indexing mask changes, Execute turns the wrapped mask into an IMask and
 * finds the control by its id. It then compares chosen fields on the mask with the state object
 * stored for that control's window handle. The result is a dictionary that maps each semantic
 * service to a context string, which is a field name, a control name or empty.
 * ExecuteServicesByContext passes each context and the mask to that service's Execute. After the
 * services have run, the client and order numbers are copied into their TMP_ fields, so the next
 * call compares against the new values.
 */
using System;
using System.Collections.Generic;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Presentation;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Saperion.LowLevel.Api;
using Torderel.PeldeRel.Shared.Saperion.Presentation.UtilityHelper;

namespace Torderel.PeldeRel.Shared.Saperion.Presentation
{
    /// <summary>
    /// zu jedem Maskencontrol in Saperion kann dieser Service die Abhängigkeiten der Masken setzen
    /// </summary>
    [DmsService(typeof(IMaskControl))]
    public class MaskControl : MaskBaseService, IMaskControl
    {
        #region private fields

        /// <summary>
        /// Cached semantic services, one per field group. Each stays null until its private
        /// property below first resolves it by name.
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
        private IMaskSemanticBase _maskSemanticOutboundType;

        #endregion

        /// <summary>
        /// Diese Methode soll eine Steuerung der Maske mitgegebenen den Control, das sich geändert hat
        /// </summary>
        /// <param name="saperionMask"></param>
        /// <param name="currentControlId"></param>
        public void Execute(object saperionMask, int currentControlId)
        {
            // A null mask ends the call before any conversion, so no service runs and no TMP_
            // field is written.
            if (saperionMask == null)
                return;

            //fromWrapper
            var coreMask = ToNative<IMask>(typeof(Mask), saperionMask);
            var activeControl = GetControlFromId(coreMask, currentControlId);

            // If the conversion fails or the id matches no control, the call ends without running
            // services or syncing TMP_ fields.
            if (coreMask == null || activeControl == null)
                return;

            // The services run before the TMP_ sync below, so the change checks still see the old
            // TMP_MANDANT_ID and TMP_AUFTRAG_AJ_NR values and report a change there.
            var strategies = GetNecessaryActions(coreMask, activeControl);
            if (strategies.Count > 0)
                ExecuteServicesByContext(strategies, coreMask);

            // This runs only when the triggering control is MANDANT_NR. It copies MANDANT_ID,
            // which the client service may just have filled, into TMP_MANDANT_ID. Example:
            // MANDANT_ID "42" and TMP_MANDANT_ID "7" give TMP_MANDANT_ID "42". An empty MANDANT_ID
            // leaves the TMP field as it was.
            if (activeControl.Name == "MANDANT_NR")
            {
                // Both values are cast to NullOrEmptyUnawareString so that its inequality operator
                // decides whether they differ, while .Value is tested for emptiness.
                var valueFromNameKey = (NullOrEmptyUnawareString)GetSafeFieldValue("MANDANT_ID", coreMask);
                var valueFromTempKey = (NullOrEmptyUnawareString)GetSafeFieldValue("TMP_MANDANT_ID", coreMask);
                if (!String.IsNullOrEmpty(valueFromNameKey.Value) && valueFromNameKey != valueFromTempKey)
                    SetFieldByName("TMP_MANDANT_ID", coreMask, valueFromNameKey.Value);
            }

            // This is the same sync for the order number. Here the triggering control, the source
            // field and the name without the TMP_ prefix are all AUFTRAG_AJ_NR.
            if (activeControl.Name == "AUFTRAG_AJ_NR")
            {
                var valueFromNameKey = (NullOrEmptyUnawareString)GetSafeFieldValue("AUFTRAG_AJ_NR", coreMask);
                var valueFromTempKey = (NullOrEmptyUnawareString)GetSafeFieldValue("TMP_AUFTRAG_AJ_NR", coreMask);
                if (!String.IsNullOrEmpty(valueFromNameKey.Value) && valueFromNameKey != valueFromTempKey)
                    SetFieldByName("TMP_AUFTRAG_AJ_NR", coreMask, valueFromNameKey.Value);
            }
        }

        /// <summary>
        /// Diese Methode soll die dem Strategieinterface übergebenen Strategien auf den gesetzten Objekten ausführen
        /// </summary>
        /// <param name="contextStrategies"></param>
        /// <param name="nativeMask"></param>
        public void ExecuteServicesByContext(IEnumerable<KeyValuePair<IMaskSemanticBase, string>> contextStrategies, object nativeMask)
        {
            // If nativeMask is not an IMask, the as-cast gives null, and every service then
            // receives a null mask.
            var coreMask = nativeMask as IMask;

            //setzt alle zu tätigenden Angaben an den Servicekomponenten
            //ruft die execute Methode des Semantik-Services auf 
            foreach (var pair in contextStrategies)
            {
                // Services run in the order the collection enumerates them. Execute passes the
                // dictionary from GetNecessaryActions, so each service runs at most once per call
                // with the one context stored for it.
                pair.Key.Execute(pair.Value, coreMask);
            }
        }

        /// <summary>
        /// The body is empty, so the container passed in is ignored and no state changes.
        /// </summary>
        public void SetContextContainer(IContextContainer contextContainer)
        {
        }

        /// <summary>
        /// returns the hwnd to a control given by an id
        /// if the id doesn't exists, return 0
        /// </summary>
        /// <param name="saperionMask"></param>
        /// <param name="currentControlId"></param>
        /// <returns></returns>
        public int GetControlHwndFromId(object saperionMask, int currentControlId)
        {
            // 0 is the result for every failed path: a null mask, an id of zero or less, a failed
            // conversion or an unknown control.
            var src = 0;

            // Ids of zero or below are rejected before the mask is converted.
            if (saperionMask == null || currentControlId <= 0)
                return src;

            //fromWrapper
            var coreMask = ToNative<IMask>(typeof(Mask), saperionMask);

            if (coreMask == null)
                return src;

            var activeControl = GetControlFromId(coreMask, currentControlId);

            if (activeControl == null)
                return src;

            return activeControl.HWnd;
        }

        #region private implementations

        /// <summary>
        /// Each of these properties looks up its service by name through DmsServiceProvider on
        /// first read and stores it in the matching field. If the lookup returns null, the field
        /// stays null and the next read looks it up again.
        /// </summary>
        private IMaskSemanticBase MaskSemanticClient
        {
            get { return _maskSemanticClient ?? (_maskSemanticClient = DmsServiceProvider.GetService<IMaskSemanticBase>("Client_MaskSemantic")); }
        }

        private IMaskSemanticBase MaskSemanticOrder
        {
            get { return _maskSemanticOrder ?? (_maskSemanticOrder = DmsServiceProvider.GetService<IMaskSemanticBase>("Order_MaskSemantic")); }
        }

        private IMaskSemanticBase MaskSemanticLawfile
        {
            get { return _maskSemanticLawfile ?? (_maskSemanticLawfile = DmsServiceProvider.GetService<IMaskSemanticBase>("Lawfile_MaskSemantic")); }
        }

        private IMaskSemanticBase MaskSemanticCompanyStructure
        {
            get { return _maskSemanticCompanyStructure ?? (_maskSemanticCompanyStructure = DmsServiceProvider.GetService<IMaskSemanticBase>("CompanyStructure_MaskSemantic")); }
        }

        private IMaskSemanticBase MaskSemanticExtendedTopic
        {
            get { return _maskSemanticExtendedTopic ?? (_maskSemanticExtendedTopic = DmsServiceProvider.GetService<IMaskSemanticBase>("ExtendedTopic_MaskSemantic")); }
        }

        private IMaskSemanticBase MaskSemanticArea
        {
            get { return _maskSemanticArea ?? (_maskSemanticArea = DmsServiceProvider.GetService<IMaskSemanticBase>("Area_MaskSemantic")); }
        }

        private IMaskSemanticBase MaskSemanticFolder
        {
            get { return _maskSemanticFolder ?? (_maskSemanticFolder = DmsServiceProvider.GetService<IMaskSemanticBase>("Folder_MaskSemantic")); }
        }

        private IMaskSemanticBase MaskSemanticRegister
        {
            get { return _maskSemanticRegister ?? (_maskSemanticRegister = DmsServiceProvider.GetService<IMaskSemanticBase>("Register_MaskSemantic")); }
        }

        private IMaskSemanticBase MaskSemanticFormatRule
        {
            get { return _maskSemanticFormatRule ?? (_maskSemanticFormatRule = DmsServiceProvider.GetService<IMaskSemanticBase>("FormatRule_MaskSemantic")); }
        }

        private IMaskSemanticBase MaskSemanticOutboundType
        {
            get { return _maskSemanticOutboundType ?? (_maskSemanticOutboundType = DmsServiceProvider.GetService<IMaskSemanticBase>("OutboundType_MaskSemantic")); }
        }

        /// <summary>
        /// This builds the service-to-context map for one change. If no state object is registered
        /// for the control's window handle, the map comes back empty and Execute runs nothing. The
        /// first group (lawfile, order, client, extended topic) is an if/else chain, so only one of
        /// those can be the leading service. The register, folder, area, format-rule and
        /// outbound-type checks are evaluated separately after it.
        /// </summary>
        private IDictionary<IMaskSemanticBase, string> GetNecessaryActions(IMask nativeMask, IControl nativeControl)
        {
            var theActions = new Dictionary<IMaskSemanticBase, string>();

            // The saved state is looked up by the control's HWnd, not by the mask, so the state
            // object belongs to this window handle.
            var maskStateObject = GetStateObjectViaControl((nativeControl.HWnd));
            if (maskStateObject != null)
            {
                // All three group checks are evaluated first, but only the first non-empty one in
                // this order leads the chain below.
                var lawfileObject = LawfileControlChanged(nativeMask, maskStateObject);
                var orderObject = OrderControlChanged(nativeMask, maskStateObject);
                var clientObject = ClientControlChanged(nativeMask, maskStateObject);

                // A lawfile change outranks order and client changes. Example: if RA_RUBRUM and
                // AUFTRAG_AJ_NR both differ, the lawfile service gets "RA_RUBRUM" and the order
                // service only gets its fixed dependent context "AUFTRAG_AJ_NR".
                if (!String.IsNullOrEmpty(lawfileObject))
                {
                    DmsRecorder.Record(Reasons.TechnicalFlow, OpCodes.MaskSemanticsModule.GetNecessaryActions, "Executing MaskControl for Lawfile with Context {0}", lawfileObject);
                    // The leading service gets the name of the field that changed. The dependent
                    // services get fixed field names as their context.
                    theActions.SafeAdd(MaskSemanticLawfile, lawfileObject);
                    theActions.SafeAdd(MaskSemanticClient, "MANDANT_ID");
                    theActions.SafeAdd(MaskSemanticOrder, "AUFTRAG_AJ_NR");
                    theActions.SafeAdd(MaskSemanticCompanyStructure, "KZL_UNT_ID");
                }
                else if (!String.IsNullOrEmpty(orderObject))
                {
                    DmsRecorder.Record(Reasons.TechnicalFlow, OpCodes.MaskSemanticsModule.GetNecessaryActions, "Executing MaskControl for Order with Context {0}", orderObject);
                    theActions.SafeAdd(MaskSemanticOrder, orderObject);
                    theActions.SafeAdd(MaskSemanticCompanyStructure, "KZL_UNT_ID");
                    theActions.SafeAdd(MaskSemanticLawfile, "RA_AKTEN_NR");
                    theActions.SafeAdd(MaskSemanticClient, "MANDANT_ID");
                }
                else if (!String.IsNullOrEmpty(clientObject))
                {
                    DmsRecorder.Record(Reasons.TechnicalFlow, OpCodes.MaskSemanticsModule.GetNecessaryActions, "Executing MaskControl for Order with Context {0}", clientObject);
                    // In the client branch, the lawfile and order services receive an empty
                    // context and the client service receives the changed client field.
                    theActions.SafeAdd(MaskSemanticLawfile, String.Empty);
                    theActions.SafeAdd(MaskSemanticOrder, String.Empty);
                    theActions.SafeAdd(MaskSemanticClient, clientObject);
                    theActions.SafeAdd(MaskSemanticCompanyStructure, "KZL_UNT_ID");
                }
                else if (CheckExtendedTopicChanged(nativeMask, maskStateObject))
                {
                    DmsRecorder.Record(Reasons.TechnicalFlow, OpCodes.MaskSemanticsModule.GetNecessaryActions, "Executing MaskControl for ExtendedTopic with Context {0}", Convert.ToString(nativeControl.Name));                    
                    theActions.SafeAdd(MaskSemanticExtendedTopic, nativeControl.Name);
                    theActions.SafeAdd(MaskSemanticArea, "ARP_BEREICH_ID");
                    theActions.SafeAdd(MaskSemanticFolder, "ARP_ORDNER_ID");
                    theActions.SafeAdd(MaskSemanticRegister, "ARP_REGISTER_ID");                    
                }

                //-----------------------------------

                if (CheckRegisterChanged(nativeMask, maskStateObject))
                {
                    DmsRecorder.Record(Reasons.TechnicalFlow, OpCodes.MaskSemanticsModule.GetNecessaryActions, "Executing MaskControl for Register with Context {0}", Convert.ToString(nativeControl.Name));
                    theActions.SafeAdd(MaskSemanticRegister, nativeControl.Name);
                    theActions.SafeAdd(MaskSemanticFolder, "ARP_ORDNER_ID");
                    theActions.SafeAdd(MaskSemanticArea, "ARP_BEREICH_ID");
                }

                if (CheckFolderChanged(nativeMask, maskStateObject))
                {
                    DmsRecorder.Record(Reasons.TechnicalFlow, OpCodes.MaskSemanticsModule.GetNecessaryActions, "Executing MaskControl for Folder with Context {0}", Convert.ToString(nativeControl.Name));
                    theActions.SafeAdd(MaskSemanticFolder, nativeControl.Name);
                    theActions.SafeAdd(MaskSemanticArea, "ARP_BEREICH_ID");
                    // A folder change gives the register service an empty context, while the area
                    // service is told about ARP_BEREICH_ID.
                    theActions.SafeAdd(MaskSemanticRegister, String.Empty);
                }

                if (CheckAreaChanged(nativeMask, maskStateObject))
                {
                    DmsRecorder.Record(Reasons.TechnicalFlow, OpCodes.MaskSemanticsModule.GetNecessaryActions, "Executing MaskControl for Area with Context {0}", Convert.ToString(nativeControl.Name));
                    // An area change leads with the control name and gives both folder and
                    // register an empty context.
                    theActions.SafeAdd(MaskSemanticArea, nativeControl.Name);
                    theActions.SafeAdd(MaskSemanticFolder, String.Empty);
                    theActions.SafeAdd(MaskSemanticRegister, String.Empty);
                }

                //-----------------------------------
                if (CheckExecuteFormatRule(nativeMask, maskStateObject))
                {
                    DmsRecorder.Record(Reasons.TechnicalFlow, OpCodes.MaskSemanticsModule.GetNecessaryActions, "Executing MaskControl for Formatrule with Context {0}", Convert.ToString(nativeControl.Name));
                    theActions.SafeAdd(MaskSemanticFormatRule, nativeControl.Name);
                }

                //-----------------------------------
                if (CheckOutboudTypeChanged(nativeMask, maskStateObject))
                {
                    // The outbound-type service runs whenever PA_ART_BEZ differs from the state,
                    // whatever else changed.
                    DmsRecorder.Record(Reasons.TechnicalFlow, OpCodes.MaskSemanticsModule.GetNecessaryActions, "Executing MaskControl for Outboundtype Context {0}", Convert.ToString(nativeControl.Name));
                    theActions.SafeAdd(MaskSemanticOutboundType, nativeControl.Name);
                }
            }

            return theActions;
        }

        /// <summary>
        /// Returns true when PA_ART_BEZ on the mask differs from the value saved in the state
        /// object.
        /// </summary>
        private bool CheckOutboudTypeChanged(IMask nativeMask, IDmsMaskStateObject maskStateObject)
        {
            bool result = false;

            var stateValue = (NullOrEmptyUnawareString)maskStateObject["PA_ART_BEZ"];
            var coreValue = (NullOrEmptyUnawareString)GetSafeFieldValue("PA_ART_BEZ", nativeMask);

            if (stateValue != coreValue)
                result = true;

            return result;
        }


        /// <summary>
        /// The checks run in a fixed order and the first one that decides returns. An
        /// extended-topic change always gives true. After that, BETREFF must match
        /// TMP_BETREFF_SAVED, both read from the mask, or the result is false, and later changes
        /// are not looked at. Example: BETREFF "A", TMP_BETREFF_SAVED "B" and a changed DOKU_DATUM
        /// give false.
        /// </summary>
        private bool CheckExecuteFormatRule(IMask nativeMask, IDmsMaskStateObject maskStateObject)
        {
            //prüft auf Änderungen, welche die Servicekomponenten Ordner- bzw. Fachliche Regel abarbeiten. Bereich wird aber immer geholt
            //sobald Veränderungen stattgefunden haben
            if (CheckExtendedTopicChanged(nativeMask, maskStateObject))
                return true;

            //-----------------------------
            var stateValue = (NullOrEmptyUnawareString)GetSafeFieldValue("TMP_BETREFF_SAVED", nativeMask);
            var coreValue = (NullOrEmptyUnawareString)GetSafeFieldValue("BETREFF", nativeMask);

            // This comparison is between two fields of the current mask and does not use the state
            // object.
            if (stateValue != coreValue)
            {
                //TMP_BETREFF_SAVE und BETREFF sollten gleich sein
                return false;
            }

            //-----------------------------
            stateValue = (NullOrEmptyUnawareString)maskStateObject["WI_BEZ"];
            coreValue = (NullOrEmptyUnawareString)GetSafeFieldValue("WI_BEZ", nativeMask);
            // Once the subject fields match, a change of WI_BEZ against the saved state is enough
            // for true.
            if (stateValue != coreValue)
            {
                return true;
            }

            //-----------------------------
            if (CheckAreaChanged(nativeMask, maskStateObject) ||
                !String.IsNullOrEmpty(ClientControlChanged(nativeMask, maskStateObject)) ||
                CheckFolderChanged(nativeMask, maskStateObject) ||
                !String.IsNullOrEmpty(LawfileControlChanged(nativeMask, maskStateObject)) ||
                !String.IsNullOrEmpty(OrderControlChanged(nativeMask, maskStateObject)) ||
                CheckRegisterChanged(nativeMask, maskStateObject))
            {
                // A change in any area, client, folder, lawfile, order or register field counts as
                // a reason to run the format rule.
                return true;
            }

            //-----------------------------
            stateValue = (NullOrEmptyUnawareString)maskStateObject["PE_DOKUART_BEZ"];
            coreValue = (NullOrEmptyUnawareString)GetSafeFieldValue("PE_DOKUART_BEZ", nativeMask);
            var stateValuePaDokuartBez = (NullOrEmptyUnawareString)maskStateObject["PA_DOKUART_BEZ"];
            var coreValuePaDokuartBez = (NullOrEmptyUnawareString)GetSafeFieldValue("PA_DOKUART_BEZ", nativeMask);
            // Either of the two document-type description fields differing from the state gives
            // true.
            if (stateValue != coreValue ||
                stateValuePaDokuartBez != coreValuePaDokuartBez)
            {
                //AusbildungsartV besitzt einen Einfluss auf die Ermittlung der Dokumentenart
                //-----------------------------
                return true;
            }

            //-----------------------------
            stateValue = (NullOrEmptyUnawareString)maskStateObject["VJ"];
            coreValue = (NullOrEmptyUnawareString)GetSafeFieldValue("VJ", nativeMask);
            var stateValueVm = (NullOrEmptyUnawareString)maskStateObject["VM"];
            var coreValueVm = (NullOrEmptyUnawareString)GetSafeFieldValue("VM", nativeMask);
            // VJ and VM are checked as a pair. A difference in either one is enough.
            if (stateValue != coreValue || stateValueVm != coreValueVm)
            {
                return true;
            }

            //-----------------------------
            stateValue = (NullOrEmptyUnawareString)maskStateObject["DOKU_DATUM"];
            // The document date is compared against the saved state on its own.
            coreValue = (NullOrEmptyUnawareString)GetSafeFieldValue("DOKU_DATUM", nativeMask);
            if (stateValue != coreValue)
            {
                return true;
            }

            //-----------------------------
            stateValue = (NullOrEmptyUnawareString)maskStateObject["PERSONAL_NR"];
            coreValue = (NullOrEmptyUnawareString)GetSafeFieldValue("PERSONAL_NR", nativeMask);
            var stateValueVPersonalName = (NullOrEmptyUnawareString)maskStateObject["PERSONAL_NAME"];
            var coreValuePersonalName = (NullOrEmptyUnawareString)GetSafeFieldValue("PERSONAL_NAME", nativeMask);
            // The personnel number and name form the last check. If neither differs, the method
            // falls through to false.
            if (stateValue != coreValue || stateValueVPersonalName != coreValuePersonalName)
            {
                return true;
            }

            //-----------------------------

            return false;
        }

        /// <summary>
        /// Returns the name of the first lawfile field that differs from the state, checked in the
        /// order RA_AKTEN_NR, TMP_RA_AKTEN_NR, RA_RUBRUM, or an empty string if none differs.
        /// Example: if only RA_RUBRUM differs, the result is "RA_RUBRUM", and that becomes the
        /// lawfile service's context.
        /// </summary>
        private string LawfileControlChanged(IMask nativeMask, IDmsMaskStateObject maskStateObject)
        {
            var result = string.Empty;

            var stateValue = (NullOrEmptyUnawareString)maskStateObject["RA_AKTEN_NR"];
            var coreValue = (NullOrEmptyUnawareString)GetSafeFieldValue("RA_AKTEN_NR", nativeMask);

            if (stateValue != coreValue)
                return "RA_AKTEN_NR";

            //-----------------------------
            stateValue = (NullOrEmptyUnawareString)maskStateObject["TMP_RA_AKTEN_NR"];
            coreValue = (NullOrEmptyUnawareString)GetSafeFieldValue("TMP_RA_AKTEN_NR", nativeMask);

            // TMP_RA_AKTEN_NR is compared only when RA_AKTEN_NR matched, so a change in both
            // reports just "RA_AKTEN_NR".
            if (stateValue != coreValue)
                return "TMP_RA_AKTEN_NR";

            //-----------------------------
            stateValue = (NullOrEmptyUnawareString)maskStateObject["RA_RUBRUM"];
            coreValue = (NullOrEmptyUnawareString)GetSafeFieldValue("RA_RUBRUM", nativeMask);

            if (stateValue != coreValue)
                return "RA_RUBRUM";

            return result;
        }

        /// <summary>
        /// Follows the same pattern for the order fields, in the order AUFTRAG_AJ_NR,
        /// TMP_AUFTRAG_AJ_NR, AUFTRAG_BEZ. An empty string means no order field changed.
        /// </summary>
        private string OrderControlChanged(IMask nativeMask, IDmsMaskStateObject maskStateObject)
        {
            var result = string.Empty;

            var stateValue = (NullOrEmptyUnawareString)maskStateObject["AUFTRAG_AJ_NR"];
            var coreValue = (NullOrEmptyUnawareString)GetSafeFieldValue("AUFTRAG_AJ_NR", nativeMask);

            if (stateValue != coreValue)
                return "AUFTRAG_AJ_NR";


            //-----------------------------
            stateValue = (NullOrEmptyUnawareString)maskStateObject["TMP_AUFTRAG_AJ_NR"];
            coreValue = (NullOrEmptyUnawareString)GetSafeFieldValue("TMP_AUFTRAG_AJ_NR", nativeMask);

            // After Execute copies AUFTRAG_AJ_NR into TMP_AUFTRAG_AJ_NR on the mask, this
            // comparison against the state can report "TMP_AUFTRAG_AJ_NR" on a later call.
            if (stateValue != coreValue)
                return "TMP_AUFTRAG_AJ_NR";

            //-----------------------------
            stateValue = (NullOrEmptyUnawareString)maskStateObject["AUFTRAG_BEZ"];
            coreValue = (NullOrEmptyUnawareString)GetSafeFieldValue("AUFTRAG_BEZ", nativeMask);

            if (stateValue != coreValue)
                return "AUFTRAG_BEZ";

            return result;
        }

        /// <summary>
        /// Follows the same pattern over four client fields: MANDANT_ID, TMP_MANDANT_ID,
        /// MANDANT_BEZ and then MANDANT_NR. Example: editing only MANDANT_NR returns "MANDANT_NR",
        /// because the three earlier fields still match the state.
        /// </summary>
        private string ClientControlChanged(IMask nativeMask, IDmsMaskStateObject maskStateObject)
        {
            var result = string.Empty;

            var stateValue = (NullOrEmptyUnawareString)maskStateObject["MANDANT_ID"];
            var coreValue = (NullOrEmptyUnawareString)GetSafeFieldValue("MANDANT_ID", nativeMask);

            //-----------------------------
            if (stateValue != coreValue)
                return "MANDANT_ID";

            stateValue = (NullOrEmptyUnawareString)maskStateObject["TMP_MANDANT_ID"];
            coreValue = (NullOrEmptyUnawareString)GetSafeFieldValue("TMP_MANDANT_ID", nativeMask);

            //-----------------------------
            if (stateValue != coreValue)
                return "TMP_MANDANT_ID";

            stateValue = (NullOrEmptyUnawareString)maskStateObject["MANDANT_BEZ"];
            coreValue = (NullOrEmptyUnawareString)GetSafeFieldValue("MANDANT_BEZ", nativeMask);

            //-----------------------------
            if (stateValue != coreValue)
                return "MANDANT_BEZ";

            stateValue = (NullOrEmptyUnawareString)maskStateObject["MANDANT_NR"];
            coreValue = (NullOrEmptyUnawareString)GetSafeFieldValue("MANDANT_NR", nativeMask);

            // MANDANT_NR is checked last, so any difference in the id or name fields is reported
            // ahead of it.
            if (stateValue != coreValue)
                return "MANDANT_NR";

            return result;
        }

        /// <summary>
        /// Returns true when BETREFF_EXT on the mask differs from the saved state. Both
        /// GetNecessaryActions and CheckExecuteFormatRule depend on this result.
        /// </summary>
        private bool CheckExtendedTopicChanged(IMask nativeMask, IDmsMaskStateObject maskStateObject)
        {
            bool result = false;

            var stateValue = (NullOrEmptyUnawareString)maskStateObject["BETREFF_EXT"];
            var coreValue = (NullOrEmptyUnawareString)GetSafeFieldValue("BETREFF_EXT", nativeMask);

            if (stateValue != coreValue)
                result = true;

            return result;
        }

        /// <summary>
        /// Returns true when either the area id or the area name differs from the state, so a
        /// changed name with an unchanged id still counts.
        /// </summary>
        private bool CheckAreaChanged(IMask nativeMask, IDmsMaskStateObject maskStateObject)
        {
            bool result = false;

            var stateValueId = (NullOrEmptyUnawareString)maskStateObject["ARP_BEREICH_ID"];
            var coreValueId = (NullOrEmptyUnawareString)GetSafeFieldValue("ARP_BEREICH_ID", nativeMask);
            var stateValueName = (NullOrEmptyUnawareString)maskStateObject["ARP_BEREICH_BEZ"];
            var coreValueName = (NullOrEmptyUnawareString)GetSafeFieldValue("ARP_BEREICH_BEZ", nativeMask);
            if (stateValueId != coreValueId || stateValueName != coreValueName)
                result = true;

            return result;
        }

        /// <summary>
        /// Applies the same id-or-name rule to the folder fields ARP_ORDNER_ID and ARP_ORDNER_BEZ.
        /// </summary>
        private bool CheckFolderChanged(IMask nativeMask, IDmsMaskStateObject maskStateObject)
        {
            bool result = false;

            var stateValueId = (NullOrEmptyUnawareString)maskStateObject["ARP_ORDNER_ID"];
            var coreValueId = (NullOrEmptyUnawareString)GetSafeFieldValue("ARP_ORDNER_ID", nativeMask);
            var stateValueName = (NullOrEmptyUnawareString)maskStateObject["ARP_ORDNER_BEZ"];
            var coreValueName = (NullOrEmptyUnawareString)GetSafeFieldValue("ARP_ORDNER_BEZ", nativeMask);
            if (stateValueId != coreValueId || stateValueName != coreValueName)
                result = true;

            return result;
        }

        /// <summary>
        /// Applies the same id-or-name rule to the register fields ARP_REGISTER_ID and
        /// ARP_REGISTER_BEZ.
        /// </summary>
        private bool CheckRegisterChanged(IMask nativeMask, IDmsMaskStateObject maskStateObject)
        {
            bool result = false;

            var stateValueId = (NullOrEmptyUnawareString)maskStateObject["ARP_REGISTER_ID"];
            var coreValueId = (NullOrEmptyUnawareString)GetSafeFieldValue("ARP_REGISTER_ID", nativeMask);
            var stateValueName = (NullOrEmptyUnawareString)maskStateObject["ARP_REGISTER_BEZ"];
            var coreValueName = (NullOrEmptyUnawareString)GetSafeFieldValue("ARP_REGISTER_BEZ", nativeMask);
            if (stateValueId != coreValueId || stateValueName != coreValueName)
                result = true;

            return result;
        }

        #endregion
    }
}
