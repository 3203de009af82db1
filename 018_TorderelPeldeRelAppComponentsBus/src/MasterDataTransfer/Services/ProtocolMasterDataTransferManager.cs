/*
 * Writes a transfer log into the document management protocol store and copies most entries to the
 * diagnostic recorder. The log opens on first use: nearly every public writer calls InitProtocol,
 * which opens a log only while ProtocolGuid is empty, stores the file path and starts the
 * stopwatch. Writers look up texts by resource key through GetTextFromResource and fill them with
 * arguments. Several writers also update the counts or the result code of a TransferResult.
 * CloseProtocol writes the elapsed time, ends the log, may delete the file, and clears the guid
 * and path so the next write opens a new log.
 */
using System;
using System.Diagnostics;
using System.IO;
using Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer.OpCodes;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Exceptions.MasterDataTransfer;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.Framework.Diagnostics.RealTimeTracing;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ResourceDataModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;

namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer.Services
{
    /// <summary>
    /// Der Komponentenprotokoll Service
    /// </summary>
    [Service(typeof(IProtocolMasterDataTransferManager))]
    public sealed class ProtocolMasterDataTransferManager : IProtocolMasterDataTransferManager
    {
        /// <summary>
        /// Work item that supplies the service container; it provides the resource manager and
        /// builds exception messages.
        /// </summary>
        private readonly WorkItem workItem;

        /// <summary>
        /// Cached resource manager, filled on first access through the ResourceDataManager
        /// property.
        /// </summary>
        private IResourceDataManager _resourceDataManager;

        /// <summary>
        /// Backing field for StopWatch; once created, the same instance serves every protocol this
        /// service opens.
        /// </summary>
        private Stopwatch _stopWatch;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProtocolMasterDataTransferManager"/> class. 
        /// </summary>
        /// <param name="workItem">The work item.</param>
        public ProtocolMasterDataTransferManager([ServiceDependency] WorkItem workItem)
        {
            // Only stores the work item; no protocol is opened and no service is resolved here.
            this.workItem = workItem;
        }

        #region IMasterDataTransferProtocolService Members

        #region Properties

        private IResourceDataManager ResourceDataManager
        {
            get
            {
                // Resolves the service from the work item on the first call and caches it, so
                // later lookups reuse the same instance.
                return this._resourceDataManager ?? (this._resourceDataManager = this.workItem.Services.Get<IResourceDataManager>(true));
            }
        }

        /// <summary>
        /// Handle of the open protocol; Guid.Empty means none is open, which is what InitProtocol
        /// tests and what CloseProtocol restores.
        /// </summary>
        private Guid ProtocolGuid { get; set; }

        /// <summary>
        /// Full file path of the open protocol; it is empty when the store gave no usable location
        /// or name, and after closing.
        /// </summary>
        private string ProtocolPath { get; set; }

        private Stopwatch StopWatch
        {
            get
            {
                // Created on first use, so InitProtocol and CloseProtocol always work on the same
                // instance.
                if (this._stopWatch == null)
                {
                    this._stopWatch = new Stopwatch();
                }

                return this._stopWatch;
            }
        }
        #endregion

        /// <summary>
        /// Holt den Protokollpfad
        /// </summary>
        public string GetProtocolPath()
        {
            // A blank path triggers opening. If a protocol is already open but the store gave no
            // location, InitProtocol returns at once and the empty path is returned unchanged.
            if (string.IsNullOrWhiteSpace(this.ProtocolPath))
            {
                this.InitProtocol(false);
            }

            return this.ProtocolPath;
        }

        /// <summary>
        /// Initialisiert das Protokoll
        /// </summary>
        public void InitProtocol(bool singleMasterDataTransfer)
        {
            using (DmsRecorder.RecordScope(Reasons.Debug, ProtocolMasterDataTransferManagerModule.InitProtocol, null, Namespace.TraceCategory, this))
            {
                // Repeated calls leave the open protocol in place. This includes the calls every
                // writer makes, so the title chosen by the first call stays in effect until
                // CloseProtocol.
                if (this.ProtocolGuid != Guid.Empty)
                {
                    return;
                }

                // The flag only chooses between two fixed titles; nothing else in this class
                // depends on it.
                string protocolTitle = singleMasterDataTransfer ? "Einzel-Stammdatenübernahme PELDEREL classic" : "Stammdatenübernahme PELDEREL classic";
                this.ProtocolGuid = DmsProtocol.InitializeProtocol(protocolTitle, null, "K0005198", null);
                // The path is kept so CloseProtocol can delete the file. Location and name must
                // both be non-blank, otherwise the path stays empty and deletion is skipped.
                IDmsProtocolStoreInfo storeInfo = DmsProtocol.GetProtocolStoreInformation(this.ProtocolGuid);
                if (storeInfo != null && !string.IsNullOrWhiteSpace(storeInfo.Location) && !string.IsNullOrWhiteSpace(storeInfo.Name))
                {
                    this.ProtocolPath = Path.Combine(storeInfo.Location, storeInfo.Name);
                }
                else
                {
                    this.ProtocolPath = string.Empty;
                }

                // Timing starts once per opened protocol, because the guard above returns before
                // reaching this line on repeated calls. WriteDuration reads the elapsed time when
                // the protocol is closed.
                this.StopWatch.Restart();
            }
        }

        /// <summary>Überschrift eines Objekts schreiben</summary>
        /// <param name="resourceDataHandlerKey">Ressourcenschlüssel</param>
        /// <param name="precedingNewLines">Anzahl führender Zeilenumbrüche</param>
        /// <param name="parametersForResourceText">Parameter für den Ressourcen-Text</param>
        public void HeaderObject(string resourceDataHandlerKey, int precedingNewLines = 1, params object[] parametersForResourceText)
        {
            // Opens the protocol if needed, then formats the resource text with the given
            // parameters before writing the framed header.
            this.InitProtocol(false);
            string resourceDataHandler = this.GetTextFromResource(resourceDataHandlerKey, parametersForResourceText);
            this.WriteHeaderText(resourceDataHandler, precedingNewLines);
        }

        /// <summary>Überschrift eines Objekts schreiben</summary>
        /// <param name="text">Text</param>
        /// <param name="precedingNewLines">Anzahl führender Zeilenumbrüche</param>
        public void HeaderObjectText(string text, int precedingNewLines = 1)
        {
            // Writes the given text without a resource lookup and without calling InitProtocol, so
            // it relies on a protocol already being open.
            this.WriteHeaderText(text, precedingNewLines);
        }

        /// <summary>
        /// Protkolliert und setzt die Zählvariablen bei einem Einzel-MasterDataTransfer
        /// </summary>
        /// <param name="opCode"></param>
        /// <param name="traceCategory"></param>
        /// <param name="transferResult"></param>
        /// <param name="success">Bei einem MasterDataTransfer mit mehreren Elementen wird von einer erfolgreichen Übernahme ausgegangen</param>
        /// <param name="itemName">Name des Elements vom MasterDataTransfer</param>
        public void ProtokollAndSetCountsSingleTransfer(OPCode opCode, string traceCategory, TransferResult transferResult, bool success, string itemName)
        {
            // A null name becomes empty before it is used as the format argument of the resource
            // text.
            if (itemName == null)
            {
                itemName = string.Empty;
            }

            // A blank category falls back to the namespace default; every public writer here does
            // the same.
            if (string.IsNullOrWhiteSpace(traceCategory))
            {
                traceCategory = Namespace.TraceCategory;
            }

            if (transferResult != null)
            {
                // A single transfer counts as one item either way. Success gives a total of 1 with
                // 1 successful; failure gives a total of 1 with 0 successful.
                transferResult.SetCounts(1, success ? 1 : 0);
                // Only a canceled result is written at this point, through Result; any other code
                // is left for the caller to report.
                if (transferResult.ResultCode == ResultCode.Canceled)
                {
                    this.Result(opCode, traceCategory, transferResult);
                }
            }

            // Success and failure use different resource texts, each formatted with the item name.
            string resourceDataKey = success ? "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_ProtokollAndSetCountsSingleTransfer" : "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_ProtokollAndSetCountsSingleTransferWarning";
            string text = this.GetTextFromResource(resourceDataKey, new object[] { itemName });

            DmsRecorder.RecordInformation(Reasons.ProgramFlow, opCode, traceCategory, text);
            // The text goes both to the recorder and to the protocol, followed by an empty line as
            // separator.
            DmsProtocol.WriteLine(this.ProtocolGuid, text);
            DmsProtocol.WriteLine(this.ProtocolGuid, "");
        }

        /// <summary>
        /// Protkolliert und setzt die Zählvariablen bei einem Objekt-MasterDataTransfer
        /// </summary>
        /// <param name="opCode"></param>
        /// <param name="traceCategory"></param>
        /// <param name="transferResult"></param>
        /// <param name="countSuccessful"></param>
        /// <param name="countTotal"></param>
        /// <param name="resourceDataHandlerKeyObjectName"></param>
        public void ProtokollAndSetCounts(OPCode opCode, string traceCategory, TransferResult transferResult, int countSuccessful, int countTotal, string resourceDataHandlerKeyObjectName)
        {
            if (string.IsNullOrWhiteSpace(traceCategory))
            {
                traceCategory = Namespace.TraceCategory;
            }

            if (transferResult != null)
            {
                // Total comes first, then successful, the same order used for single transfers.
                transferResult.SetCounts(countTotal, countSuccessful);
                if (transferResult.ResultCode == ResultCode.Canceled)
                {
                    this.Result(opCode, traceCategory, transferResult);
                }
            }

            // The object name is itself a resource key; its looked-up text becomes the third
            // format argument.
            string resourceDataHandler = this.GetTextFromResource(resourceDataHandlerKeyObjectName);
            // Example: with countSuccessful 3, countTotal 5 and a resolved object name, the
            // resource text receives 3, 5 and that name as placeholders 0, 1 and 2.
            string text = this.GetTextFromResource("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_ProtokollAndSetCounts", new object[] {countSuccessful, countTotal, resourceDataHandler});

            DmsRecorder.RecordInformation(Reasons.ProgramFlow, opCode, traceCategory, text);
            DmsProtocol.WriteLine(this.ProtocolGuid, text);
            DmsProtocol.WriteLine(this.ProtocolGuid, "");
        }

        /// <summary>
        /// Protkolliert und setzt ein Warning im Resultat
        /// </summary>
        /// <param name="opCode"></param>
        /// <param name="traceCategory"></param>
        /// <param name="transferResult"></param>
        /// <param name="text"></param>
        /// <param name="resourceDataHandlerKey"></param>
        /// <param name="exception"></param>
        /// <param name="addTextToResult"></param>
        /// <param name="parametersForResourceText"></param>
        public void ProtcolAndResultWarning(OPCode opCode, string traceCategory, TransferResult transferResult, string text, string resourceDataHandlerKey, Exception exception = null, bool addTextToResult = false, params object[] parametersForResourceText)
        {
            if (string.IsNullOrWhiteSpace(traceCategory))
            {
                traceCategory = Namespace.TraceCategory;
            }

            // The resource text takes priority. The plain text is used only when the lookup yields
            // a blank string, which happens for a blank key. A key with no resource entry returns
            // the key itself, so the plain text is ignored then.
            string resourceDataHandler = this.GetTextFromResource(resourceDataHandlerKey, parametersForResourceText);
            if (!string.IsNullOrWhiteSpace(text) && string.IsNullOrWhiteSpace(resourceDataHandler))
            {
                resourceDataHandler = text;
            }

            if (exception != null)
            {
                // The full exception goes to the recorder; the protocol only receives its message,
                // through Warning.
                DmsRecorder.RecordError(Reasons.ExceptionHandling, opCode, traceCategory, exception);
            }

            if (!string.IsNullOrWhiteSpace(resourceDataHandler))
            {
                DmsRecorder.RecordWarning(Reasons.Debug, opCode, traceCategory, resourceDataHandler);
            }

            if (transferResult != null)
            {
                // Warning is set whatever the previous code was, so an earlier Error or Success is
                // overwritten.
                transferResult.ResultCode = ResultCode.Warning;
                // The result text is replaced only on request and only when a text exists;
                // otherwise an earlier result text stays.
                if (addTextToResult && !string.IsNullOrWhiteSpace(resourceDataHandler))
                {
                    transferResult.Text = resourceDataHandler;
                }
            }

            // Writes the warning line to the protocol, opening the protocol first if needed.
            this.Warning(resourceDataHandler, exception);
        }

        /// <summary>
        /// Protkolliert und setzt ein Warning im Resultat bei einem MasterdataTransferObjekt
        /// </summary>
        /// <param name="opCode"></param>
        /// <param name="traceCategory"></param>
        /// <param name="transferResult"></param>
        /// <param name="ex"></param>
        /// <param name="text"></param>
        public void ProtcolAndResultWarningObject(OPCode opCode, string traceCategory, TransferResult transferResult, Exception ex, string text)
        {
            if (string.IsNullOrWhiteSpace(traceCategory))
            {
                traceCategory = Namespace.TraceCategory;
            }

            // The exception and the text below both go to the recorder as error entries, while the
            // result code set afterwards is Warning.
            if (ex != null)
            {
                DmsRecorder.RecordError(Reasons.ExceptionHandling, opCode, traceCategory, ex);
            }

            if (!string.IsNullOrWhiteSpace(text))
            {
                DmsRecorder.RecordError(Reasons.Debug, opCode, traceCategory, text);
            }

            if (transferResult != null)
            {
                // Only the code changes here; the result text keeps its earlier value.
                transferResult.ResultCode = ResultCode.Warning;
            }

            // The text serves as the object identifier inside the protocol line.
            this.WarningObject(text, ex);
        }

        /// <summary>
        /// Protkolliert und setzt ein Warning im Resultat beim Lesen eines MasterdataTransferObjekt
        /// </summary>
        /// <param name="opCode"></param>
        /// <param name="traceCategory"></param>
        /// <param name="transferResult"></param>
        /// <param name="ex"></param>
        /// <param name="text"></param>
        public void ProtcolAndResultWarningObjectRead(OPCode opCode, string traceCategory, TransferResult transferResult, Exception ex, string text)
        {
            // Same flow as ProtcolAndResultWarningObject, but the protocol line uses the
            // read-specific resource texts.
            if (string.IsNullOrWhiteSpace(traceCategory))
            {
                traceCategory = Namespace.TraceCategory;
            }
            if (ex != null)
            {
                DmsRecorder.RecordError(Reasons.ExceptionHandling, opCode, traceCategory, ex);
            }
            if (!string.IsNullOrWhiteSpace(text))
            {
                DmsRecorder.RecordError(Reasons.Debug, opCode, traceCategory, text);
            }
            if (transferResult != null)
            {
                // Only the code changes; any earlier result text is kept.
                transferResult.ResultCode = ResultCode.Warning;
            }
            this.WarningObjectRead(text, ex);
        }

        /// <summary>
        /// Protkolliert und setzt einen Error im Resultat bei einem MasterdataTransferObjekt
        /// </summary>
        /// <param name="opCode"></param>
        /// <param name="traceCategory"></param>
        /// <param name="transferResult"></param>
        /// <param name="ex"></param>
        /// <param name="text"></param>
        public void ProtcolAndResultErrorObject(OPCode opCode, string traceCategory, TransferResult transferResult, Exception ex, string text)
        {
            if (string.IsNullOrWhiteSpace(traceCategory))
            {
                traceCategory = Namespace.TraceCategory;
            }

            if (ex != null)
            {
                DmsRecorder.RecordError(Reasons.ExceptionHandling, opCode, traceCategory, ex);
            }

            if (!string.IsNullOrWhiteSpace(text))
            {
                DmsRecorder.RecordError(Reasons.Debug, opCode, traceCategory, text);
            }

            if (transferResult != null)
            {
                // Both code and text are overwritten, so a null text also clears an earlier result
                // text.
                transferResult.ResultCode = ResultCode.Error;
                transferResult.Text = text;
            }

            this.WarningObject(text, ex);
        }

        /// <summary>
        /// Protkolliert und setzt einen Error im Resultat
        /// </summary>
        /// <param name="opCode"></param>
        /// <param name="traceCategory"></param>
        /// <param name="transferResult"></param>
        /// <param name="ex"></param>
        /// <param name="resourceDataHandlerKey"></param>
        /// <param name="protokollText"></param>
        /// <param name="parametersForResourceText"></param>
        public void ProtcolAndResultError(OPCode opCode, string traceCategory, TransferResult transferResult, Exception ex, string resourceDataHandlerKey, string protokollText = null, params object[] parametersForResourceText)
        {
            if (string.IsNullOrWhiteSpace(traceCategory))
            {
                traceCategory = Namespace.TraceCategory;
            }

            // This variable holds the formatted resource text, not a key.
            string resourceDataKey = this.GetTextFromResource(resourceDataHandlerKey, parametersForResourceText);
            if (ex != null)
            {
                DmsRecorder.RecordError(Reasons.ExceptionHandling, opCode, traceCategory, ex);
            }

            if (!string.IsNullOrWhiteSpace(resourceDataKey))
            {
                DmsRecorder.RecordError(Reasons.Debug, opCode, traceCategory, resourceDataKey);
            }

            if (transferResult != null)
            {
                // Error replaces any earlier code; the result text changes only when a resource
                // text exists.
                transferResult.ResultCode = ResultCode.Error;
                if (!string.IsNullOrWhiteSpace(resourceDataKey))
                {
                    transferResult.Text = resourceDataKey;
                }
            }

            // The extra text is recorded and appended to the protocol line only. The result text
            // was already set above, so the extra text never reaches the TransferResult. It is
            // joined without a separator.
            if (!string.IsNullOrWhiteSpace(protokollText))
            {
                DmsRecorder.RecordError(Reasons.Debug, opCode, traceCategory, protokollText);
                resourceDataKey += protokollText;
            }

            this.Error(resourceDataKey, ex);
        }

        /// <summary>
        /// Protkolliert die übergebene Ergebnis und setzt optional den Error-Count
        /// </summary>
        /// <param name="opCode"></param>
        /// <param name="traceCategory"></param>
        /// <param name="result">Ergebnis</param>
        public void Result(OPCode opCode, string traceCategory, TransferResult result)
        {
            // A null result, or one with code None, writes nothing and does not open the protocol.
            if (result == null
                || result.ResultCode == ResultCode.None)
            {
                return;
            }

            this.InitProtocol(false);
            // Each known code writes its resource text followed by an empty line; any other code
            // reaches default and writes nothing.
            switch (result.ResultCode)
            {
                case ResultCode.Canceled:
                    this.WriteLine(opCode, traceCategory, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_ResultCanceled");
                    DmsProtocol.WriteLine(this.ProtocolGuid, string.Empty);
                    break;
                case ResultCode.Success:
                    this.WriteLine(opCode, traceCategory, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_ResultSuccess");
                    DmsProtocol.WriteLine(this.ProtocolGuid, string.Empty);
                    break;
                case ResultCode.Warning:
                    this.WriteLine(opCode, traceCategory, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_ResultWarning");
                    DmsProtocol.WriteLine(this.ProtocolGuid, string.Empty);
                    break;
                case ResultCode.Error:
                    this.WriteLine(opCode, traceCategory, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_ResultError");
                    DmsProtocol.WriteLine(this.ProtocolGuid, string.Empty);
                    break;
                default:
                    return;
            }
        }

        /// <summary>
        /// Schreibt Text in die Protokolldatei
        /// </summary>
        /// <param name="opCode"></param>
        /// <param name="traceCategory"></param>
        /// <param name="resourceDataHandlerKey">Ressourcenschlüssel</param>
        /// <param name="precedingNewLines">Anzahl der vorangehenden Leerzeilen</param>
        public void WriteLine(OPCode opCode, string traceCategory, string resourceDataHandlerKey, int precedingNewLines = 0)
        {
            this.InitProtocol(false);
            // No arguments are passed, so the resource text is written as stored, braces included.
            string text = this.GetTextFromResource(resourceDataHandlerKey);

            DmsRecorder.RecordInformation(Reasons.ProgramFlow, opCode, traceCategory, text);
            DmsProtocol.WriteLine(this.ProtocolGuid, text, precedingNewLines);
        }

        /// <summary>
        /// Schreibt Text in die Protokolldatei
        /// </summary>
        /// <param name="opCode"></param>
        /// <param name="traceCategory"></param>
        /// <param name="resourceDataHandlerKey">Ressourcenschlüssel</param>
        /// <param name="precedingNewLines">Anzahl der vorangehenden Leerzeilen</param>
        /// <param name="arguments">Argumente für die Formatierung des Ressourcentexts</param>
        public void WriteLine(OPCode opCode, string traceCategory, string resourceDataHandlerKey, int precedingNewLines, params object[] arguments)
        {
            this.InitProtocol(false);
            // This overload formats the resource text with the arguments; an empty argument array
            // leaves the text unformatted, as in the overload above.
            string text = this.GetTextFromResource(resourceDataHandlerKey, arguments);

            DmsRecorder.RecordInformation(Reasons.ProgramFlow, opCode, traceCategory, text);
            DmsProtocol.WriteLine(this.ProtocolGuid, text, precedingNewLines);
        }

        /// <summary>
        /// Schliesst die Protokolldatei
        /// </summary>
        /// <param name="deleteProtokoll"><value>true</value> wenn das Prokoll gelöscht werden soll</param>
        public void CloseProtocol(bool deleteProtokoll)
        {
            using (DmsRecorder.RecordScope(Reasons.Debug, ProtocolMasterDataTransferManagerModule.CloseProtocol, null, Namespace.TraceCategory, this))
            {
                // Closing when no protocol is open does nothing, so further calls after a close
                // have no effect.
                if (this.ProtocolGuid != Guid.Empty)
                {
                    try
                    {
                        // The duration has to be written before TerminateProtocol and before the
                        // finally block clears ProtocolGuid, because WriteDuration writes into the
                        // open protocol.
                        this.StopWatch.Stop();
                        this.WriteDuration();

                        DmsProtocol.TerminateProtocol(this.ProtocolGuid);

                        // The file is deleted only when the caller asks for it, the user setting
                        // read by CheckKzProtokollSet is false, and a path is known.
                        if (deleteProtokoll && !this.CheckKzProtokollSet() && !string.IsNullOrWhiteSpace(this.ProtocolPath))
                        {
                            try
                            {
                                File.Delete(this.ProtocolPath);
                            }
                            catch (Exception ex)
                            {
                                // A failed delete is recorded. Only exceptions that
                                // DmsExceptionHelper counts as system exceptions are rethrown; for
                                // any other failure the file stays and closing continues.
                                DmsRecorder.RecordError(ProtocolMasterDataTransferManagerModule.CloseProtocol, ex);
                                if (DmsExceptionHelper.IsSystemException(ex))
                                {
                                    throw;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Failures while writing the duration or terminating are recorded; only
                        // system exceptions leave the method.
                        DmsRecorder.RecordError(ProtocolMasterDataTransferManagerModule.CloseProtocol, ex);
                        if (DmsExceptionHelper.IsSystemException(ex))
                        {
                            throw;
                        }
                    }
                    finally
                    {
                        // Runs even after a rethrow, so the service is always reset and the next
                        // writer opens a new protocol.
                        this.ProtocolGuid = Guid.Empty;
                        this.ProtocolPath = string.Empty;
                    }
                }
            }
        }
        #endregion

        private bool CheckKzProtokollSet()
        {
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Debug, ProtocolMasterDataTransferManagerModule.CheckKzProtokollSet, null, Namespace.TraceCategory, this))
            {
                // Stays false if reading the setting fails, which lets CloseProtocol delete the
                // log when asked.
                bool kzProtokollSet = false;
                try
                {
                    // Reads the boolean user setting that decides whether logs are kept despite a
                    // delete request.
                    kzProtokollSet = DmsConfigDb.GetComponentUserSetting<bool>("K0000018", "3.0", string.Empty, "Protokoll");
                }
                catch (Exception ex)
                {
                    DmsRecorder.RecordError(ProtocolMasterDataTransferManagerModule.CheckKzProtokollSet, ex);
                    if (DmsExceptionHelper.IsSystemException(ex))
                    {
                        throw;
                    }
                }

                // Stores the result in the trace scope before returning it.
                scope.SetScopeReturnValue(kzProtokollSet);
                return kzProtokollSet;
            }
        }

        private void WriteDuration()
        {
            using (DmsRecorder.RecordScope(Reasons.Debug, ProtocolMasterDataTransferManagerModule.WriteDuration, null, Namespace.TraceCategory, this))
            {
                try
                {
                    TimeSpan time = this.StopWatch.Elapsed;
                    // Hours come from TotalHours instead of the Hours component, so durations over
                    // a day do not wrap. Example: 1 day 2 h 3 min 4 s gives TotalHours of about
                    // 26.05, floored to 26, and the string 26:03:04.
                    double hours = Math.Floor(time.TotalHours);

                    // Minutes and seconds are always two digits while hours are not padded, so 5
                    // minutes gives 0:05:00.
                    string duration = string.Format("{0}:{1}", hours, time.ToString(@"mm\:ss"));

                    this.WriteLine(ProtocolMasterDataTransferManagerModule.WriteDuration, Namespace.TraceCategory, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_Duration", 0, duration);
                }
                catch (Exception ex)
                {
                    // A failure here is recorded; non-system exceptions are swallowed so
                    // CloseProtocol can still end the protocol.
                    DmsRecorder.RecordError(ProtocolMasterDataTransferManagerModule.WriteDuration, ex);
                    if (DmsExceptionHelper.IsSystemException(ex))
                    {
                        throw;
                    }
                }
            }
        }

        private void WriteHeaderText(string text, int precedingNewLines)
        {
            // A null text becomes empty so the framed header is still written.
            if (text == null)
            {
                text = string.Empty;
            }

            // The leading new lines come before the first rule; the text sits between two rules
            // and is followed by an empty line.
            DmsProtocol.WriteLine(this.ProtocolGuid, "----------------------------------------------------------------------", precedingNewLines);
            DmsProtocol.WriteLine(this.ProtocolGuid, text);
            DmsProtocol.WriteLine(this.ProtocolGuid, "----------------------------------------------------------------------");
            DmsProtocol.WriteLine(this.ProtocolGuid, "");
        }

        /// <summary>
        /// Writes an object warning with one of two resource texts. With an exception, the text
        /// receives the identifier and the exception message; without one, only the identifier.
        /// </summary>
        private void WarningObject(string objectIdentifier, Exception exception = null, int precedingNewLines = 0)
        {
            this.InitProtocol(false);

            if (exception != null)
            {
                string message = this.GetExceptionMessage(exception);

                this.WriteLineFromResource("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_WarningObject1", precedingNewLines, new object[] {objectIdentifier, message });
            }
            else
            {
                this.WriteLineFromResource("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_WarningObject2", precedingNewLines, new object[] {objectIdentifier });
            }
        }

        /// <summary>
        /// Same choice as WarningObject, but with the resource texts for warnings raised while
        /// reading an object.
        /// </summary>
        private void WarningObjectRead(string objectIdentifier, Exception exception = null, int precedingNewLines = 0)
        {
            this.InitProtocol(false);

            if (exception != null)
            {
                string message = this.GetExceptionMessage(exception);

                this.WriteLineFromResource("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_WarningObjectRead1", precedingNewLines, new object[] { objectIdentifier, message });
            }
            else
            {
                this.WriteLineFromResource("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_WarningObjectRead2", precedingNewLines, new object[] { objectIdentifier });
            }
        }

        /// <summary>
        /// General warning line; a null text becomes an empty argument, and an exception selects
        /// the resource text that also takes its message.
        /// </summary>
        private void Warning(string text, Exception exception = null, int precedingNewLines = 0)
        {
            this.InitProtocol(false);

            if (text == null)
            {
                text = string.Empty;
            }

            if (exception != null)
            {
                string message = this.GetExceptionMessage(exception);

                this.WriteLineFromResource("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_Warning1", precedingNewLines, new object[] { text, message });
            }
            else
            {
                this.WriteLineFromResource("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_Warning2", precedingNewLines, new object[] { text });
            }
        }

        /// <summary>
        /// Error line built like Warning, with the error resource texts; the protocol is opened
        /// first if needed.
        /// </summary>
        private void Error(string text, Exception exception = null, int precedingNewLines = 0)
        {
            this.InitProtocol(false);

            if (text == null)
            {
                text = string.Empty;
            }

            if (exception != null)
            {
                string message = this.GetExceptionMessage(exception);

                this.WriteLineFromResource("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_Error1", precedingNewLines, new object[] {text, message});

            }
            else
            {
                this.WriteLineFromResource("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_Error2", precedingNewLines, new object[] {text});
            }
        }

        /// <summary>
        /// Writes an unformatted resource text to the open protocol without sending it to the
        /// recorder.
        /// </summary>
        private void WriteLineFromResource(string resourceDataHandlerKey, int precedingNewLines = 0)
        {
            string text = this.GetTextFromResource(resourceDataHandlerKey);
            DmsProtocol.WriteLine(this.ProtocolGuid, text, precedingNewLines);
        }

        /// <summary>
        /// Formatted variant: the resource text receives the arguments before it is written to the
        /// protocol only.
        /// </summary>
        private void WriteLineFromResource(string resourceDataHandlerKey, int precedingNewLines, params object[] arguments)
        {
            string text = this.GetTextFromResource(resourceDataHandlerKey, arguments);
            DmsProtocol.WriteLine(this.ProtocolGuid, text, precedingNewLines);
        }

        /// <summary>
        /// A blank key yields an empty string. A missing or blank resource yields the key itself,
        /// unformatted, so the log shows the key in place of a text. Otherwise formatting happens
        /// only when arguments exist, and String.Format throws a FormatException if the text uses
        /// more placeholders than there are arguments.
        /// </summary>
        private string GetTextFromResource(string resourceDataHandlerKey, params object[] parametersForResourceText)
        {
            string textString = string.Empty;
            if (!string.IsNullOrWhiteSpace(resourceDataHandlerKey))
            {
                textString = this.ResourceDataManager.Get<string>(
                    resourceDataHandlerKey,
                    "Torderel.PeldeRel.AppComponents.Resources");
                if (string.IsNullOrWhiteSpace(textString))
                {
                    textString = resourceDataHandlerKey;
                }
                else if (parametersForResourceText != null && parametersForResourceText.Length > 0)
                {
                    textString = String.Format(textString, parametersForResourceText);
                }
            }
            return textString;
        }

        private string GetExceptionMessage(Exception exception)
        {
            // The message is built by the transfer exception handler for this work item.
            string message = DmsMasterDataTransferUnhandledExceptionHandler.GetMessage(this.workItem, exception, true);

            if (!string.IsNullOrWhiteSpace(message))
            {
                // The leading new line puts the message on its own line below the warning or error
                // text; a blank message is returned unchanged.
                message = Environment.NewLine + message;
            }
            return message;
        }
    }
}
