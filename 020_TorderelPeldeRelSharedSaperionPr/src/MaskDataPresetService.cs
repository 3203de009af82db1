/*
 * Prefills an entry mask with client, order or case-file numbers and lets dependent mask semantics
 * react to the new value. A caller first passes the mask object to SetCurrentMask, which converts
 * it to IMask and keeps it in CurrentMask; every later call works on that mask until it is
 * replaced. Each Set method writes one key field and then hands a context table (a semantic
 * service mapped to a field name) plus the mask to the mask control. GetClientData reads the
 * client field back and loads the client record through the persistence service.
 */
using System;
using System.Collections.Generic;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.PeldeRel.Shared.Saperion;
using Torderel.PeldeRel.Shared.Saperion.Interfaces;
using Torderel.PeldeRel.Shared.Saperion.Interfaces.Presentation;
using Torderel.PeldeRel.Shared.Saperion.LowLevel.Api;

namespace Torderel.PeldeRel.Shared.Saperion.Presentation
{
    /// <summary>
    /// Class <see cref="MaskDataPresetService"/>
    /// </summary>
    [DmsService(typeof (IMaskDataPresetService))]
    public sealed class MaskDataPresetService : MaskBaseService, IMaskDataPresetService
    {
        #region Privates

        /// <summary>
        /// Backing fields for the lazily resolved services below; each stays null until first use
        /// and is then reused for the lifetime of this instance.
        /// </summary>
        private IClientPersistenceService _clientPersistenceService;
        private IMaskControl _maskControl;

        /// <summary>
        /// maskStrategy for client (includes two strategies: 'lawfilenumber' and 'client')
        /// </summary>
        private IMaskSemanticBase _maskSemanticClient;
        /// <summary>
        /// maskStrategy for lawfilenumber (no default-controlname needed)
        /// </summary>
        private IMaskSemanticBase _maskSemanticLawfile;
        private IMaskSemanticBase _maskSemanticOrder;
        private IMaskSemanticBase _maskSemanticCompanyStructure;

        /// <summary>
        /// Context tables, each built once on first access, mapping a semantic service to the mask
        /// field name it is run with; an empty string stands where no field name is given.
        /// </summary>
        private IDictionary<IMaskSemanticBase, string> _clientContextStrategies;
        private IDictionary<IMaskSemanticBase, string> _orderContextStrategies;
        private IDictionary<IMaskSemanticBase, string> _caseFileContextStrategies;

        /// <summary>
        /// Resolved on first access; a null result from the provider is not kept, so the next
        /// access asks the provider again.
        /// </summary>
        private IClientPersistenceService ClientPersistenceService
        {
            get
            {
                return _clientPersistenceService ??
                       (_clientPersistenceService = DmsServiceProvider.GetService<IClientPersistenceService>());
            }
        }

        /// <summary>
        /// Method <see cref="SetCurrentMask"/>
        /// </summary>
        /// <param name="saperionMask"></param>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="DmsPresentationException"></exception>
        public void SetCurrentMask(object saperionMask)
        {
            if (null == saperionMask)
            {
                throw new ArgumentNullException("saperionMask", "NO saperion-mask given!");
            }

            // If the conversion yields null, CurrentMask is already overwritten with null before
            // the exception is thrown, so a previously set mask is dropped and later calls fail in
            // GuardCurrentMask.
            CurrentMask = ToNative<IMask>(typeof (Mask), saperionMask);

            if (null == CurrentMask)
            {
                throw new DmsPresentationException("NO valid saperion-mask (IMask)!");
            }
        }

