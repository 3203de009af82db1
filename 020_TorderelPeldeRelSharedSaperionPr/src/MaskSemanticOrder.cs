/*
 * Reacts to a change in one of the order fields of an indexing mask by reading the entered order
 * name or year number, looking up the order whose YearNumber matches and copying its data into the
 * mask. Execute is the entry point. ExecuteSemanticForMask first settles an order id from the
 * changed field and keeps AUFTRAG_AJ_NR and TMP_AUFTRAG_AJ_NR in step, then loads the order,
 * checks it against the mask and writes the name, employee, company structure, case file and
 * client fields. DeleteOrderInfo blanks the order fields whenever the input is empty. Services are
 * resolved lazily through DmsServiceProvider and cached on the instance, and all field access goes
 * through the base class helpers, which skip fields the mask does not have.
 */
namespace Torderel.PeldeRel.Shared.Saperion.Presentation
{
    using System;

    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
    using Torderel.PeldeRel.Shared.Interfaces.Recorder;
    using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
    using Torderel.PeldeRel.Shared.Interfaces.Services;
    using Torderel.PeldeRel.Shared.Saperion.Data;
    using Torderel.PeldeRel.Shared.Saperion.Presentation.UtilityHelper;

    /// <summary>
    /// Represents the semantic behavior for the order-masks
    /// </summary>
    [DmsService(typeof(IMaskSemanticBase), Argument = "Order_MaskSemantic")]
    public class MaskSemanticOrder : MaskBaseService, IMaskSemanticBase
    {
        /// <summary>
        /// lazy load of DmsConfigurationHandler
        /// </summary>
        private IDmsConfigurationHandler _dmsConfigurationHandler;

        /// <summary>
        /// lazy load of OrderPersistenceService
        /// </summary>
        private IOrderPersistenceService _orderPersistenceService;

        /// <summary>
        /// Gets the _dms configuration handler.
        /// </summary>
        private IDmsConfigurationHandler DmsConfigurationHandler => _dmsConfigurationHandler ?? (_dmsConfigurationHandler = DmsServiceProvider.GetService<IDmsConfigurationHandler>());

        /// <summary>
        /// Gets the order persistence service.
        /// </summary>
        private IOrderPersistenceService OrderPersistenceService => _orderPersistenceService ?? (_orderPersistenceService = DmsServiceProvider.GetService<IOrderPersistenceService>());

        /// <summary>
        /// Executes the semantics relevant to the order
        /// </summary>
        /// <param name="sourceField">The name of the current field / control</param>
        /// <param name="nativeMask">The current order mask</param>
        public void Execute(string sourceField, IMask nativeMask)
        {
            // A null mask skips all work, and because Execute returns void the outcome of the
            // semantic is never passed back to the caller.
            bool executeResult = false;
            if (nativeMask != null)
            {
                executeResult = this.ExecuteSemanticForMask(sourceField, nativeMask);
            }
        }

