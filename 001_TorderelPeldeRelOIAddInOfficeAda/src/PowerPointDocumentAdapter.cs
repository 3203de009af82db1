/*
 * Wraps one open PowerPoint presentation for the document management system. It reports the
 * presentation's path, name, saved state, read-only state and macro state, and it runs save, save
 * as and close through guard methods, recording each step in a recorder scope. A property lookup
 * first tries a lazily built table keyed by upper-cased names, whose entries pair an argument with
 * a reader for a built-in property or a presentation member; when no entry matches, it falls back
 * to the custom document properties. Close drops the presentation reference and starts a delayed
 * check, which is not awaited, that quits PowerPoint once no presentation is left open. Dispose
 * clears both native references and raises Disposed once. After that, the name and path members
 * return null and the null-guarded operations throw MemberAccessException.
 */
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
using Torderel.PeldeRel.OI.AddIn.OfficeAdapters.OpCodes;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Microsoft.Office.Interop.PowerPoint;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;

using MSOCore = Microsoft.Office.Core;

namespace Torderel.PeldeRel.OI.AddIn.OfficeAdapters
{
  [DmsService(typeof(IOfficeDocumentAdapter), Argument = "Microsoft PowerPoint")]
  public class PowerPointDocumentAdapter : DocumentAdapterBase
  {
    /// <summary>
    /// Backing field for PropertyStrategies; it stays null until the first well-known property
    /// lookup builds the table.
    /// </summary>
    private IReadOnlyDictionary<string, Tuple<string, Func<string, string>>> _propertyStrategies;

    #region event

    /// <summary>
    /// Raised only from Dispose(true), and at most once, because IsDisposed is set right after it
    /// fires.
    /// </summary>
    public override event EventHandler Disposed;

    #endregion
    #region properties

    /// <summary>
    /// Read by the custom-property lookup to reach the native application when metadata still has
    /// to be provided; Dispose sets it to null.
    /// </summary>
    public override IOfficeApplicationAdapter ApplicationAdapter { get; set; }

    public override object NativeDocument
    {
      get
      {
        return PowerPointDocument;
      }
      set
      {
        // The 'as' cast turns any value that is not a Presentation into null, so assigning an
        // unrelated object detaches the adapter just like assigning null does.
        PowerPointDocument = value as Presentation;
      }
    }

    public override string FullPath
    {
      get
      {
        string fullPath = null;

        if (PowerPointDocument != null)
        {
          // Presentation.Path is the containing folder only; FullFileName returns the folder
          // joined with the file name.
          fullPath = PowerPointDocument.Path;
        }

        return fullPath;
      }
    }

    public override string Name
    {
      get
      {
        string name = null;

        if (PowerPointDocument != null)
        {
          name = PowerPointDocument.Name;
        }

        return name;
      }
    }

    public override string FullFileName
    {
      get
      {
        string fullFileName = null;

        if (PowerPointDocument != null)
        {
          fullFileName = PowerPointDocument.FullName;
        }

        return fullFileName;
      }
    }

    public override bool Modified
    {
      get
      {
        // With no presentation the null-conditional yields null, which is not equal to msoFalse,
        // so a detached adapter reports false instead of throwing.
        return (PowerPointDocument?.Saved == MSOCore.MsoTriState.msoFalse);
      }
      set
      {
        // Writing the inverse into Saved makes PowerPoint treat the presentation as clean (false)
        // or dirty (true); this line dereferences the presentation without a null check.
        PowerPointDocument.Saved = value ? MSOCore.MsoTriState.msoFalse : MSOCore.MsoTriState.msoTrue;
      }
    }

    public override bool ReadOnly
    {
      get
      {
        var readOnly = false;

        MSOCore.MsoTriState powerPointPresentationReadOnly = PowerPointDocument.ReadOnly;
        // Both msoTrue and msoCTrue count as read-only; msoFalse and every other tri-state value
        // give false.
        if (powerPointPresentationReadOnly == MSOCore.MsoTriState.msoCTrue ||
            powerPointPresentationReadOnly == MSOCore.MsoTriState.msoTrue)
        {
          readOnly = true;
        }

        return readOnly;
      }
    }

    public override bool HasMacros
    {
      get
      {
        return PowerPointDocument.HasVBProject;
      }
    }

    protected override MSOCore.DocumentProperties DocumentProperties
    {
      get
      {
        // Hands the base class the custom property collection, not the built-in one; the built-in
        // properties are read only through the strategy methods further down.
        return PowerPointDocument.CustomDocumentProperties;
      }
    }

    private Presentation PowerPointDocument { get; set; }

    private bool IsDisposed { get; set; }