        /// <summary>
        /// Method <see cref="GetClientData"/>
        /// </summary>
        /// <returns></returns>
        /// <exception cref="DmsPresentationException"></exception>
        public IClient GetClientData()
        {
            try
            {
                // Throws DmsPresentationException until SetCurrentMask has succeeded; the catch
                // below records it and rethrows it unchanged.
                GuardCurrentMask();

                // Yields null when the client field on the mask is empty.
                return GetRelevantClientData();
            }
            catch (Exception ex)
            {
                // Exceptions that DmsExceptionHelper classes as system exceptions pass through
                // unrecorded. Everything else is recorded once here, then rethrown as is if it is
                // already a DmsPresentationException or wrapped in one, so callers see a single
                // exception type for non-system failures.
                if (DmsExceptionHelper.IsSystemException(ex))
                {
                    throw;
                }

                DmsRecorder.RecordError(OpCodes.MasksModule.GetClientData, ex);

                if (DmsExceptionHelper.IsOfType<DmsPresentationException>(ex))
                {
                    throw;
                }

                throw new DmsPresentationException("Error in GetClientData -> see inner-exception", ex);
            }
        }

        /// <summary>
        /// Method <see cref="SetClientData"/>
        /// </summary>
        /// <param name="client"></param>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="DmsPresentationException"></exception>
        public void SetClientData(IClient client)
        {
            // Checked outside the try, so this ArgumentNullException reaches the caller unrecorded
            // and unwrapped.
            if (null == client)
            {
                throw new ArgumentNullException("client", "client-data is <null>!");
            }

            try
            {
                this.GuardCurrentMask();

                // The field is written before the strategies run, so they work on a mask that
                // already holds the new client identifier.
                SetRelevantClientData(client);
                RunMaskStrategiesForContext(ClientContextStrategies);
            }
            catch (Exception exception)
            {
                // Same handling as in GetClientData, recorded under the SetClientData op code.
                if (DmsExceptionHelper.IsSystemException(exception))
                {
                    throw;
                }

                DmsRecorder.RecordError(OpCodes.MasksModule.SetClientData, exception);

                if (DmsExceptionHelper.IsOfType<DmsPresentationException>(exception))
                {
                    throw;
                }

                throw new DmsPresentationException("Error in SetClientData -> see inner-exception", exception);
            }
        }

        /// <summary>
        /// Method <see cref="SetOrderData"/>
        /// </summary>
        /// <param name="order"></param>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="DmsPresentationException"></exception>
        public void SetOrderData(IOrder order)
        {
            if (null == order)
            {
                throw new ArgumentNullException("order", "order-data is <null>!");
            }

            try
            {
                GuardCurrentMask();

                // Writes the order's year number, then runs the order context, whose table gives
                // every semantic a field name.
                SetRelevantOrderData(order);
                RunMaskStrategiesForContext(OrderContextStrategies);
            }
            catch (Exception ex)
            {
                if (DmsExceptionHelper.IsSystemException(ex))
                {
                    throw;
                }

                DmsRecorder.RecordError(OpCodes.MasksModule.SetOrderData, ex);

                if (DmsExceptionHelper.IsOfType<DmsPresentationException>(ex))
                {
                    throw;
                }

                throw new DmsPresentationException("Error in SetOrderData -> see inner-exception", ex);
            }
        }

        /// <summary>
        /// Method <see cref="SetCaseFileData"/>
        /// </summary>
        /// <param name="caseFile"></param>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="DmsPresentationException"></exception>
        public void SetCaseFileData(ICaseFile caseFile)
        {
            if (null == caseFile)
            {
                throw new ArgumentNullException("caseFile", "caseFile-data is <null>!");
            }

            try
            {
                GuardCurrentMask();

                // A null CaseFileReference makes this throw NullReferenceException, which then
                // goes through the handler below like any other failure.
                SetRelevantCaseFileData(caseFile);
                RunMaskStrategiesForContext(CaseFileContextStrategies);
            }
            catch (Exception exception)
            {
                if (DmsExceptionHelper.IsSystemException(exception))
                {
                    throw;
                }

                DmsRecorder.RecordError(OpCodes.MasksModule.SetCaseFileData, exception);

                if (DmsExceptionHelper.IsOfType<DmsPresentationException>(exception))
                {
                    throw;
                }

                throw new DmsPresentationException("Error in SetCaseFileData -> see inner-exception", exception);
            }
        }

        #endregion
        #region Properties

