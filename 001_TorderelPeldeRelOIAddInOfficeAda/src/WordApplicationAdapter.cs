/*
 * Adapts a running Word instance to the add-in's generic Office adapter contract. It reports
 * Word's name and default save extension, decides which file extensions Word can handle, opens
 * files or creates documents from templates, and checks that at least one document is open before
 * archive or insert actions. Word document events go through private handlers: each wraps the
 * native document in a document adapter, hands it to the lazily resolved use-case entry point and
 * then releases the COM proxy. Every interop object fetched here is released with Nar once used,
 * and each operation runs inside a recorder scope for tracing.
 */
namespace Torderel.PeldeRel.OI.AddIn.OfficeAdapters
{
   using System;
   using System.Collections.Generic;
   using System.IO;
   using AppComponents.Interfaces.OfficeIntegration;
   using Shared.Interfaces;
   using Shared.Interfaces.Recorder.Implementation;
   using OPC = OpCodes.AdaptersModule;

   /// <summary>
   /// The attribute ties this class to IOfficeApplicationAdapter with the argument "Microsoft
   /// Word"; the rest of the class assumes NativeApplication holds a Word Application object.
   /// </summary>
   [DmsService(typeof(IOfficeApplicationAdapter), Argument = "Microsoft Word")]
   public class WordApplicationAdapter : ApplicationAdapterBase
   {
      #region type-declarations
      ///<summary>
      ///alias to Microsoft.Office.Interop.Word.Application
      ///</summary>
      private Microsoft.Office.Interop.Word.Application WordApplication { get; set; }
      #endregion

      #region member-declarations
      /// <summary>
      /// Built on the first read of SupportedFileTypes and reused afterwards; keys are upper-case
      /// extensions with the leading dot.
      /// </summary>
      private IReadOnlyDictionary<string, int> _supportedFileTypes;
      #endregion
      #region base-properties
      public override object NativeApplication
      {
         get
         {
            return WordApplication;
         }
         set
         {
            // The as-cast turns any non-Word object into null instead of throwing, so assigning
            // the wrong type clears the adapter's application.
            WordApplication = value as Microsoft.Office.Interop.Word.Application;
         }
      }
      public override string ApplicationName
      {
         get
         {
            // Null-conditional, so calls that only use the name for logging, such as ToggleEvents,
            // still run when no application is attached; the result is then null.
            return WordApplication?.Name;
         }
      }
      public override OiApplication Application
      {
         get
         {
            return OiApplication.Word;
         }
      }
      #endregion
      #region base-methods