    private IReadOnlyDictionary<string, Tuple<string, Func<string, string>>> PropertyStrategies
    {
      #region code

      get
      {
        if (_propertyStrategies == null)
        {
          // Each key is the external property name upper-cased with the current culture, and
          // GetWellKnownDocumentPropertyValue upper-cases its input the same way, so matching
          // ignores case. Item1 is the argument passed to the Item2 reader. For example, "creation
          // time" becomes "CREATION TIME", which maps to ("Creation date",
          // GetTimePartOfDateTimeProperty), so the time part of the built-in creation date is
          // returned. Entries whose argument is string.Empty ignore it and read a presentation
          // member directly.
          _propertyStrategies = new Dictionary<string, Tuple<string, Func<string, string>>>
                                    {
                                      { "Author".ToUpper(CultureInfo.CurrentCulture), new Tuple<string, Func<string, string>>("Author", GetBuiltInDocumentProperty) },
                                      { "Category".ToUpper(CultureInfo.CurrentCulture), new Tuple<string, Func<string, string>>("Category", GetBuiltInDocumentProperty) },
                                      { "Company".ToUpper(CultureInfo.CurrentCulture), new Tuple<string, Func<string, string>>("Company", GetBuiltInDocumentProperty) },
                                      { "Creation Date".ToUpper(CultureInfo.CurrentCulture), new Tuple<string, Func<string, string>>("Creation date", GetDatePartOfDateTimeProperty) },
                                      { "Creation Time".ToUpper(CultureInfo.CurrentCulture), new Tuple<string, Func<string, string>>("Creation date", GetTimePartOfDateTimeProperty) },
                                      { "Creation DateTime".ToUpper(CultureInfo.CurrentCulture), new Tuple<string, Func<string, string>>("Creation date", GetDateTimePartOfDateTimeProperty) },
                                      { "Comments".ToUpper(CultureInfo.CurrentCulture), new Tuple<string, Func<string, string>>("Comments", GetBuiltInDocumentProperty) },
                                      { "Format".ToUpper(CultureInfo.CurrentCulture), new Tuple<string, Func<string, string>>("Format", GetBuiltInDocumentProperty) },
                                      { "Fullname".ToUpper(CultureInfo.CurrentCulture), new Tuple<string, Func<string, string>>(string.Empty, _ => PowerPointDocument.FullName) },
                                      { "Fulltext".ToUpper(CultureInfo.CurrentCulture), new Tuple<string, Func<string, string>>(string.Empty, GetFulltextDocumentProperty) },
                                      { "Keywords".ToUpper(CultureInfo.CurrentCulture), new Tuple<string, Func<string, string>>("Keywords", GetBuiltInDocumentProperty) },
                                      { "Last Author".ToUpper(CultureInfo.CurrentCulture), new Tuple<string, Func<string, string>>("Last Author", GetBuiltInDocumentProperty) },
                                      { "Last Print Date".ToUpper(CultureInfo.CurrentCulture), new Tuple<string, Func<string, string>>("Last Print Date", GetDateTimePartOfDateTimeProperty) },
                                      { "Last Save DateTime".ToUpper(CultureInfo.CurrentCulture), new Tuple<string, Func<string, string>>("Last save time", GetDateTimePartOfDateTimeProperty) },
                                      { "Last Save Date".ToUpper(CultureInfo.CurrentCulture), new Tuple<string, Func<string, string>>("Last save time", GetDatePartOfDateTimeProperty) },
                                      { "Last Save Time".ToUpper(CultureInfo.CurrentCulture), new Tuple<string, Func<string, string>>("Last save time", GetTimePartOfDateTimeProperty) },
                                      { "Manager".ToUpper(CultureInfo.CurrentCulture), new Tuple<string, Func<string, string>>("Manager", GetBuiltInDocumentProperty) },
                                      { "Name".ToUpper(CultureInfo.CurrentCulture), new Tuple<string, Func<string, string>>(string.Empty, _ => PowerPointDocument.Name) },
                                      { "Number of slides".ToUpper(CultureInfo.CurrentCulture), new Tuple<string, Func<string, string>>("Number of slides", GetBuiltInDocumentProperty) },
                                      { "Path".ToUpper(CultureInfo.CurrentCulture), new Tuple<string, Func<string, string>>(string.Empty, _ => PowerPointDocument.Path) },
                                      { "Revision Number".ToUpper(CultureInfo.CurrentCulture), new Tuple<string, Func<string, string>>("Revision number", GetBuiltInDocumentProperty) },
                                      { "Subject".ToUpper(CultureInfo.CurrentCulture), new Tuple<string, Func<string, string>>("Subject", GetBuiltInDocumentProperty) },
                                      { "Template".ToUpper(CultureInfo.CurrentCulture), new Tuple<string, Func<string, string>>("Template", GetBuiltInDocumentProperty) },
                                      { "Title".ToUpper(CultureInfo.CurrentCulture), new Tuple<string, Func<string, string>>("Title", GetBuiltInDocumentProperty) },
                                      { "Version".ToUpper(CultureInfo.CurrentCulture), new Tuple<string, Func<string, string>>(string.Empty, _ => PowerPointDocument.Application.Version) }
                                    };
        }
        return _propertyStrategies;
      }

      #endregion
    }

    #endregion
    #region methods