        /// <summary>
        /// Executes the semantics relevant to the order
        /// </summary>
        /// <param name="sourceField">The name of the current field / control</param>
        /// <param name="nativeMask">The current order mask</param>
        private bool ExecuteSemanticForMask(string sourceField, IMask nativeMask)
        {
            // result stays false unless a matched order reaches the field-writing stage; there it
            // holds the AND of every SetFieldByName call, so a single target field missing from
            // the mask turns it false.
            bool result = false;

            // orderId is filled only by whichever of the three source-field branches runs; for any
            // other field name it stays empty and the lookup below is skipped, leaving the mask
            // untouched.
            string orderId = string.Empty;

            // The recorder scope wraps the whole run so every RecordInformation call below is
            // logged under this op code; the early returns inside the block still dispose the
            // scope.
            using (IRecorderScope recorder = DmsRecorder.RecordScope(Reasons.Functions, OpCodes.MaskSemanticsModule.ExecuteSemanticForMaskByOrder,
                                                "{0} | {1}",
                                                "Entering Execution of Masksemantic for Order - control: ",
                                                string.IsNullOrEmpty(sourceField) ? "<null or empty>" : sourceField))
            {
                #region Validate Ordernumber

                // A null or empty source field is treated as a reset: every order field is blanked
                // and true is returned, unlike the other clearing paths, which return false.
                if (string.IsNullOrEmpty(sourceField))
                {
                    this.DeleteOrderInfo(nativeMask);
                    return true;
                }

                // When the name changes, the id comes from TMP_AUFTRAG_AJ_NR, which the other two
                // branches keep as a copy of the year number; it is pushed into AUFTRAG_AJ_NR so
                // both fields agree before the lookup.
                if (sourceField == "AUFTRAG_BEZ")
                {
                    // check if AUFTRAG_BEZ has content
                    string ordername = this.GetSafeFieldValue("AUFTRAG_BEZ", nativeMask);
                    recorder.RecordInformation("sourceField {0} | has value {1}", sourceField, ordername);
                    // A cleared name clears the whole order and returns false without any lookup.
                    if (string.IsNullOrEmpty(ordername))
                    {
                        // no ordername, clear data
                        this.DeleteOrderInfo(nativeMask);
                        return false;
                    }

                    // fill AUFTRAG_AJ_NR as well
                    orderId = this.GetSafeFieldValue("TMP_AUFTRAG_AJ_NR", nativeMask);
                    this.SetFieldByName("AUFTRAG_AJ_NR", nativeMask, orderId);
                }

                // An entry in AUFTRAG_AJ_NR is normalised through InputFormatter with the
                // ORDERNUMBER format, and the possibly rewritten id is mirrored into
                // TMP_AUFTRAG_AJ_NR so that a later name change can find it.
                if (sourceField == "AUFTRAG_AJ_NR")
                {
                    // check if AUFTRAG_AJ_NR has content
                    orderId = this.GetSafeFieldValue("AUFTRAG_AJ_NR", nativeMask);
                    recorder.RecordInformation("sourceField {0} | has value {1}", sourceField, orderId);

                    if (string.IsNullOrEmpty(orderId))
                    {
                        // no orderId, clear data
                        this.DeleteOrderInfo(nativeMask);
                        return false;
                    }

                    // with the current semantics, data relevant to order remains unchanged - formatting of orderId must be performed...
                    string formattedId = string.Format(new InputFormatter(), "{0:ORDERNUMBER}", orderId);
                    // The comparison is ordinal, so the field is rewritten and logged only when
                    // formatting actually changed the text; an id that is already formatted causes
                    // no write.
                    if (!string.Equals(orderId, formattedId))
                    {
                        // it seems that formatter found something to be formatted
                        orderId = formattedId;
                        recorder.RecordInformation("OrderId formatted | has value {0}", orderId);
                        // The formatted id replaces what the user typed, so the mask shows the
                        // normalised form before the lookup runs.
                        this.SetFieldByName("AUFTRAG_AJ_NR", nativeMask, orderId);
                    }

                    // Transfer AuftragsAJNr
                    this.SetFieldByName("TMP_AUFTRAG_AJ_NR", nativeMask, orderId);
                }

                // The TMP path copies its id into AUFTRAG_AJ_NR without formatting, so the lookup
                // uses the id exactly as stored.
                if (sourceField == "TMP_AUFTRAG_AJ_NR")
                {
                    // check if TMP_AUFTRAG_AJ_NR has content
                    orderId = this.GetSafeFieldValue("TMP_AUFTRAG_AJ_NR", nativeMask);
                    recorder.RecordInformation("sourceField {0} | has value {1}", sourceField, orderId);
                    if (string.IsNullOrEmpty(orderId))
                    {
                        // no orderId, clear data
                        this.DeleteOrderInfo(nativeMask);
                        return false;
                    }

                    // Transfer AuftragsAJNr
                    this.SetFieldByName("AUFTRAG_AJ_NR", nativeMask, orderId);
                }
                #endregion

                // For a source field outside the three handled names orderId is still empty here,
                // so nothing is looked up and false is returned.
                if (!string.IsNullOrEmpty(orderId))
                {
                    // get order data
                    IOrder currentOrder = this.GetOrderById(orderId);
                    // If no order has that YearNumber, the mask is left as it is and false is
                    // returned; the fields are not cleared in this case.
                    if (currentOrder != null)
                    {
                        recorder.RecordInformation("Order found, executing semantic");
                        // For a name entry, the order found through the stored id must carry
                        // exactly the name in the mask (ordinal, case-sensitive); otherwise the
                        // id, employee and company-structure fields are blanked but the typed name
                        // is kept.
                        if (sourceField == "AUFTRAG_BEZ")
                        {
                            // check if current ordername matches masks ordername
                            if (!string.Equals(currentOrder.Name, this.GetSafeFieldValue("AUFTRAG_BEZ", nativeMask)))
                            {
                                recorder.RecordInformation("Data from Database (Ordername) does not correspond to maskinformation - clearing order");

                                this.SetFieldByName("TMP_AUFTRAG_AJ_NR", nativeMask, string.Empty);
                                this.SetFieldByName("AUFTRAG_VERANTW", nativeMask, string.Empty);
                                this.SetFieldByName("AUFTRAG_AJ_NR", nativeMask, string.Empty);
                                this.SetFieldByName("KZL_UNT_ID", nativeMask, string.Empty);
                                this.SetFieldByName("KZL_NL_ID", nativeMask, string.Empty);
                                this.SetFieldByName("KZL_KST_ID", nativeMask, string.Empty);
                                this.SetFieldByName("KZL_SG_ID", nativeMask, string.Empty);

                                return false;
                            }
                        }

                        // For an id entry, the order's YearNumber is compared with the mask value
                        // after formatting; on a mismatch the name, employee, id and structure
                        // fields are blanked, while TMP_AUFTRAG_AJ_NR keeps its copy.
                        if (sourceField == "AUFTRAG_AJ_NR")
                        {
                            // check if current orderId matches masks orderId
                            if (!string.Equals(currentOrder.YearNumber, this.GetSafeFieldValue("AUFTRAG_AJ_NR", nativeMask)))
                            {
                                recorder.RecordInformation("Data from Database (OrderId) does not correspond to maskinformation - clearing order");

                                this.SetFieldByName("AUFTRAG_BEZ", nativeMask, string.Empty);
                                this.SetFieldByName("AUFTRAG_VERANTW", nativeMask, string.Empty);
                                this.SetFieldByName("AUFTRAG_AJ_NR", nativeMask, string.Empty);
                                this.SetFieldByName("KZL_UNT_ID", nativeMask, string.Empty);
                                this.SetFieldByName("KZL_NL_ID", nativeMask, string.Empty);
                                this.SetFieldByName("KZL_KST_ID", nativeMask, string.Empty);
                                this.SetFieldByName("KZL_SG_ID", nativeMask, string.Empty);

                                return false;
                            }
                        }

                        // An order id of 999999 counts as mail merge (see IsMailMerge), so the
                        // method returns false before any field is written and the mask keeps
                        // whatever the user entered.
                        if (this.IsMailMerge(orderId))
                        {
                            return false;  // do nothing at all!
                        }

                        recorder.RecordInformation("Setting various order information");

                        // set ordername
                        result = this.SetFieldByName("AUFTRAG_BEZ", nativeMask, currentOrder.Name);

                        // set resposible employee
                        result &= this.SetFieldByName("AUFTRAG_VERANTW", nativeMask, currentOrder.ResponsibleEmployee);

                        // Company structure is filled only when the company identifier is
                        // positive. Branch, cost centre and subject group are then written only
                        // when non-empty, so existing values in those fields survive for an order
                        // that lacks them.
                        if (currentOrder.Company.Identifier > 0)
                        {
                            recorder.RecordInformation("Order selected - Setting various companystructure information by order context");
                            result &= this.SetFieldByName("KZL_UNT_ID", nativeMask, Convert.ToString(currentOrder.Company.Identifier));
                            if (!string.IsNullOrEmpty(currentOrder.Branch.Identifier))
                            {
                                result &= this.SetFieldByName("KZL_NL_ID", nativeMask, currentOrder.Branch.Identifier);
                            }

                            if (!string.IsNullOrEmpty(currentOrder.CostCentre.Identifier))
                            {
                                result &= this.SetFieldByName("KZL_KST_ID", nativeMask, currentOrder.CostCentre.Identifier);
                            }

                            if (!string.IsNullOrEmpty(currentOrder.SubjectGroup.Identifier))
                            {
                                result &= this.SetFieldByName("KZL_SG_ID", nativeMask, currentOrder.SubjectGroup.Identifier);
                            }
                        }

                        // Case file number and client are written only for orders other than the
                        // configured placeholder; for the placeholder both fields keep their
                        // current contents.
                        if (this.IsLawfilePlaceHolderOrder(orderId) == false)
                        {
                            recorder.RecordInformation("Order is not a Placeholder - setting lawfile and client identifiers");

                            // The case file number and client identifier are copied from the order
                            // even when empty, which overwrites any value already in the mask.
                            result &= this.SetFieldByName("RA_AKTEN_NR", nativeMask, currentOrder.CaseFileCurrentNumber);

                            // Besonderheit: bei Phantasieakte das Mandantenfeld nicht belegen
                            result &= this.SetFieldByName("MANDANT_ID", nativeMask, currentOrder.Client.Identifier);
                        }
                    }
                }
            }

            // Reached after a full write, a missing order or an unhandled source field; only the
            // full write can yield true.
            return result;
        }

