/*
 * Provides the shared command flow for host-specific office adapters, while subclasses supply the
 * native application, the supported file-type table and the creation of document adapters. Each
 * public document command opens a recorder scope and asks an overridable prerequisite hook whether
 * to proceed. It then gets the active document adapter from the subclass, hands it to
 * OiEntryPoint, and in a finally block passes the native document to Nar and disposes the adapter.
 * Exceptions for which IsSystemException is false are recorded and swallowed, so a failed command
 * never reaches the host. The file-type helpers read SupportedFileTypes to decide whether a file
 * can be opened and whether an extension is a template.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Torderel.Framework.Diagnostics.RealTimeTracing;

using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;

using Torderel.PeldeRel.OI.AddIn.OfficeAdapters.OpCodes;

namespace Torderel.PeldeRel.OI.AddIn.OfficeAdapters
{
  /// <summary>
  /// base-class for application specific adapters
  /// </summary>
  public abstract class ApplicationAdapterBase : AdapterBase, IOfficeApplicationAdapter
  {

    /// <summary>
    /// document
    /// </summary>
    protected const int DocumentType = 1;

    /// <summary>
    /// template
    /// </summary>
    protected const int TemplateType = 2;


    //IOfficeApplicationAdapter
    public abstract object NativeApplication { get; set; }

    //IOfficeApplicationAdapter
    public abstract string ApplicationName { get; }

    //IOfficeApplicationAdapter
    public abstract OiApplication Application { get; }

    //IOfficeApplicationAdapter
    public abstract void SubscribeOfficeIntegrationEvents();

    //IOfficeApplicationAdapter
    public abstract void UnsubscribeOfficeIntegrationEvents();

    //IOfficeApplicationAdapter
    public abstract string GetDefaultSaveExtension();

    //IOfficeApplicationAdapter
    public abstract string GetMacroSaveExtension();

    //IOfficeApplicationAdapter
    public abstract void ToggleEvents(bool enableEvents);

    //IOfficeApplicationAdapter
    public abstract bool IsFileSupported(string fullFileName);

    //IOfficeApplicationAdapter
    public abstract void OpenDocument(string fullFileName);









    /// <summary>
    /// Returns a dictionary indicating which file types are supported for document file-open,
    /// and whether they are document or template files.
    /// </summary>
    /// <value>dictionary: key = all uppercase file-extension (with leading dot, for instance ".DOCX")
    ///                    value = int value for type of extension: <see cref="DocumentType"/>, <see cref="TemplateType"/>
    /// </value>
    protected abstract IReadOnlyDictionary<string, int> SupportedFileTypes { get; }



    /// <summary>
    /// Creates a document-adapter for the given native document (from interop).
    /// </summary>
    /// <param name="nativeDocument">the native document (from interop)</param>
    /// <returns>a <see cref="IOfficeDocumentAdapter"/> to support management of the document</returns>
    protected abstract IOfficeDocumentAdapter CreateSpecificDocumentAdapter(object nativeDocument);


    /// <summary>
    /// Returns the adapter of the current (active) document
    /// </summary>
    /// <returns>the actal document-adapter</returns>
    protected abstract IOfficeDocumentAdapter GetActiveDocument();






    #region IOfficeApplicationAdapter - InitialStartupState

    /// <summary>
    /// Returns the selected value of the given name. Might run an intermediate dialog to select one value, if more than one is possible.
    /// </summary>
    /// <param name="name">name to get information about</param>
    /// <returns>the selected value of the given name</returns>
    public virtual string GetInitialStartupString(string name)
    {
      // Declared outside the using block so the value can be returned after the recorder scope has
      // been disposed.
      string value;
      using (var scope = DmsRecorder.RecordScope(Reasons.Communication, AdaptersModule.GetInitialStartupString, name, null, this))
      {
        // A null or empty name short-circuits to string.Empty without calling OiEntryPoint;
        // otherwise the entry point receives the name together with this adapter.
        value = string.IsNullOrEmpty(name) ? string.Empty : OiEntryPoint.GetInitialStartupString(name, this);
        // Storing the value on the scope lets the recorder log the result when the scope closes.
        scope.SetScopeReturnValue(value);
      }
      return value;
    }

    #endregion

    #region IOfficeApplicationAdapter - DisposeAddIn


    /// <summary>
    /// Called, if the add-in is to be disposed.
    /// </summary>
    public void Dispose()
    {
      // Dispose(true) runs the cleanup that subclasses override; SuppressFinalize then stops the
      // runtime from also finalizing this object.
      this.Dispose(true);
      GC.SuppressFinalize(this);
    }



    #endregion

    #region Dokumentenhandhabung


    #region QueryDocument

    /// <summary>
    /// Calls the query-document use-case
    /// </summary>
    public virtual void QueryDocument()
    {
      using (var scope = DmsRecorder.RecordScope(Reasons.Operation, AdaptersModule.QueryDocument, null, null, this))
      {
        // The default hook always returns true; an override returning false makes the command only
        // record a warning and do nothing else.
        if (CheckQueryPrerequisites())
        {
          // The use case gets this application adapter and null rather than a document adapter, so
          // querying does not need an open document.
          OiEntryPoint.QueryDocument(this, null); //das selbstst. abfragen vom FullFileName wird nicht mehr erforderlich, da wird schon übergeben
          scope.RecordInformation("SUCCEEDED!");
        }
        else
          scope.RecordInformation("WARNING: prerequisites NOT met!");
      }
    }

    #endregion

    #region ArchiveActiveDocument

    /// <summary>
    /// Calls the archive-..-document use-case, file gets checked for validity before.
    /// </summary>
    public virtual void ArchiveActiveDocument()
    {
      using (var scope = DmsRecorder.RecordScope(Reasons.Operation, AdaptersModule.ArchiveActiveDocument, null, null, this))
      {
        // Declared outside the try so the finally block can release whatever GetActiveDocument
        // returned, even when the entry point throws.
        IOfficeDocumentAdapter docAdapter = null;
        try
        {
          // Passing false tells CheckArchivePrerequisites that this is an archive call; only
          // AddToDocument passes true.
          if (CheckArchivePrerequisites(false))
          {
            docAdapter = GetActiveDocument();
            // With no active document the adapter is null; this is logged as an error but not
            // thrown, so the command simply ends.
            if (docAdapter != null)
            {
              // Among the commands here, only this one passes extra use-case infos, and a null
              // result from the default hook is forwarded as it is.
              IReadOnlyDictionary<string, string> additionalInfos = GetAdditionalUseCaseInfos(OiUseCase.ArchiveNewDocument);
              OiEntryPoint.ArchiveActiveDocument(docAdapter, additionalInfos);
              scope.RecordInformation("SUCCEEDED!");
            }
            else
              scope.RecordInformation("ERROR: NO doc-adapter (<null>)");
          }
          else
            scope.RecordInformation("WARNING: prerequisites NOT met!");
        }
        catch (Exception eEx)
        {
          // Exceptions for which IsSystemException is true propagate to the caller; every other
          // exception is recorded with RecordError and swallowed.
          if (eEx.IsSystemException())
            throw;

          DmsRecorder.RecordError(Reasons.Operation, AdaptersModule.ArchiveActiveDocument, null, eEx);
        }
        finally
        {
          // The native document goes to Nar while the adapter still exposes it, and only then is
          // the adapter disposed; the cast requires every document adapter to implement
          // IDisposable, otherwise it throws InvalidCastException here.
          if ((docAdapter != null) && (docAdapter.NativeDocument != null))
            Nar(docAdapter.NativeDocument);
          if (docAdapter != null)
            ((IDisposable)docAdapter).Dispose();
        }
      }
    }

    #endregion

    #region ArchiveNewDocument

    /// <summary>
    /// Calls the archive-new-document use-case, file gets checked for validity before.
    /// </summary>
    public virtual void ArchiveNewDocument()
    {
      // Follows the same steps as ArchiveActiveDocument but sends no extra use-case infos; "base"
      // only tags the recorded scope.
      using (var scope = DmsRecorder.RecordScope(Reasons.Operation, AdaptersModule.ArchiveNewDocument, "base", null, this))
      {
        IOfficeDocumentAdapter docAdapter = null;
        try
        {
          if (CheckArchivePrerequisites(false))
          {
            docAdapter = GetActiveDocument();
            if (docAdapter != null)
            {
              OiEntryPoint.ArchiveNewDocument(docAdapter);
              scope.RecordInformation("SUCCEEDED!");
            }
            else
              scope.RecordInformation("ERROR: NO doc-adapter (<null>)");
          }
          else
            scope.RecordInformation("WARNING: prerequisites NOT met!");
        }
        catch (Exception eEx)
        {
          // Same split as in the other commands: exceptions for which IsSystemException is true
          // are rethrown, all others are recorded and dropped.
          if (eEx.IsSystemException())
            throw;

          DmsRecorder.RecordError(Reasons.Operation, AdaptersModule.ArchiveNewDocument, null, eEx);
        }
        finally
        {
          // Release order matches the other commands: Nar on the native document first, then
          // disposal of the adapter.
          if ((docAdapter != null) && (docAdapter.NativeDocument != null))
            Nar(docAdapter.NativeDocument);
          if (docAdapter != null)
            ((IDisposable)docAdapter).Dispose();
        }
      }
    }


    #endregion

    #region AddToDocument

    /// <summary>
    /// Calls the add-to-document use-case
    /// </summary>
    public void AddToDocument()
    {
      // This method is not virtual, so subclasses change its behavior only through
      // CheckArchivePrerequisites, which here receives true to mark adding to an existing
      // document.
      using (var scope = DmsRecorder.RecordScope(Reasons.Operation, AdaptersModule.AddToDocument, "app-adapt-base", null, this))
      {
        IOfficeDocumentAdapter docAdapter = null;
        try
        {
          // true lets an override apply different checks for adding to a document than for
          // archiving.
          if (CheckArchivePrerequisites(true))
          {
            docAdapter = GetActiveDocument();
            if (docAdapter != null)
            {
              OiEntryPoint.AddToDocument(docAdapter);
              scope.RecordInformation("SUCCEEDED!");
            }
            else
              scope.RecordInformation("ERROR: NO doc-adapter (<null>)");
          }
          else
            scope.RecordInformation("WARNING: prerequisites NOT met!");
        }
        catch (Exception eEx)
        {
          if (eEx.IsSystemException())
            throw;

          DmsRecorder.RecordError(Reasons.Operation, AdaptersModule.AddToDocument, null, eEx);
        }
        finally
        {
          if ((docAdapter != null) && (docAdapter.NativeDocument != null))
            Nar(docAdapter.NativeDocument);
          if (docAdapter != null)
            ((IDisposable)docAdapter).Dispose();
        }
      }
    }

    #endregion

    #region InsertLink

    /// <summary>
    /// Calls the insert-link use-case
    /// </summary>
    public void InsertLink()
    {
      // Not virtual; a subclass controls it only through CheckInsertPrerequisites, and the
      // acquire, forward and release steps match the archive commands.
      using (var scope = DmsRecorder.RecordScope(Reasons.Operation, AdaptersModule.InsertLink, "app-adapt-base", null, this))
      {

        IOfficeDocumentAdapter docAdapter = null;
        try
        {
          if (CheckInsertPrerequisites())
          {
            docAdapter = GetActiveDocument();
            if (docAdapter != null)
            {
              OiEntryPoint.InsertLink(docAdapter);
              scope.RecordInformation("SUCCEEDED!");
            }
            else
              scope.RecordInformation("ERROR: NO doc-adapter (<null>)");
          }
          else
            scope.RecordInformation("WARNING: prerequisites NOT met!");
        }
        catch (Exception eEx)
        {
          if (eEx.IsSystemException())
            throw;

          DmsRecorder.RecordError(Reasons.Operation, AdaptersModule.InsertLink, null, eEx);
        }
        finally
        {
          // The finally block runs on success, on a swallowed error and on a rethrown system
          // exception alike, so the document adapter is always released.
          if ((docAdapter != null) && (docAdapter.NativeDocument != null))
            Nar(docAdapter.NativeDocument);
          if (docAdapter != null)
            ((IDisposable)docAdapter).Dispose();
        }
      }
    }

    #endregion


    /// <summary>
    /// Returns the indicator for the right format to save as, based on the given full-file-name's extension.
    /// <para><b>ALWAYS returns <c>null</c>, INDEPENDENT of the given full-filename(!)</b></para>
    /// <para>might be overridden by app-specific adapter</para>
    /// </summary>
    /// <param name="saveAsFullFileName">full file-name to check</param>
    /// <returns><c>null</c></returns>
    public virtual object GetSaveFormatFromExtension(string saveAsFullFileName)
    {
      //in case of Word, this will be a value of type Microsoft.Office.Interop.Word.WdSaveFormat
      //in case of LibreOffice, the adapter won't know...
      return null;
    }


    /// <summary>
    /// Returns a guarding disposable object to safe-guard around long running external calls (if necessary).
    /// <para>default-impl does <em>nothing</em></para>
    /// </summary>
    /// <returns>a disposable guard instance</returns>
    public virtual IDisposable GuardLongRunningActions()
    {
      // Each call returns a new instance, so callers wrap long calls in a using block; overrides
      // that really guard something then work without changes at the call sites.
      return new PlaceboDisposable();
    }

    #endregion


    /// <summary>
    /// Sets the caption of the office host application.
    /// </summary>
    /// <param name="caption">the caption to set</param>
    public virtual void SetCaption(string caption)
    {
      try
      {
        // Goal hosts and a missing native application are skipped; the dynamic cast resolves
        // Caption at run time, so a host object without a settable Caption throws a binder
        // exception that lands in the catch.
        if ((Application != OiApplication.Goal) && (this.NativeApplication != null))
          (this.NativeApplication as dynamic).Caption = caption;
      }
      catch(Exception eEx)
      {
        // Apart from exceptions for which IsSystemException is true, a failed caption update is
        // ignored, so callers never see it.
        if (eEx.IsSystemException())
          throw;
        //else swallow!
      }
    }




    #region IDisposable Member

    /// <summary>
    /// dispose method
    /// </summary>
    /// <param name="disposing">flag to dispose from within the class</param>
    protected virtual void Dispose(bool disposing)
    {
    }

    #endregion

    #region create specific

    /// <summary>
    /// Creates a document-adapter for the given native document (from interop).
    /// </summary>
    /// <param name="nativeDocument">the native document (from interop)</param>
    /// <returns>a <see cref="Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.IOfficeDocumentAdapter"/> to support management of the document</returns>
    protected IOfficeDocumentAdapter CreateDocumentAdapter(object nativeDocument)
    {
      // Checked before the recorder scope opens, so a null argument throws without any scope being
      // recorded.
      if (nativeDocument == null)
        throw new ArgumentNullException("nativeDocument", "nativeDocument is <null> (MUST be given)!");

      IOfficeDocumentAdapter docAdapter;
      using (var scope = DmsRecorder.RecordScope(Reasons.Communication, AdaptersModule.CreateDocumentAdapter, null, null, this))
      {
        // The subclass may return null; the result is only logged as "OK" or "<null>" and returned
        // unchanged, so callers must check it.
        docAdapter = CreateSpecificDocumentAdapter(nativeDocument);
        scope.RecordInformation(string.Format("documentAdapter {0}", docAdapter != null ? "OK" : "<null>"));
      }

      return docAdapter;
    }

    #endregion



    #region check file types

    #region file types

    /// <summary>
    /// Indicates, whether the prerequisites for the query-document use-case are met.
    /// <para>Will be called from QueryDocument().</para>
    /// <para>Default implementation allways returns <c>true</c>.</para>
    /// <para>Can be overriden by specific adapters</para>
    /// </summary>
    /// <returns><c>true</c>, if prerequisites are met; else <c>false</c></returns>
    protected virtual bool CheckQueryPrerequisites()
    {
      return true;
    }

    /// <summary>
    /// Indicates, whether the prerequisites for the insert-link use-case are met.
    /// <para>Will be called from InsertLink().</para>
    /// <para>Default implementation allways returns <c>true</c>.</para>
    /// <para>Can be overriden by specific adapters</para>
    /// </summary>
    /// <returns><c>true</c>, if prerequisites are met; else <c>false</c></returns>
    protected virtual bool CheckInsertPrerequisites()
    {
      return true;
    }

    /// <summary>
    /// Indicates, whether the prerequisites for an archive use-case are met.
    /// <para>Will be called from Archive*().</para>
    /// <para>Default implementation allways returns <c>true</c>.</para>
    /// <para>Can be overriden by specific adapters</para>
    /// </summary>
    /// <param name="addToDocument">indicates, whether this call should be considered the add-to-document use-case</param>
    /// <returns><c>true</c>, if prerequisites are met; else <c>false</c></returns>
    protected virtual bool CheckArchivePrerequisites(bool addToDocument)
    {
      // The base accepts every archive call; the flag matters only to overrides that separate
      // add-to-document from archiving.
      return true;
    }



    /// <summary>
    /// additional infos to be used by the GetFileDescription() method, if one is called by the later methods.
    /// <para><c>null</c> is allowed.</para>
    /// </summary>
    protected virtual IReadOnlyDictionary<string, string> GetAdditionalUseCaseInfos(OiUseCase useCase)
    {
      // Called only by ArchiveActiveDocument; the null default means no extra infos reach
      // OiEntryPoint.
      return null;
    }



    /// <summary>
    /// Returns an indicator, if the given file's extension is supported by the Information Manager adapter
    /// </summary>
    /// <param name="fullFileName">full-file-name of the file to check</param>
    /// <param name="scope">diagnostics' reacorder-scope</param>
    /// <returns><code>true</code>, if the type of the file is supported; else <code>false</code></returns>
    protected bool CheckIsFileSupported(string fullFileName, IRecorderScope scope)
    {
      bool isSupported = false;
      // A null or empty name throws before anything is recorded; scope must not be null, since
      // RecordInformation is called on it without a check.
      if (string.IsNullOrEmpty(fullFileName))
        throw new ArgumentNullException("fullFileName", "NO full-filename given!");

      // Path.GetExtension returns the last dot segment with its dot, for example
      // "C:\Docs\Report.docx" gives ".docx", which becomes ".DOCX" to match the uppercase keys of
      // SupportedFileTypes; a name without an extension gives an empty string.
      var ext = Path.GetExtension(fullFileName);
      // ToUpper uses the current culture, so the result can differ from an invariant uppercase
      // under some cultures.
      if (!string.IsNullOrEmpty(ext))
        ext = ext.ToUpper();

      scope.RecordInformation($"to check = {ext}");

      // An empty extension skips the lookup and leaves the result false; ContainsKey only checks
      // that the key exists, so document and template extensions both count as supported.
      if (!string.IsNullOrEmpty(ext))
        isSupported = SupportedFileTypes.ContainsKey(ext);

      scope.RecordInformation($"supported = {isSupported}");

      return isSupported;
    }




    /// <summary>
    /// Determines, whether the given extension is a template-extension
    /// </summary>
    /// <param name="templateExtension">template-extension (with leading 'dot', for sample: ".DOTX"</param>
    /// <returns><c>true</c>, if the given ext is a template; else <c>false</c></returns>
    /// <exception cref="ArgumentNullException"><paramref name="templateExtension"/> is <c>null</c></exception>
    protected bool IsTemplate(string templateExtension)
    {
      // Null and empty are rejected alike, both with ArgumentNullException.
      if (string.IsNullOrEmpty(templateExtension))
        throw new ArgumentNullException("templateExtension", "NO template-ext given!");

      // The key comparison ignores case, so ".dotx" matches a ".DOTX" key; the result is true only
      // if that key maps to TemplateType, so ".DOCX" mapped to DocumentType or an unknown
      // extension gives false.
      return SupportedFileTypes.Where(kvp => string.Equals(kvp.Key, templateExtension, StringComparison.OrdinalIgnoreCase) && (kvp.Value == TemplateType)).Any();
    }

    #endregion


    #endregion
  }
}