    [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "SaveAs", Justification = "by purpose.")]
    public override void SaveAs(string saveFullName, bool beAwareOfMacros = false)
    {
      #region code

      // An empty string is rejected with the same ArgumentNullException as null.
      if (string.IsNullOrEmpty(saveFullName))
      {
        throw new ArgumentNullException("saveFullName", @"NO save-fullname");
      }

      using (IRecorderScope scope =
                 DmsRecorder.RecordScope(Reasons.IntoDms, DocumentAdaptersModule.PowerPointSaveAs, saveFullName, null, this))
      {
        try
        {
          // The second argument is true here and false in Save.
          GuardFileDoesAlreadyExist(saveFullName, true);

          // first ensure that the native save as dialog is not called
          using (NativeSaveAsGuardian.GetNativeSaveAsGuard())
          {
            // The save-as runs inside the guard's using block, so the guard is disposed only after
            // GuardSaveAsAction has called NativeSaveAs and either returned or thrown.
            GuardSaveAsAction(NativeSaveAs, saveFullName, beAwareOfMacros);

            scope.RecordInformation("SaveAs DONE");
          }
        }
        catch (Exception ex)
        {
          // Exceptions that the helper classifies as system exceptions are rethrown without an
          // error record; all others are recorded first and then rethrown, so the caller always
          // sees the failure.
          if (DmsExceptionHelper.IsSystemException(ex))
          {
            throw;
          }

          DmsRecorder.RecordError(Reasons.IntoDms, DocumentAdaptersModule.PowerPointSaveAs, null, ex);
          throw;
        }
      }

      #endregion
    }

    public override void Save()
    {
      #region code

      // Save, Close and ToggleEvents share this guard, so calling them after Close or Dispose
      // fails here instead of deep inside an interop call.
      if (PowerPointDocument == null)
      {
        throw new MemberAccessException("NO native PowerPoint-presentation!");
      }

      using (IRecorderScope scope =
                 DmsRecorder.RecordScope(Reasons.IntoDms, DocumentAdaptersModule.PowerPointSave, PowerPointDocument.FullName, null, this))
      {
        try
        {
          GuardFileDoesAlreadyExist(PowerPointDocument.FullName, false);
          // NativeSave is handed over as a delegate, so the actual PowerPoint save happens inside
          // GuardSaveAction.
          GuardSaveAction(NativeSave);

          // Saved is read back after the save, so the record shows whether PowerPoint now regards
          // the presentation as unmodified.
          scope.RecordInformation(string.Format("SAVE done -> {0}", PowerPointDocument.Saved));
        }
        catch (Exception ex)
        {
          if (DmsExceptionHelper.IsSystemException(ex))
          {
            throw;
          }

          DmsRecorder.RecordError(Reasons.IntoDms, DocumentAdaptersModule.PowerPointSave, null, ex);
          throw;
        }
      }

      #endregion
    }

    public override void Close()
    {
      #region code

      if (PowerPointDocument == null)
      {
        throw new MemberAccessException("NO native PowerPoint-presentation!");
      }

      using (var scope =
                 DmsRecorder.RecordScope(Reasons.IntoDms, DocumentAdaptersModule.PowerPointClose, PowerPointDocument.Name, null, this))
      {
        try
        {
          // The application is captured before closing, because once the presentation is closed
          // and its reference cleared there is no other way here to reach PowerPoint for the quit
          // check.
          var powerPointApplication = PowerPointDocument.Application;

          PowerPointDocument.Close();
          Nar(PowerPointDocument);
          // Clearing the reference here means FullPath, Name and FullFileName return null from now
          // on, and Save or Close throw MemberAccessException.
          PowerPointDocument = null;

          // TryToQuitApplication is async void and not awaited, so Close returns as soon as it
          // reaches its first await. Any delay and the quit itself happen later, and its
          // non-system exceptions never reach this catch.
          TryToQuitApplication(powerPointApplication);
        }
        catch (Exception ex)
        {
          if (DmsExceptionHelper.IsSystemException(ex))
          {
            throw;
          }

          DmsRecorder.RecordError(Reasons.IntoDms, DocumentAdaptersModule.PowerPointClose, null, ex);
          throw;
        }
      }

      #endregion
    }

    // TRICKY: there is no real 'unmodified' copy of a PPTX-file !!!
    public override string GetDocumentSaveExtension()
    {
      return null;
    }

    public sealed override void Dispose()
    {
      #region code

      // Dispose(true) raises Disposed; the finalizer is suppressed because nothing is left for it
      // to do after the references are cleared.
      Dispose(true);
      GC.SuppressFinalize(this);

      #endregion
    }