        /// <summary>
        /// Clears all fields relevant to order semantics
        /// </summary>
        /// <param name="nativeMask">The native mask.</param>
        private void DeleteOrderInfo(IMask nativeMask)
        {
            // Each SetFieldByName call is skipped silently when the mask lacks that field, so the
            // same routine serves masks that carry only some of these fields.
            DmsRecorder.Record(Reasons.Functions, OpCodes.MaskSemanticsModule.DeleteOrderInfo, "Deleting Order Information");

            this.SetFieldByName("AUFTRAG_BEZ", nativeMask, string.Empty);
            this.SetFieldByName("TMP_AUFTRAG_AJ_NR", nativeMask, string.Empty);
            this.SetFieldByName("AUFTRAG_VERANTW", nativeMask, string.Empty);
            this.SetFieldByName("AUFTRAG_AJ_NR", nativeMask, string.Empty);
            this.SetFieldByName("KZL_UNT_ID", nativeMask, string.Empty);
            this.SetFieldByName("KZL_NL_ID", nativeMask, string.Empty);
            this.SetFieldByName("KZL_KST_ID", nativeMask, string.Empty);
            this.SetFieldByName("KZL_SG_ID", nativeMask, string.Empty);
            this.SetFieldByName("RA_AKTEN_NR", nativeMask, string.Empty);
        }