        /// <summary>
        /// property <see cref="CurrentMask"/>
        /// </summary>
        private IMask CurrentMask { get; set; }

        /// <summary>
        /// Mask control that executes a context table against a mask; resolved on first use like
        /// the other services.
        /// </summary>
        private IMaskControl MaskControl
        {
            get { return _maskControl ?? (_maskControl = DmsServiceProvider.GetService<IMaskControl>()); }
        }

        /// <summary>
        /// property <see cref="MasKSemanticLawfile"/>
        /// </summary>
        private IMaskSemanticBase MasKSemanticLawfile
        {
            get
            {
                // Fetched from the provider by the name "Lawfile_MaskSemantic"; the other semantic
                // properties follow the same pattern with their own names.
                return _maskSemanticLawfile ??
                       (_maskSemanticLawfile = DmsServiceProvider.GetService<IMaskSemanticBase>("Lawfile_MaskSemantic"));
            }
        }

        /// <summary>
        /// Method <see cref="MaskSemanticOrder"/>
        /// </summary>
        private IMaskSemanticBase MaskSemanticOrder
        {
            get
            {
                return _maskSemanticOrder ??
                       (_maskSemanticOrder = DmsServiceProvider.GetService<IMaskSemanticBase>("Order_MaskSemantic"));
            }
        }

        /// <summary>
        /// property <see cref="MaskSemanticClient"/>
        /// </summary>
        private IMaskSemanticBase MaskSemanticClient
        {
            get
            {
                return _maskSemanticClient ??
                       (_maskSemanticClient = DmsServiceProvider.GetService<IMaskSemanticBase>("Client_MaskSemantic"));
            }
        }

        private IMaskSemanticBase MaskSemanticCompanyStructure
        {
            get
            {
                return _maskSemanticCompanyStructure ??
                       (_maskSemanticCompanyStructure =
                           DmsServiceProvider.GetService<IMaskSemanticBase>("CompanyStructure_MaskSemantic"));
            }
        }

        /// <summary>
        /// Reading the initializer resolves all four semantic properties. A null semantic makes the
        /// Dictionary initializer throw ArgumentNullException, and two properties returning the
        /// same instance throw ArgumentException for a duplicate key; in both cases the field stays
        /// null and the next access tries again.
        /// </summary>
        private IDictionary<IMaskSemanticBase, string> ClientContextStrategies
        {
            get
            {
                if (null == _clientContextStrategies)
                {
                    // In the client context only the client and company-structure semantics get
                    // field names; the law-file and order semantics get empty strings.
                    _clientContextStrategies = new Dictionary<IMaskSemanticBase, string>
                                                    {
                                                        {MasKSemanticLawfile, string.Empty},
                                                        {MaskSemanticOrder, string.Empty},
                                                        {MaskSemanticClient, "MANDANT_ID"},
                                                        {MaskSemanticCompanyStructure, "KZL_UNT_ID"}
                                                    };
                }
                return _clientContextStrategies;
            }
        }

        /// <summary>
        /// Same four semantics as the client context, but each is paired with a field name,
        /// including AUFTRAG_AJ_NR and RA_AKTEN_NR, which SetOrderData and SetCaseFileData write.
        /// </summary>
        private IDictionary<IMaskSemanticBase, string> OrderContextStrategies
        {
            get
            {
                if (_orderContextStrategies == null)
                {
                    _orderContextStrategies = new Dictionary<IMaskSemanticBase, string>
                                              {
                                                 {MaskSemanticOrder, "AUFTRAG_AJ_NR"},
                                                 {MaskSemanticCompanyStructure, "KZL_UNT_ID"},
                                                 {MasKSemanticLawfile,"RA_AKTEN_NR"},
                                                 {MaskSemanticClient,"MANDANT_ID"}
                                              };
                }

                return _orderContextStrategies;
            }
        }