    public override string GetProperty(string propertyName, out bool propertyProcessed)
    {
      #region code

      if (string.IsNullOrEmpty(propertyName))
      {
        throw new ArgumentNullException("propertyName", @"NO valid property-name given!");
      }

      string propertyValue;

      using (IRecorderScope scope =
                 DmsRecorder.RecordScope(Reasons.IntoDms, DocumentAdaptersModule.PowerPointGetProperty, propertyName, null, this))
      {
        // The well-known table is consulted first. For example, "Title" is answered from the
        // built-in Title property, while a name that has no table entry is looked up among the
        // custom properties.
        propertyValue = GetWellKnownDocumentPropertyValue(propertyName, out propertyProcessed);
        scope.RecordInformation(string.Format("well-known processed = {0}", propertyProcessed));

        // The custom-property fallback runs only when no table entry handled the name. An entry
        // that returns null or empty still counts as processed, so Fulltext never reaches the
        // custom properties.
        if (!propertyProcessed)
        {
          propertyValue = GetDocumentPropertyValueFromCustomDocumentProperties(propertyName, out propertyProcessed);
          scope.RecordInformation(string.Format("customDocumentProperties-col processed = {0}", propertyProcessed));
        }

        scope.SetScopeReturnValue(string.Format("property processed = {0} | value = {1}", propertyProcessed, propertyValue));
      }

      return propertyValue;

      #endregion
    }

    public override void ToggleEvents(bool enableEvents)
    {
      #region code

      // Even though toggling does nothing, a detached adapter still throws here; enableEvents is
      // only written to the record.
      if (PowerPointDocument == null)
      {
        throw new MemberAccessException("NO native PowerPoint-presentation!");
      }

      using (IRecorderScope scope =
                 DmsRecorder.RecordScope(Reasons.IntoDms, DocumentAdaptersModule.PowerPointToggleEvents, enableEvents.ToString(), null, this))
      {
        scope.RecordInformation("NOT supported!");
      }

      #endregion
    }

    private void Dispose(bool disposing)
    {
      #region code

      // The IsDisposed flag makes repeated calls harmless: the references are cleared and the
      // event raised only on the first call.
      if (!IsDisposed)
      {
        // Assigning through NativeDocument runs its setter, which also sets PowerPointDocument to
        // null.
        NativeDocument = null;
        ApplicationAdapter = null;

        if (disposing)
        {
          // The event fires only when called with disposing true, which is the only way Dispose()
          // calls it.
          Disposed?.Invoke(this, EventArgs.Empty);
        }

        IsDisposed = true;
      }

      #endregion
    }

    private string GetWellKnownDocumentPropertyValue(string propertyName, out bool propertyProcessed)
    {
      #region code

      string propertyValue = null;

      if (string.IsNullOrEmpty(propertyName))
      {
        throw new ArgumentNullException("propertyName", "NO valid property-name given!");
      }

        // The out flag starts false so that every path that does not run a strategy reports the
        // name as unprocessed.
        propertyProcessed = false;

      using (IRecorderScope scope =
                 DmsRecorder.RecordScope(Reasons.IntoDms, DocumentAdaptersModule.PowerpointGetWellKnownDocumentPropertyValue, propertyName, null, this))
      {
        string propertyNameUpper = propertyName.ToUpper(CultureInfo.CurrentCulture);
        // The name is upper-cased before the lookup to match the upper-cased keys. A key that is
        // present but paired with a null delegate also leaves the name unprocessed.
        if (PropertyStrategies.ContainsKey(propertyNameUpper))
        {
          string parameter = PropertyStrategies[propertyNameUpper].Item1;
          Func<string, string> strategie = PropertyStrategies[propertyNameUpper].Item2;
          if (strategie != null)
          {
            // The strategy's own result, including null or empty, is returned as is;
            // propertyProcessed becomes true as soon as a strategy has run without throwing.
            propertyValue = strategie(parameter);
            propertyProcessed = true;
          }
        }
        else
        {
          scope.RecordInformation(string.Format("NO well-known-prop-strategy for '{0}'", propertyNameUpper));
        }

        scope.SetScopeReturnValue(string.Format("property processed = {0} | value = {1}", propertyProcessed, propertyValue));
      }

    return propertyValue;

    #endregion
  }