      public override void SubscribeOfficeIntegrationEvents()
      {
         using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.Diagnostics, OPC.SubscribeOfficeIntegrationEvents, "Word-AppEvents", null, this))
         {
            if (WordApplication != null)
            {
               WordApplication.DocumentOpen += DocumentOpen;
               WordApplication.DocumentBeforeClose += DocumentBeforeClose;
               WordApplication.DocumentBeforeSave += DocumentBeforeSave;
               recorderScope.RecordInformation("Events for Word SUBSCRIBED");
            }
            else
               DmsRecorder.RecordError(Reasons.Diagnostics, OPC.SubscribeOfficeIntegrationEvents, null, "ERROR: WordApplication == null!");
         }
      }

      public override void UnsubscribeOfficeIntegrationEvents()
      {
         using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.Diagnostics, OPC.UnsubscribeOfficeIntegrationEvents, "Word-AppEvents", null, this))
         {
            if (WordApplication != null)
            {
               WordApplication.DocumentOpen -= DocumentOpen;
               WordApplication.DocumentBeforeClose -= DocumentBeforeClose;
               WordApplication.DocumentBeforeSave -= DocumentBeforeSave;
               OiEntryPoint.Disconnect();
               recorderScope.RecordInformation("Events for Word UNSUBSCRIBED");
            }
            else
               DmsRecorder.RecordError(Reasons.Diagnostics, OPC.UnsubscribeOfficeIntegrationEvents, null, "native Word-application is <null>!");
         }
      }
      /// <summary>
      /// Reads Word's DefaultSaveFormat and turns it into a dot-prefixed extension, recording the
      /// result in the scope. Traced through the branches: null, empty or whitespace-only becomes
      /// ".DOCX"; "macroenableddocument" in any casing becomes ".DOCM"; "Doc" becomes ".Doc" with
      /// its casing kept; ".rtf" is returned unchanged.
      /// </summary>
      public override string GetDefaultSaveExtension()
      {
         String extension;
         using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.Saperion | Reasons.Office, OPC.WordGetDefaultSaveExtension, null, null, this))
         {
            // Precondition: a Word application must be attached, because the property is read
            // without a null check.
            extension = WordApplication.DefaultSaveFormat;
            extension = NormalizeDocumentExtension(extension);
            if (String.IsNullOrEmpty(extension))
               extension = ".DOCX";
            else if (String.Equals(extension, "MACROENABLEDDOCUMENT", StringComparison.OrdinalIgnoreCase))
               extension = ".DOCM";
            else if (!extension.StartsWith("."))
               extension = extension.Insert(0, ".");
            recorderScope.SetScopeReturnValue(extension);
         }
         return extension;
      }
      /// <summary>
      /// Fixed answer for macro-enabled saves, the same value GetDefaultSaveExtension maps the
      /// macro-enabled default format to.
      /// </summary>
      public override string GetMacroSaveExtension()
      {
         return ".DOCM";
      }
      /// <summary>
      /// Word events are not switched here; the call only records that toggling is unsupported,
      /// naming the application in the message.
      /// </summary>
      public override void ToggleEvents(Boolean enableEvents)
      {
         using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.Saperion | Reasons.Office, OPC.WordToggleEvents, enableEvents.ToString(), null, this))
         {
            recorderScope.RecordInformation($"NOT supported in {ApplicationName}!");
         }
      }
      /// <summary>
      /// Rejects a null or empty name with ArgumentNullException before any recorder scope is
      /// opened. It then delegates to the base CheckIsFileSupported and records the verdict as
      /// text.
      /// </summary>
      public override Boolean IsFileSupported(String fullFileName)
      {
         if (String.IsNullOrEmpty(fullFileName))
            throw new ArgumentNullException(nameof(fullFileName), "NO full-filename given!");

         Boolean result = false;
         using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.Saperion | Reasons.Office, OpCodes.AdaptersModule.WordIsFileSupported, fullFileName, null, this))
         {
            result = CheckIsFileSupported(fullFileName, recorderScope);
            recorderScope.SetScopeReturnValue($"Supported in {this.ApplicationName} = {result}");
         }
         return result;
      }
      /// <summary>
      /// Validates in this order: a non-empty name, a file that exists on disk, and a supported
      /// extension. Each failure throws, with a German user text, before Word is touched. A
      /// supported file is then checked with IsTemplate: template extensions go to Documents.Add,
      /// which creates a new document from the template, and all others go to Documents.Open.
      /// </summary>
      public override void OpenDocument(String fullFileName)
      {
         if (String.IsNullOrEmpty(fullFileName))
            throw new ArgumentNullException(nameof(fullFileName), "NO fullFileName given!");
         if (!File.Exists(fullFileName))
            throw new FileNotFoundException($"Die angegebene Datei '{fullFileName}' existiert nicht.");
         // IsFileSupported opens its own recorder scope, so this check appears as a separate trace
         // entry ahead of the open scope.
         if (!IsFileSupported(fullFileName))
            throw new ArgumentException($"Der Dateityp '{Path.GetExtension(fullFileName)}' der angegebenen Datei " +
                                        $"'{fullFileName}' wird in der aktuellen Office-Anwendung '{ApplicationName}' " + 
                                        "nicht unterstützt.", nameof(fullFileName));

         using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.Saperion | Reasons.Office, OPC.WordOpenDocument, fullFileName, null, this))
         {
            Microsoft.Office.Interop.Word.Documents docList = WordApplication.Documents;
            Microsoft.Office.Interop.Word.Document doc = null;
            try
            {
               String extension = Path.GetExtension(fullFileName);
               recorderScope.RecordInformation(extension);
               if (this.IsTemplate(extension))
               {
                  recorderScope.RecordInformation($"extension '{extension}' IS template!");

                  doc = docList.Add(fullFileName);
               }
               else
               {
                  recorderScope.RecordInformation($"extension '{extension}' NOT a template!");
            
                  doc = docList.Open(fullFileName);
               }

            }
            finally
            {
               // Only the interop proxies are released; the opened or newly created document stays
               // open in Word. doc is still null if Add or Open threw, and Nar ignores null.
               this.Nar(doc);
               this.Nar(docList);
            }
         }
      }
      #endregion

      #region base-methods-abstracted
      /// <summary>
      /// Extension table read by the base class. The .DOT, .DOTX and .DOTM template family maps to
      /// 2, and the document formats, including .RTF, map to 1. The dictionary uses the default
      /// case-sensitive comparer, so lookups in other casing depend on how the base class prepares
      /// the key.
      /// </summary>
      protected override IReadOnlyDictionary<String, int> SupportedFileTypes
      {
         get
         {
            if (_supportedFileTypes == null)
            {
               _supportedFileTypes = new Dictionary<String, Int32>
               {
                  [".DOC"] = 1,
                  [".DOCX"] = 1,
                  [".DOCM"] = 1,
                  [".DOT"] = 2,
                  [".DOTX"] = 2,
                  [".DOTM"] = 2,
                  [".RTF"] = 1,
               };
            }
            return _supportedFileTypes;
         }
      }
      /// <summary>
      /// Only wraps the native object. ApplicationAdapter is set to this instance so the document
      /// adapter can reach back to the Word adapter. WordApplication.Name is read for the trace, so
      /// a missing application throws here.
      /// </summary>
      protected override IOfficeDocumentAdapter CreateSpecificDocumentAdapter(Object nativeDocument)
      {
         IOfficeDocumentAdapter result = null;
         using (DmsRecorder.RecordScope(Reasons.Office, OpCodes.AdaptersModule.CreateSpecificDocumentAdapter, WordApplication.Name, null, this))
         {
            result = new WordDocumentAdapter
                     {
                        ApplicationAdapter = this,
                        NativeDocument = nativeDocument,
                     };
         }
         return result;
      }
      /// <summary>
      /// Wraps Word's active document through the base CreateDocumentAdapter and returns null when
      /// ActiveDocument is null; the scope result records "OK" or "&lt;null&gt;".
      /// </summary>
      protected override IOfficeDocumentAdapter GetActiveDocument()
      {
         IOfficeDocumentAdapter result = null;
         using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.Office, OPC.GetActiveDocument, "Microsoft WinWord", null, this))
         {
            Microsoft.Office.Interop.Word.Document doc = WordApplication.ActiveDocument;
            if (doc != null)
            {
               result = CreateDocumentAdapter(doc);
               recorderScope.RecordInformation("document ok | doc-adapter created!");
            }
            else
               recorderScope.RecordInformation("ERROR: no active document (<null>");
            recorderScope.SetScopeReturnValue((result != null) ? "OK" : "<null>");
         }
         return result;
      }

      /// <summary>
      /// Only the LetterSave use case gets extra data: a single CurrentUseCaseCanceled entry set to
      /// "false". Every other use case yields null, so callers must accept a null dictionary.
      /// </summary>
      protected override IReadOnlyDictionary<String, String> GetAdditionalUseCaseInfos(OiUseCase useCase)
      {
         IReadOnlyDictionary<String, String> additionalInfos = null;
         if (useCase == OiUseCase.LetterSave)
         {
            additionalInfos = new Dictionary<String, String>
            { 
               ["CurrentUseCaseCanceled"] = "false",
            };
         }
         return additionalInfos;
      }
      /// <summary>
      /// Archiving is allowed only when Word has at least one open document; with none, the user
      /// sees an information box saying there is no document to archive. A non-system exception,
      /// including the one raised for a missing application or Documents collection, is recorded.
      /// It is then shown as a German technical-error box asking the user to save, close Word and
      /// retry, and the result stays false. Exceptions that IsSystemException flags propagate
      /// instead.
      /// </summary>
      protected override Boolean CheckArchivePrerequisites(Boolean addToDocument)
      {
         Boolean allowArchive = false;
         Microsoft.Office.Interop.Word.Documents docs = null;
         using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.Saperion | Reasons.Office, OPC.WordCheckArchivePrerequisites, null, null, this))
         {
            try
            {
               // The assignment inside the condition captures Documents so that the finally block
               // can release it. If WordApplication is null, docs stays null and nothing is
               // released.
               if (this.WordApplication == null || (docs = this.WordApplication.Documents) == null)
                  throw new MemberAccessException("Word-application is <null> or documents is <null>!");
               allowArchive = docs.Count > 0;
               if (!allowArchive)
               {
                  recorderScope.RecordInformation($"WARNING: doc-count {docs.Count}");
                  ShowInformationMessage("Es ist kein Dokument zur Ablage vorhanden!", OiTitle);
               }
            }
            catch (Exception outerGuard)
            {
               if (outerGuard.IsSystemException())
                  throw;

               DmsRecorder.RecordError(Reasons.Saperion | Reasons.Office, OPC.WordCheckArchivePrerequisites, null, outerGuard);
               ShowErrorMessage("Es ist ein technischer Fehler aufgetreten.\nBitte speichern Sie Ihre " +
                                "Änderungen temporär, beenden Sie dann die Anwendung Microsoft Word und wiederholen Sie den Vorgang.", OiTitle);
            }
            finally
            {
               // Releases the Documents proxy on every path, including after an exception, before
               // the result is recorded.
               if (docs != null)
                  Nar(docs);
            }
            recorderScope.SetScopeReturnValue(allowArchive);
         }
         return allowArchive;
      }
      /// <summary>
      /// Same flow as CheckArchivePrerequisites: insertion needs at least one open document, and
      /// the information box says there is no document to insert into. Both checks fetch Documents
      /// afresh and release it, so no COM reference outlives the call.
      /// </summary>
      protected override Boolean CheckInsertPrerequisites()
      {
         Boolean allowInsertion = false;
         Microsoft.Office.Interop.Word.Documents docs = null;
         using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.Saperion | Reasons.Office, OPC.WordCheckInsertPrerequisites, null, null, this))
         {
            try
            {
               if (this.WordApplication == null || (docs = this.WordApplication.Documents) == null)
                  throw new MemberAccessException("Word-application is <null> or documents is <null>!");
               allowInsertion = docs.Count > 0;
               if (!allowInsertion)
               {
                  recorderScope.RecordInformation($"WARNING: doc-count {docs.Count}");
                  ShowInformationMessage("Es ist kein Dokument zum Einfügen vorhanden!", OiTitle);
               }
            }
            catch (Exception outerGuard)
            {
               if (outerGuard.IsSystemException())
                  throw;

               DmsRecorder.RecordError(Reasons.Saperion | Reasons.Office, OPC.WordCheckInsertPrerequisites, null, outerGuard);
               ShowErrorMessage("Es ist ein technischer Fehler aufgetreten.\nBitte speichern Sie Ihre " +
                                "Änderungen temporär, beenden Sie dann die Anwendung Microsoft Word und wiederholen Sie den Vorgang.", OiTitle);
            }
            finally
            {
               if (docs != null)
                  Nar(docs);
            }
            recorderScope.SetScopeReturnValue(allowInsertion);
         }
         return allowInsertion;
      }
      /// <summary>
      /// Only when disposing is the use-case entry point disposed and detached. The Word reference
      /// is dropped on both paths, and the base class runs last, so it sees an adapter with no
      /// application attached.
      /// </summary>
      protected override void Dispose(Boolean disposing)
      {
         if (disposing)
         {
            // free managed resources
            OiEntryPoint.Dispose();
            OiEntryPoint = null;
         }
         // Setting NativeApplication to null already clears WordApplication through the as-cast;
         // the next line clears it directly as well.
         NativeApplication = null;
         WordApplication = null;

         base.Dispose(disposing);
      }
      #endregion

      #region private-helpers-methods
      /// <summary>
      /// Removes every Environment.NewLine sequence, then surrounding whitespace; null and empty
      /// input come back unchanged. For example, " Docx\r\n" becomes "Docx".
      /// </summary>
      private String NormalizeDocumentExtension(String documentExtension)
      {
         String result = documentExtension;
         if (!String.IsNullOrEmpty(result))
         {
            result = result.Replace(System.Environment.NewLine, String.Empty);
            result = result.Trim();
         }
         return result;
      }
      /// <summary>
      /// Handler for a document that Word has opened: wraps it in a document adapter and hands it
      /// to the entry point's DocumentOpen. Non-system exceptions are recorded twice, as an error
      /// and as a plain message, and then swallowed so they never reach Word; system exceptions are
      /// rethrown.
      /// </summary>
      private void DocumentOpen(Microsoft.Office.Interop.Word.Document document)
      {
         if (document == null)
            throw new ArgumentNullException(nameof(document), "document-object is <null> (in event!)");

         using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.Saperion | Reasons.Office, OPC.WordDocumentOpen, $"doc {document.FullName}", null, this))
         {
            IOfficeDocumentAdapter docAdapter = null;
            try
            {
               docAdapter = CreateDocumentAdapter(document);
               OiEntryPoint.DocumentOpen(docAdapter);
               recorderScope.RecordInformation("DocumentOpen finished");
            }
            catch (Exception outerGuard)
            {
               if (outerGuard.IsSystemException())
                  throw;

               DmsRecorder.RecordError(Reasons.Saperion | Reasons.Office, OPC.WordDocumentOpen, null, outerGuard);
               DmsRecorder.Record(Reasons.Saperion | Reasons.Office, OPC.WordDocumentOpen, null, $"DocumentOpen - Exception: {outerGuard.Message}");
            }
            finally
            {
               // The adapter is disposed before the proxy is released, and both steps run whether
               // or not the business layer threw.
               docAdapter?.Dispose();

               // Release RCW
               this.Nar(document);
            }
         }
      }
      /// <summary>
      /// Asks the business layer whether the close should be stopped; the second argument is always
      /// true here. A true answer sets cancel. A false answer leaves whatever value Word passed in,
      /// so this handler can veto a close but never undo an earlier veto.
      /// </summary>
      private void DocumentBeforeClose(Microsoft.Office.Interop.Word.Document document, ref Boolean cancel)
      {
         if (document == null)
            throw new ArgumentNullException(nameof(document), "Word-document is <null>! (MUST in event)");

         using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.Saperion | Reasons.Office, OPC.WordDocumentBeforeClose, $"doc: {document.FullName}", null, this))
         {
            IOfficeDocumentAdapter docAdapter = null;
            try
            {
               recorderScope.RecordInformation("passing request to business-layer...");

               docAdapter = CreateDocumentAdapter(document);
               if (OiEntryPoint.DocumentBeforeClose(docAdapter, true))
                  cancel = true;
               recorderScope.RecordInformation("business finished...");
               recorderScope.SetScopeReturnValue(cancel);
            }
            catch (Exception outerGuard)
            {
               if (outerGuard.IsSystemException())
                  throw;

               DmsRecorder.RecordError(Reasons.Saperion | Reasons.Office, OPC.WordDocumentBeforeClose, null, outerGuard);
               DmsRecorder.Record(Reasons.Saperion | Reasons.Office, OPC.WordDocumentBeforeClose, null, $"DocumentBeforeClose - Exception: {outerGuard.Message}");
            }
            finally
            {
               // Runs on every path, so the document proxy handed in by the event is released
               // whether the close was vetoed, allowed or failed.
               docAdapter?.Dispose();

               // Release RCW
               this.Nar(document);
            }
         }
      }
      /// <summary>
      /// Forwards a pending save to the business layer, together with whether NativeSaveAsGuardian
      /// currently reports a native Save As in progress. cancel is passed by reference so the
      /// business layer can stop the save. saveAsUi is passed by value, so Word's choice to show
      /// the Save As dialog is only reported, never changed here.
      /// </summary>
      private void DocumentBeforeSave(Microsoft.Office.Interop.Word.Document document, ref Boolean saveAsUi, ref Boolean cancel)
      {
         if (document == null)
            throw new ArgumentNullException(nameof(document), "Word-document is <null> (MUST in event!)");

         using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.Saperion | Reasons.Office, OPC.WordDocumentBeforeSave, $"doc: {document.FullName}", null, this))
         {
            IOfficeDocumentAdapter docAdapter = null;
            try
            {
               docAdapter = CreateDocumentAdapter(document);
               OiEntryPoint.DocumentBeforeSave(docAdapter, NativeSaveAsGuardian.IsInNativeSaveAs, saveAsUi, ref cancel);
               recorderScope.RecordInformation($"business finished {saveAsUi} | {cancel}");
            }
            catch (Exception outerGuard)
            {
               if (outerGuard.IsSystemException())
                  throw;

               DmsRecorder.RecordError(Reasons.Saperion | Reasons.Office, OPC.WordDocumentBeforeSave, null, outerGuard);
               DmsRecorder.Record(Reasons.Saperion | Reasons.Office, OPC.WordDocumentBeforeSave, null, $"DocumentBeforeSave - Exception: {outerGuard.Message}");
            }
            finally
            {
               // Same cleanup order as the other handlers: the adapter first, then the document
               // proxy.
               docAdapter?.Dispose();

               // Release RCW
               this.Nar(document);
            }
         }
      }
      #endregion
   }
}