        /// <summary>
        /// Holds the same pairs of semantic and field name as the order context, listed in a
        /// different sequence.
        /// </summary>
        private IDictionary<IMaskSemanticBase, string> CaseFileContextStrategies
        {
            get
            {
                if (_caseFileContextStrategies == null)
                {
                    _caseFileContextStrategies = new Dictionary<IMaskSemanticBase, string>
                                                 {
                                                    {MasKSemanticLawfile,"RA_AKTEN_NR"},
                                                    {MaskSemanticClient,"MANDANT_ID"},
                                                    {MaskSemanticOrder, "AUFTRAG_AJ_NR"},
                                                    {MaskSemanticCompanyStructure, "KZL_UNT_ID"}
                                                 };
                }

                return _caseFileContextStrategies;
            }
        }

        #endregion
        #region Privates

        /// <summary>
        /// Precondition shared by GetClientData and the Set methods; only SetCurrentMask fills
        /// CurrentMask.
        /// </summary>
        private void GuardCurrentMask()
        {
            if (null == CurrentMask)
            {
                throw new DmsPresentationException("current-mask is <null>!");
            }
        }

        /// <summary>
        /// Method <see cref="GetRelevantClientData"/>
        /// </summary>
        private IClient GetRelevantClientData()
        {
            // MANDANT_ID is read from the current mask; a null or empty value returns null without
            // calling the persistence service, otherwise the value is the id for GetClientById.
            // Example: a field holding "4711" leads to GetClientById("4711").
            IClient clientData = null;

            /* read "unique" field from VA_MANDANT */
            var clientNo = GetSafeFieldValue("MANDANT_ID", CurrentMask);
            if (!string.IsNullOrEmpty(clientNo))
            {
                /* Get relevant informations via persistenceLayer for client (by clientNumber) */
                clientData = ClientPersistenceService.GetClientById(clientNo);
            }

            return clientData;
        }

        /// <summary>
        /// Method <see cref="SetRelevantClientData"/>
        /// </summary>
        /// <param name="client"></param>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException"></exception>
        private void SetRelevantClientData(IClient client)
        {
            // Repeats the public method's null check, so this helper also rejects null when called
            // directly.
            if (null == client)
            {
                throw new ArgumentNullException("client", "client-data is <null>!");
            }

            // MANDANT_ID is the same field GetRelevantClientData reads back.
            SetFieldByName("MANDANT_ID", CurrentMask, client.Identifier);
        }

        /// <summary>
        /// Method <see cref="SetRelevantOrderData"/>
        /// </summary>
        /// <param name="order"></param>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException"></exception>
        private void SetRelevantOrderData(IOrder order)
        {
            if (null == order)
            {
                throw new ArgumentNullException("order", "order-data is <null>!");
            }

            // AUFTRAG_AJ_NR receives the order's YearNumber; the order and case-file context
            // tables name this same field.
            SetFieldByName("AUFTRAG_AJ_NR", CurrentMask, order.YearNumber);
        }

        /// <summary>
        /// Method <see cref="SetRelevantCaseFileData"/>
        /// </summary>
        /// <param name="caseFile"></param>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException"></exception>
        private void SetRelevantCaseFileData(ICaseFile caseFile)
        {
            if (null == caseFile)
            {
                throw new ArgumentNullException("caseFile", "caseFile-data is <null>!");
            }

            SetFieldByName("RA_AKTEN_NR", CurrentMask, caseFile.CaseFileReference.Number);
        }

        /// <summary>
        /// Method <see cref="RunMaskStrategiesForContext"/>
        /// </summary>
        /// <param name="maskStrategies"></param>
        /// <exception cref="ArgumentNullException"></exception>
        private void RunMaskStrategiesForContext(IDictionary<IMaskSemanticBase, string> maskStrategies)
        {
            // The three context properties never return null, so this check only matters for other
            // callers.
            if (null == maskStrategies)
            {
                throw new ArgumentNullException("maskStrategies", "NO mask-strategies!");
            }

            // The whole table and the current mask go to the mask control in one call; how the
            // entries are processed is decided by ExecuteServicesByContext.
            MaskControl.ExecuteServicesByContext(maskStrategies, CurrentMask);
        }
        #endregion
    }
}