  private string GetDocumentPropertyValueFromCustomDocumentProperties(string propertyName, out bool propertyProcessed)
  {
    #region code

    string propertyValue = null;

    if (string.IsNullOrEmpty(propertyName))
    {
      throw new ArgumentNullException("propertyName", @"NO propertyName given!");
    }

      // The out flag stays false unless a custom property is actually read, so GetProperty's
      // caller can tell a missing property from a found one.
      propertyProcessed = false;

    using (IRecorderScope scope = DmsRecorder.RecordScope(
                                        Reasons.IntoDms, 
                                        DocumentAdaptersModule.PowerpointGetDocumentPropertyValueFromCustomDocumentProperties, 
                                        propertyName, 
                                        null, 
                                        this))
    {
      // The native metadata is provided once, before the first custom lookup; the 2 is passed
      // through unchanged. If providing still fails, this is only recorded and the lookup
      // continues.
      if (!NativeDocumentMetadataProvided)
      {
        ProvideNativeDocumentMetadata(ApplicationAdapter.NativeApplication, 2);
      }

      if (!NativeDocumentMetadataProvided)
      {
        scope.RecordInformation("ERROR: providing the native metadata from BSO!");
      }

      MSOCore.DocumentProperties customDocumentProperties = null;
      MSOCore.DocumentProperty docProperty = null;

      try
      {
        customDocumentProperties = PowerPointDocument.CustomDocumentProperties;

        // An empty collection skips the indexer, leaving the result null and the name unprocessed.
        if (customDocumentProperties.Count > 0)
        {
          // If the indexer or reading Value throws, propertyProcessed is never set, so the caller
          // gets null and false.
          docProperty = customDocumentProperties[propertyName];
          propertyValue = docProperty?.Value?.ToString();

          scope.RecordInformation(string.Format("custDocProp {0} FOUND", docProperty?.Name));

          propertyProcessed = true;
        }
        else
        {
          scope.RecordInformation("NO custDocProp in document.");
        }
      }
      catch (Exception ex)
      {
        // System exceptions escape. COMException is swallowed without an error record, and any
        // other exception is recorded and swallowed, so the method returns null with
        // propertyProcessed false.
        if (DmsExceptionHelper.IsSystemException(ex))
        {
          throw;
        }

        if (!(ex is COMException))
        {
          DmsRecorder.RecordError(Reasons.IntoDms, DocumentAdaptersModule.PowerpointGetDocumentPropertyValueFromCustomDocumentProperties, null, ex);
        }
      }
      finally
      {
        // Both objects go to Nar in finally, in the reverse order of how they were obtained, even
        // when the lookup threw; either may still be null at this point.
        Nar(docProperty);
        Nar(customDocumentProperties);
      }

      scope.SetScopeReturnValue(string.Format("property processed = '{0}' | value = {1}", propertyProcessed, propertyValue));
    }

    return propertyValue;

    #endregion
  }

  protected override void DeliverDocumentMetadata(IDictionary<string, string> documentMetadata)
  {
    #region code

    // A null dictionary is ignored without opening a recorder scope.
    if (documentMetadata != null)
    {
      using (IRecorderScope scope =
                 DmsRecorder.RecordScope(Reasons.CollectData, DocumentAdaptersModule.WordDeliverDocumentMetadata, null, null, this))
      {
        CopyPowerpointCustomDocumentPropertiesToDocumentMetadataDictionary(documentMetadata, scope);
      }
    }

    #endregion
  }

  protected override void DoUpdateOfModifiedLink(IOfficeDocumentLinkAdapter documentLink)
  {
    #region code

    if (documentLink == null)
    {
      throw new ArgumentNullException("documentLink", @"NO document-link given!");
    }

    using (IRecorderScope scope =
               DmsRecorder.RecordScope(Reasons.IntoDms, DocumentAdaptersModule.PowerPointDoUpdateOfModifiedLink, documentLink.DisplayName, null, this))
    {
      // Only a DocumentLinkAdapter carries a native hyperlink. Any other link type yields null
      // here, and the update is then just recorded and skipped.
      DocumentLinkAdapter documentLinkAdapter = documentLink as DocumentLinkAdapter;
      Hyperlink nativeHyperLink = documentLinkAdapter?.NativeHyperLink as Hyperlink;
      scope.RecordInformation(string.Format("native hyper-link = {0}", nativeHyperLink != null ? "OK" : "<null>"));

      if (nativeHyperLink != null)
      {
        // All three values are copied from the link onto the native hyperlink, so PowerPoint shows
        // the changed target, text and tooltip.
        nativeHyperLink.Address = documentLink.Address;
        nativeHyperLink.TextToDisplay = documentLink.DisplayName;
        nativeHyperLink.ScreenTip = documentLink.ToolTipText;

        scope.RecordInformation("hyper-link properties UPDATED!");
      }
    }

    #endregion
  }

    #region helper methods

    /// <summary>
    /// copy the custom document properties from the native document object over to the dictionary built by DOI
    /// </summary>
    /// <param name="documentMetadata">the document metadata dictionary to copy the propterties as simple key-value-pair string values</param>
    /// <param name="scope">the scope to record</param>
    private void CopyPowerpointCustomDocumentPropertiesToDocumentMetadataDictionary(IDictionary<string, string> documentMetadata, IRecorderScope scope)
    {
      #region code

      // Declared outside the try so the finally can pass it to Nar even if reading Count or
      // iterating throws.
      MSOCore.DocumentProperties customDocumentProperties = null;

      try
      {
        customDocumentProperties = PowerPointDocument.CustomDocumentProperties;
        scope.RecordInformation(string.Format("delivering {0} doc-metadata", customDocumentProperties.Count));

        if (customDocumentProperties.Count > 0)
        {
          foreach (MSOCore.DocumentProperty documentMetadataItem in customDocumentProperties)
          {
            try
            {
              // The value is stored as text, and a name already in the dictionary takes the
              // document's value. If the write throws, the loop stops. The outer catch records
              // the error, and entries added before the failure stay in the dictionary.
              string documentMetadataValue = documentMetadataItem.Value?.ToString();
              documentMetadata[documentMetadataItem.Name] = documentMetadataValue;

              scope.RecordInformation(string.Format("ADDED: {0} | {1}", documentMetadataItem.Name, documentMetadataItem.Value));
            }
            finally
            {
              // Each enumerated item goes to Nar in its own finally, so it is handled even when
              // Add fails for that item.
              Nar(documentMetadataItem);
            }
          }
        }
      }
      catch (Exception ex)
      {
        // Non-system failures are recorded and swallowed, so delivering metadata never makes the
        // caller fail; system exceptions still propagate.
        if (DmsExceptionHelper.IsSystemException(ex))
        {
          throw;
        }

        DmsRecorder.RecordError(Reasons.IntoDms, DocumentAdaptersModule.WordDeliverDocumentMetadata, null, ex);
      }
      finally
      {
        Nar(customDocumentProperties);
      }

      #endregion
    }