        /// <summary>
        /// retrieves order that matches given orderId
        /// </summary>
        /// <param name="orderId">current orderId</param>
        /// <returns>Order, if no matching order is found, null is returned</returns>
        private IOrder GetOrderById(string orderId)
        {
            DmsRecorder.Record(Reasons.Functions, OpCodes.MaskSemanticsModule.GetOrderById, "Reading order for orderId {0}", Convert.ToString(orderId));
            // The lambda matches YearNumber against the id with string equality, which is ordinal
            // and case-sensitive; callers treat a null result as no order found.
            return this.OrderPersistenceService.GetOrder(o => o.YearNumber == orderId);
        }

        /// <summary>
        /// checks if currenty selected order is a placeholder order
        /// </summary>
        /// <param name="orderId">Identifies the order.</param>
        /// <returns>true if so, false if not</returns>
        private bool IsLawfilePlaceHolderOrder(string orderId)
        {
            bool result = false;

            // The key comes from the configuration handler under PELDEREL-Modell / PH_AUFTRAG; only
            // its part before the first '@' is used as the placeholder order id.
            string lawfileOrderKey = this.DmsConfigurationHandler.GetConfigurationValue("PELDEREL-Modell", "PH_AUFTRAG", "333333@Phantasy-Akte");
            DmsRecorder.Record(Reasons.Functions, OpCodes.MaskSemanticsModule.GetOrderById, "Checking for Placeholder Order");

            // split second parameter - used to indicate mandant
            string[] orderItemParts = lawfileOrderKey.Split('@');

            // Example: with the key "333333@Phantasy-Akte" the split gives "333333" and
            // "Phantasy-Akte", so an orderId of "333333" matches, ignoring case; a key without '@'
            // is compared whole, and an empty first part never matches.
            if ((!string.IsNullOrEmpty(orderItemParts[0])) && (string.Equals(orderId, orderItemParts[0], StringComparison.OrdinalIgnoreCase)))
            {
                result = true;
            }

            DmsRecorder.Record(Reasons.Functions, OpCodes.MaskSemanticsModule.GetOrderById, "Order is of placeholder type: {0}", result ? "TRUE" : "FALSE");
            return result;
        }

        /// <summary>
        /// Checks if document should be indexed via mailmerge
        /// </summary>
        /// <param name="orderId">Identifies the order.</param>
        /// <returns>true if so, false if not</returns>
        private bool IsMailMerge(string orderId)
        {
            // This is an exact ordinal comparison, so only the literal id 999999 qualifies; a
            // padded or differently formatted variant does not.
            if (string.Equals(orderId, "999999"))
            {
                return true;
            }

            return false;
        }
    }
}