    private async void TryToQuitApplication(Microsoft.Office.Interop.PowerPoint.Application application)
    {
      #region code

      using (IRecorderScope scope =
                 DmsRecorder.RecordScope(
                     Reasons.IntoDms, 
                     DocumentAdaptersModule.PowerPointTryToQuitApplication, 
                     $@"close with LAST doc = {SettingsService.OiSettings.InfrastructureSettings.CloseApplicationWithLastDocument}", 
                     null, 
                     this))
      {
        // When the setting is off, the method only records the setting and returns; PowerPoint
        // keeps running.
        if (SettingsService.OiSettings.InfrastructureSettings.CloseApplicationWithLastDocument)
        { 
          scope.RecordInformation(string.Format("WAITING {0} ms ...", SettingsService.OiSettings.InfrastructureSettings.ApplicationQuitDelay));

          // The wait lets PowerPoint finish closing before the presentations are counted. For
          // example, with a delay of 500, the count is taken about half a second after Close
          // returned.
          await Task.Delay(SettingsService.OiSettings.InfrastructureSettings.ApplicationQuitDelay);

          Presentations presentations = null;

          try
          {
            presentations = application.Presentations;
            // The count is taken after the delay, so a presentation opened in the meantime keeps
            // PowerPoint running.
            if (presentations.Count == 0)
            {
              scope.RecordInformation("NO MORE presentations! -> now quitting...");

              int powerPointWindow = application.HWND;
              application.Quit();

              // After Quit, Alt+F4 is sent only when PowerPoint has a main window and it still
              // has focus; SendWait returns only after the keystrokes are processed.
              if (powerPointWindow != 0 && GetForegroundWindow() == new IntPtr(powerPointWindow))
              {
                SendKeys.SendWait("%{F4}");
              }
            }
          }
          catch (Exception ex) when (!DmsExceptionHelper.IsSystemException(ex))
          {
            DmsRecorder.RecordError(Reasons.IntoDms, DocumentAdaptersModule.PowerPointTryToQuitApplication, null, ex);
          }
          finally
          {
            Nar(presentations);
          }
        }
      }

      #endregion
    }

    #region native methods

    [DllImport("user32.dll")]
    private static extern IntPtr GetForegroundWindow();

    private void NativeSave()
    {
      #region code

      PowerPointDocument.Save();

      #endregion
    }

    private void NativeSaveAs(string saveAsFullFileName, bool beAwareOfMacros)
    {
      #region code

      if (beAwareOfMacros)
      {
        // The macro-aware path forces the macro-enabled Open XML presentation format. The third
        // argument is EmbedTrueTypeFonts, passed the same in both branches.
        PowerPointDocument.SaveAs(saveAsFullFileName, PpSaveAsFileType.ppSaveAsOpenXMLPresentationMacroEnabled, MSOCore.MsoTriState.msoTriStateMixed);
      }
      else
      {
        // Without macro awareness, PowerPoint chooses its default format for the save.
        PowerPointDocument.SaveAs(saveAsFullFileName, PpSaveAsFileType.ppSaveAsDefault, MSOCore.MsoTriState.msoTriStateMixed);
      }

      #endregion
    }

    #endregion
    #region strategy methods

    private string GetBuiltInDocumentProperty(string builtInProperty)
    {
      #region code

      string propertyValue = string.Empty;
      // A null or empty name returns an empty string without opening a scope. The table never
      // passes one here, because every entry that uses this reader has a non-empty argument.
      if (string.IsNullOrEmpty(builtInProperty))
      {
        return string.Empty;
      }

      using (IRecorderScope scope =
                DmsRecorder.RecordScope(Reasons.IntoDms, DocumentAdaptersModule.PowerpointGetBuiltInDocumentProperty, builtInProperty, null, this))
      {
        dynamic builtInDocumentProperties = null;
        dynamic builtInDocumentProperty = null;

        try
        {
          // The collection and the property are typed dynamic, so the indexer and Value are bound
          // at run time on the COM object.
          builtInDocumentProperties = PowerPointDocument.BuiltInDocumentProperties;
          scope.RecordInformation(string.Format("built-in doc-props = {0}", builtInDocumentProperties != null ? "Ok" : "<null>"));

          // The null-conditional chain turns a missing collection or property into a null value
          // instead of an exception.
          builtInDocumentProperty = builtInDocumentProperties?[builtInProperty];
          scope.RecordInformation(string.Format("built-in doc-prop = {0}", builtInDocumentProperty != null ? "Ok" : "<null>"));

          dynamic documentPropertyValue = builtInDocumentProperty?.Value;
          scope.RecordInformation(string.Format("doc-prop-value = {0}", documentPropertyValue != null ? "Ok" : "<null>"));

          if (documentPropertyValue != null)
          {
            // The value is turned into text with its own ToString. For example, a slide count of
            // 12 becomes "12".
            propertyValue = documentPropertyValue.ToString();
          }

          scope.RecordInformation(string.Format("propertyValue (string) = {0}", propertyValue ?? "<null>"));

          // When ToString gives null or empty, the value is run through TypeConverter.ConvertTo as
          // a second attempt.
          if (string.IsNullOrEmpty(propertyValue))
          {
            propertyValue = TypeConverter.ConvertTo(documentPropertyValue, typeof(string));

            scope.RecordInformation(string.Format("propertyValue (conversion) = {0}", propertyValue ?? "<null>"));
          }
        }
        catch (COMException ex)
        {
          propertyValue = string.Empty;

          scope.SetScopeReturnValue(
              string.Format("property = {0} | property-value = string.Empty, because exception: {1}", builtInProperty, ex.Message));
        }
        finally
        {
          Nar(builtInDocumentProperty);
          Nar(builtInDocumentProperties);
        }

        scope.SetScopeReturnValue(string.Format("property = {0} | property-value = {1}", builtInProperty, propertyValue));
      }

      return propertyValue;
      #endregion
    }

        private string GetFulltextDocumentProperty(object arg)
        {
            #region code

            // Always returns null. Because GetWellKnownDocumentPropertyValue still marks the name
            // as processed, a Fulltext request yields null and is never looked up among the custom
            // properties.
            return null;
            #endregion
        }

        private string GetDateTimePartOfDateTimeProperty(object builtInProperty)
    {
      #region code

      string propertyValue = string.Empty;
      // The parameter is typed object, yet the table passes only non-null strings; a null argument
      // is rejected before any scope is opened.
      if (builtInProperty == null)
      {
        throw new ArgumentNullException("builtInProperty", "NO builtInProperty-Value given!");
      }

      using (IRecorderScope scope =
                 DmsRecorder.RecordScope(Reasons.IntoDms, DocumentAdaptersModule.PowerpointGetDateTimePartOfDateTimeProperty, builtInProperty.ToString(), null, this))
      {
        dynamic builtInDocumentProperties = null;
        dynamic builtInDocumentProperty = null;

        try
        {
          builtInDocumentProperties = PowerPointDocument.BuiltInDocumentProperties;
          scope.RecordInformation(string.Format("built-in doc-props = {0}", builtInDocumentProperties != null ? "Ok" : "<null>"));

          builtInDocumentProperty = builtInDocumentProperties?[builtInProperty];
          scope.RecordInformation(string.Format("built-in doc-prop = {0}", builtInDocumentProperty != null ? "Ok" : "<null>"));

          dynamic documentPropertyValue = builtInDocumentProperty?.Value;
          scope.RecordInformation(string.Format("doc-prop-value = {0}", documentPropertyValue != null ? "Ok" : "<null>"));

          if (documentPropertyValue != null)
          {
            // The full value's ToString is returned, so for a date value the text follows that
            // type's formatting under the current culture.
            propertyValue = documentPropertyValue.ToString();
          }

          scope.RecordInformation(string.Format("propertyValue (string) = {0}", propertyValue ?? "<null>"));
        }
        catch (Exception ex)
        {
          // Unlike GetBuiltInDocumentProperty, every non-system exception is caught here,
          // recorded, and turned into an empty result.
          if (DmsExceptionHelper.IsSystemException(ex))
          {
            throw;
          }

          DmsRecorder.RecordError(Reasons.IntoDms, DocumentAdaptersModule.PowerpointGetDateTimePartOfDateTimeProperty, null, ex);

          propertyValue = string.Empty;
        }
        finally
        {
          Nar(builtInDocumentProperty);
          Nar(builtInDocumentProperties);
        }

        scope.SetScopeReturnValue(string.Format("property = {0} | property-value = {1}", builtInProperty, propertyValue));
      }

      return propertyValue;
      #endregion
    }

    private string GetDatePartOfDateTimeProperty(object builtInProperty)
    {
      #region code

      string propertyValue = string.Empty;
      if (builtInProperty == null)
      {
        throw new ArgumentNullException("builtInProperty", "NO builtInProperty-Value given!");
      }

      using (IRecorderScope scope =
                 DmsRecorder.RecordScope(Reasons.IntoDms, DocumentAdaptersModule.PowerpointGetDatePartOfDateTimeProperty, builtInProperty.ToString(), null, this))
      {
        dynamic builtInDocumentProperties = null;
        dynamic builtInDocumentProperty = null;

        try
        {
          builtInDocumentProperties = PowerPointDocument.BuiltInDocumentProperties;
          scope.RecordInformation(string.Format("built-in doc-props = {0}", builtInDocumentProperties != null ? "Ok" : "<null>"));

          builtInDocumentProperty = builtInDocumentProperties?[builtInProperty];
          scope.RecordInformation(string.Format("built-in doc-prop = {0}", builtInDocumentProperty != null ? "Ok" : "<null>"));

          dynamic documentPropertyValue = builtInDocumentProperty?.Value;
          scope.RecordInformation(string.Format("doc-prop-value = {0}", documentPropertyValue != null ? "Ok" : "<null>"));

          if (documentPropertyValue != null)
          {
            propertyValue = documentPropertyValue.ToString();
          }

          scope.RecordInformation(string.Format("propertyValue (string) = {0}", propertyValue ?? "<null>"));

          // propertyValue starts as string.Empty, so the conversion runs only when ToString itself
          // returned null. An empty string skips both the conversion and the split below.
          if (propertyValue == null)
          {
            propertyValue = TypeConverter.ConvertTo(documentPropertyValue, typeof(string));

            scope.RecordInformation(string.Format("propertyValue (conversion) = {0}", propertyValue ?? "<null>"));
          }

          if (!string.IsNullOrEmpty((string)propertyValue))
          {
            // GetDateTimePart receives 0 here and 1 in the time variant; the date variant keeps
            // the part at index 0.
            propertyValue = GetDateTimePart(scope, (string)propertyValue, 0);
          }
        }
        catch (Exception ex)
        {
          if (DmsExceptionHelper.IsSystemException(ex))
          {
            throw;
          }

          DmsRecorder.RecordError(Reasons.IntoDms, DocumentAdaptersModule.PowerpointGetDatePartOfDateTimeProperty, null, ex);

          propertyValue = string.Empty;
        }
        finally
        {
          Nar(builtInDocumentProperty);
          Nar(builtInDocumentProperties);
        }

        scope.SetScopeReturnValue(string.Format("property = {0} | property-value = {1}", builtInProperty, propertyValue));
      }

      return propertyValue;
      #endregion
    }

    private string GetTimePartOfDateTimeProperty(object builtInProperty)
    {
      #region code

      string propertyValue = string.Empty;
      if (builtInProperty == null)
      {
        throw new ArgumentNullException("builtInProperty", "NO builtInProperty-Value given!");
      }

      using (IRecorderScope scope =
                 DmsRecorder.RecordScope(Reasons.IntoDms, DocumentAdaptersModule.PowerpointGetTimePartOfDateTimeProperty, builtInProperty.ToString(), null, this))
      {
        dynamic builtInDocumentProperties = null;
        dynamic builtInDocumentProperty = null;

        try
        {
          builtInDocumentProperties = PowerPointDocument.BuiltInDocumentProperties;
          scope.RecordInformation(string.Format("built-in doc-props = {0}", builtInDocumentProperties != null ? "Ok" : "<null>"));

          builtInDocumentProperty = builtInDocumentProperties?[builtInProperty];
          scope.RecordInformation(string.Format("built-in doc-prop = {0}", builtInDocumentProperty != null ? "Ok" : "<null>"));

          dynamic documentPropertyValue = builtInDocumentProperty?.Value;
          scope.RecordInformation(string.Format("doc-prop-value = {0}", documentPropertyValue != null ? "Ok" : "<null>"));

          if (documentPropertyValue != null)
          {
            propertyValue = documentPropertyValue.ToString();
          }

          scope.RecordInformation(string.Format("propertyValue (string) = {0}", propertyValue ?? "<null>"));

          // Same rule as the date variant: the conversion runs only when ToString returned null.
          if (propertyValue == null)
          {
            propertyValue = TypeConverter.ConvertTo(documentPropertyValue, typeof(string));
            scope.RecordInformation(string.Format("propertyValue (conversion) = {0}", propertyValue ?? "<null>"));
          }

          if (!string.IsNullOrEmpty((string)propertyValue))
          {
            // Passing 1 selects the time part. For example, "Creation Time" and "Last Save Time"
            // both reach this call with the full value read from their built-in property.
            propertyValue = GetDateTimePart(scope, (string)propertyValue, 1);
          }
        }
        catch (Exception ex)
        {
          if (DmsExceptionHelper.IsSystemException(ex))
          {
            throw;
          }

          DmsRecorder.RecordError(Reasons.IntoDms, DocumentAdaptersModule.PowerpointGetTimePartOfDateTimeProperty, null, ex);

          propertyValue = string.Empty;
        }
        finally
        {
          Nar(builtInDocumentProperty);
          Nar(builtInDocumentProperties);
        }

        scope.SetScopeReturnValue(string.Format("property = {0} | property-value = {1}", builtInProperty, propertyValue));
      }

      return propertyValue;
      #endregion
    }
    #endregion
    #endregion
    #endregion
  }
}
