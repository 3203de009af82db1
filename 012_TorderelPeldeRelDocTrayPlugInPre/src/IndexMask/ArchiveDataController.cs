/*
 * Keeps a set of display values for the archive data entry form in step with shared application
 * state, and lets the form call back into the entry presentation. Each value is bound to a state
 * key through its property attribute. A matching StateChanged handler runs on the UI thread when
 * that key changes and routes the new value through the property setter. The setter stores the
 * value and raises PropertyChanged, so form bindings refresh. Tax client requests from the form
 * pass straight to the presentation object held in state. A relevant field selection is
 * republished as a global highlighting event.
 */
using System;
using System.ComponentModel;
using PeldeRel.Dokumentekorb.Common;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.EventModel;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.SettingsModel;
using Torderel.Framework.StateModel;
using Torderel.Framework.Validation;
using Torderel.Framework.WorkItemModel;


namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation.IndexMask
{
  /// <summary>
  /// Uses the WorkItem it inherits from Controller to reach services. It implements
  /// INotifyPropertyChanged so the form can bind to the property names passed to
  /// FirePropertyChanged.
  /// </summary>
  public sealed class ArchiveDataController : Controller, INotifyPropertyChanged
  {
    /// <summary>
    /// Backing fields for the state-bound properties. Assign them only through the setters, or
    /// PropertyChanged will not fire and the form will show stale values.
    /// </summary>
    private IIndexMaskPresentation indexMaskPresentation;
    private GlobalSettings globalSettings;
    private IValidationResultCollection validationResults;
    private bool showClientDataDifference;
    private bool showMissingDocTypeMapping;
    private string showMissingDocTypeMappingDocumentTypeName;
    private string vgsMessage;
    private bool vgsAvailable;
    private bool isAutomationEnabled;
    /// <summary>
    /// Publishing with global scope means any subscriber to this topic anywhere in the application
    /// receives the highlighting request, not only those in this work item.
    /// </summary>
    [EventPublication("topics://PeldeRel.Dokumentekorb.Workflow.HighlightingRelevantMemberSelected", PublicationScope.Global)]
    public event EventHandler<DataEventArgs<string>> HighlightingRelevantMemberSelected;

    /// <summary>
    /// The presentation is injected from shared state under this key. The tax client methods below
    /// call it without checking, so it must be set before any of them is used.
    /// </summary>
    [State("PeldeRel.Dokumentekorb.Presentation.StateKey.IndexMaskPresentation")]
    public IIndexMaskPresentation IndexMaskPresentation
    {
      get
      {
        // Every accessor here is wrapped in a Debug-level method trace; getters record their
        // return value on the trace before returning it.
        using (IMethodTrace methodTrace = Tracer.TraceMethod(Level.Debug, Namespace.TraceCategory, (object) this, (object[]) null))
        {
          Tracer.SetMethodReturnValue(methodTrace, (object) this.indexMaskPresentation);
          return this.indexMaskPresentation;
        }
      }
      set
      {
        using (Tracer.TraceMethod(Level.Debug, Namespace.TraceCategory, (object) this, new object[1]{ (object) value}))
        {
          this.indexMaskPresentation = value;
          // The name raised is the state key string rather than the CLR property name, so a
          // binding must listen for this exact string to refresh.
          this.FirePropertyChanged("PeldeRel.Dokumentekorb.Presentation.StateKey.IndexMaskPresentation");
        }
      }
    }

    public GlobalSettings GlobalSettings
    {
      get
      {
        // Read on first access and cached for the controller's lifetime; later changes to the
        // stored settings are not seen. NotPresentBehavior.UseDefault returns default settings
        // when none are stored under this enterprise context and key. The WorkItem must be a
        // WorkItem instance, or the cast throws.
        if (this.globalSettings == null)
          this.globalSettings = ((WorkItem) this.WorkItem).Services.Get<ISettingsManager>().ReadSettings<GlobalSettings>("PeldeRel.Dokumentekorb.SettingsContext.Enterprise", "PeldeRel.Settings.GlobalSettings", false, NotPresentBehavior.UseDefault);
        return this.globalSettings;
      }
    }

    [State("PeldeRel.Dokumentekorb.Presentation.StateKey.ValidationResults")]
    public IValidationResultCollection ValidationResults
    {
      get
      {
        using (IMethodTrace methodTrace = Tracer.TraceMethod(Level.Debug, Namespace.TraceCategory, (object) this, (object[]) null))
        {
          Tracer.SetMethodReturnValue(methodTrace, (object) this.validationResults);
          return this.validationResults;
        }
      }
      set
      {
        using (Tracer.TraceMethod(Level.Debug, Namespace.TraceCategory, (object) this, new object[1]{ (object) value}))
        {
          // There is no equality check, so assigning the same collection again still raises
          // PropertyChanged and makes the form refresh.
          this.validationResults = value;
          this.FirePropertyChanged("PeldeRel.Dokumentekorb.Presentation.StateKey.ValidationResults");
        }
      }
    }

    [State("PeldeRel.Dokumentekorb.Presentation.StateKey.ShowClientDataDifference")]
    public bool ShowClientDataDifference
    {
      get
      {
        using (IMethodTrace methodTrace = Tracer.TraceMethod(Level.Debug, Namespace.TraceCategory, (object) this, (object[]) null))
        {
          Tracer.SetMethodReturnValue(methodTrace, (object) this.showClientDataDifference);
          return this.showClientDataDifference;
        }
      }
      set
      {
        using (Tracer.TraceMethod(Level.Debug, Namespace.TraceCategory, (object) this, new object[1]{ (object) value}))
        {
          this.showClientDataDifference = value;
          this.FirePropertyChanged("PeldeRel.Dokumentekorb.Presentation.StateKey.ShowClientDataDifference");
        }
      }
    }

    [State("PeldeRel.Dokumentekorb.Presentation.StateKey.ShowMissingDocTypeMapping")]
    public bool ShowMissingDocTypeMapping
    {
      get
      {
        using (IMethodTrace methodTrace = Tracer.TraceMethod(Level.Debug, Namespace.TraceCategory, (object) this, (object[]) null))
        {
          Tracer.SetMethodReturnValue(methodTrace, (object) this.showMissingDocTypeMapping);
          return this.showMissingDocTypeMapping;
        }
      }
      set
      {
        using (Tracer.TraceMethod(Level.Debug, Namespace.TraceCategory, (object) this, new object[1]{ (object) value}))
        {
          this.showMissingDocTypeMapping = value;
          this.FirePropertyChanged("PeldeRel.Dokumentekorb.Presentation.StateKey.ShowMissingDocTypeMapping");
        }
      }
    }

    [State("PeldeRel.Dokumentekorb.Presentation.StateKey.ShowMissingDocTypeMappingDocumentTypeName")]
    public string ShowMissingDocTypeMappingDocumentTypeName
    {
      get
      {
        using (IMethodTrace methodTrace = Tracer.TraceMethod(Level.Debug, Namespace.TraceCategory, (object) this, (object[]) null))
        {
          Tracer.SetMethodReturnValue(methodTrace, (object) this.showMissingDocTypeMappingDocumentTypeName);
          return this.showMissingDocTypeMappingDocumentTypeName;
        }
      }
      set
      {
        using (Tracer.TraceMethod(Level.Debug, Namespace.TraceCategory, (object) this, new object[1]{ (object) value}))
        {
          this.showMissingDocTypeMappingDocumentTypeName = value;
          this.FirePropertyChanged("PeldeRel.Dokumentekorb.Presentation.StateKey.ShowMissingDocTypeMappingDocumentTypeName");
        }
      }
    }

    [State("PeldeRel.Dokumentekorb.Presentation.StateKey.VgsMessage")]
    public string VgsMessage
    {
      get
      {
        using (IMethodTrace methodTrace = Tracer.TraceMethod(Level.Debug, Namespace.TraceCategory, (object) this, (object[]) null))
        {
          Tracer.SetMethodReturnValue(methodTrace, (object) this.vgsMessage);
          return this.vgsMessage;
        }
      }
      set
      {
        using (Tracer.TraceMethod(Level.Debug, Namespace.TraceCategory, (object) this, new object[1]{ (object) value}))
        {
          this.vgsMessage = value;
          this.FirePropertyChanged("PeldeRel.Dokumentekorb.Presentation.StateKey.VgsMessage");
        }
      }
    }

    [State("PeldeRel.Dokumentekorb.Presentation.StateKey.VgsAvailable")]
    public bool VgsAvailable
    {
      get
      {
        using (IMethodTrace methodTrace = Tracer.TraceMethod(Level.Debug, Namespace.TraceCategory, (object) this, (object[]) null))
        {
          Tracer.SetMethodReturnValue(methodTrace, (object) this.vgsAvailable);
          return this.vgsAvailable;
        }
      }
      set
      {
        using (Tracer.TraceMethod(Level.Debug, Namespace.TraceCategory, (object) this, new object[1]{ (object) value}))
        {
          this.vgsAvailable = value;
          this.FirePropertyChanged("PeldeRel.Dokumentekorb.Presentation.StateKey.VgsAvailable");
        }
      }
    }

    [State("PeldeRel.Dokumentekorb.Presentation.StateKey.IsAutomationEnabled")]
    public bool IsAutomationEnabled
    {
      get
      {
        using (IMethodTrace methodTrace = Tracer.TraceMethod(Level.Debug, Namespace.TraceCategory, (object) this, (object[]) null))
        {
          Tracer.SetMethodReturnValue(methodTrace, (object) this.isAutomationEnabled);
          return this.isAutomationEnabled;
        }
      }
      set
      {
        using (Tracer.TraceMethod(Level.Debug, Namespace.TraceCategory, (object) this, new object[1]{ (object) value}))
        {
          this.isAutomationEnabled = value;
          // Unlike the other setters, this one raises the plain property name
          // "IsAutomationEnabled" instead of its state key, so bindings must use that name.
          this.FirePropertyChanged("IsAutomationEnabled");
        }
      }
    }

    /// <summary>
    /// ThreadOption.UserInterface delivers the change on the UI thread, so the setter's
    /// PropertyChanged reaches the form on the thread that owns its controls.
    /// </summary>
    [StateChanged("PeldeRel.Dokumentekorb.Presentation.StateKey.ValidationResults", ThreadOption.UserInterface)]
    public void OnValidationResultsChanged(object sender, StateChangedEventArgs e)
    {
      using (Tracer.TraceMethod(Level.Debug, Namespace.TraceCategory, (object) this, new object[2]
      {
        sender,
        (object) e
      }))
      {
        // Every handler here ignores a call without event arguments and keeps its current value.
        if (e == null)
          return;
        // The as cast yields null for a value of any other type, which clears the results rather
        // than throwing.
        this.ValidationResults = e.NewValue as IValidationResultCollection;
      }
    }

    [StateChanged("PeldeRel.Dokumentekorb.Presentation.StateKey.ShowClientDataDifference", ThreadOption.UserInterface)]
    public void OnActivateMouseOverChanged(object sender, StateChangedEventArgs e)
    {
      using (Tracer.TraceMethod(Level.Debug, Namespace.TraceCategory, (object) this, new object[2]
      {
        sender,
        (object) e
      }))
      {
        if (e == null)
          return;
        // The new value must be a boxed bool. A null or a value of another type throws when
        // unboxed, and the flag keeps its previous value.
        this.ShowClientDataDifference = (bool) e.NewValue;
      }
    }

    [StateChanged("PeldeRel.Dokumentekorb.Presentation.StateKey.ShowMissingDocTypeMapping", ThreadOption.UserInterface)]
    public void OnActivateMouseOverDocTypeChanged(object sender, StateChangedEventArgs e)
    {
      using (Tracer.TraceMethod(Level.Debug, Namespace.TraceCategory, (object) this, new object[2]
      {
        sender,
        (object) e
      }))
      {
        if (e == null)
          return;
        this.ShowMissingDocTypeMapping = (bool) e.NewValue;
      }
    }

    [StateChanged("PeldeRel.Dokumentekorb.Presentation.StateKey.ShowMissingDocTypeMappingDocumentTypeName", ThreadOption.UserInterface)]
    public void OnMissingDocumentTypeNameChanged(object sender, StateChangedEventArgs e)
    {
      using (Tracer.TraceMethod(Level.Debug, Namespace.TraceCategory, (object) this, new object[2]
      {
        sender,
        (object) e
      }))
      {
        // A null new value is ignored as well. Clearing this key in state leaves the last document
        // type name shown.
        if (e == null || e.NewValue == null)
          return;
        // ToString accepts any object, so a non-string value is shown as its string form instead
        // of failing.
        this.ShowMissingDocTypeMappingDocumentTypeName = e.NewValue.ToString();
      }
    }

    [StateChanged("PeldeRel.Dokumentekorb.Presentation.StateKey.VgsMessage", ThreadOption.UserInterface)]
    public void OnVgsMessageChanged(object sender, StateChangedEventArgs e)
    {
      using (Tracer.TraceMethod(Level.Debug, Namespace.TraceCategory, (object) this, new object[2]
      {
        sender,
        (object) e
      }))
      {
        if (e == null)
          return;
        // The direct cast lets null through and clears the message, but a non-string value throws
        // InvalidCastException.
        this.VgsMessage = (string) e.NewValue;
      }
    }

    [StateChanged("PeldeRel.Dokumentekorb.Presentation.StateKey.IsAutomationEnabled", ThreadOption.UserInterface)]
    public void OnAutomationEnablingChanged(object sender, StateChangedEventArgs e)
    {
      using (Tracer.TraceMethod(Level.Debug, Namespace.TraceCategory, (object) this, new object[2]
      {
        sender,
        (object) e
      }))
      {
        if (e == null)
          return;
        // Same bool unboxing rule as the client data difference flag: a null or non-bool value
        // throws.
        this.IsAutomationEnabled = (bool) e.NewValue;
      }
    }

    [StateChanged("PeldeRel.Dokumentekorb.Presentation.StateKey.VgsAvailable", ThreadOption.UserInterface)]
    public void OnVgsAvailableChanged(object sender, StateChangedEventArgs e)
    {
      using (Tracer.TraceMethod(Level.Debug, Namespace.TraceCategory, (object) this, new object[2]
      {
        sender,
        (object) e
      }))
      {
        if (e == null)
          return;
        // Same unboxing rule: the state value must be a boxed bool.
        this.VgsAvailable = (bool) e.NewValue;
      }
    }

    public event PropertyChangedEventHandler PropertyChanged;

    private void FirePropertyChanged(string propertyName)
    {
      using (Tracer.TraceMethod(Level.Debug, Namespace.TraceCategory, (object) this, new object[1]
      {
        (object) propertyName
      }))
      {
        // Copying the delegate to a local means a handler removed between the null check and the
        // call cannot cause a NullReferenceException.
        PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
        if (propertyChanged == null)
          return;
        propertyChanged((object) this, new PropertyChangedEventArgs(propertyName));
      }
    }

    /// <summary>
    /// These four methods pass form requests directly to the presentation held in state and add no
    /// tracing or checks of their own.
    /// </summary>
    public void ChangeTaxClientImmediatelly(Guid mandantGuid, bool showToolTip)
    {
      this.IndexMaskPresentation.ChangeTaxClientImmediatelly(mandantGuid, showToolTip);
    }

    public void ChangeTaxClientLater(Guid mandantGuid, bool showToolTip)
    {
      this.IndexMaskPresentation.ChangeTaxClientLater(mandantGuid, showToolTip);
    }

    public void CreateNewTaxClientEditHost()
    {
      this.IndexMaskPresentation.CreateNewTaxClientEditHost();
    }

    public void ChangeTaxClientEditHost(Guid mandantGuid)
    {
      this.IndexMaskPresentation.ChangeTaxClientEditHost(mandantGuid);
    }

    public void PeaRelevantSelectionChanged(string sourceKey)
    {
      // The trace records no arguments here; the inner method traces the key.
      using (Tracer.TraceMethod(Level.Debug, Namespace.TraceCategory, (object) this))
        this.FirePeaRelevantSelectionChanged(sourceKey);
    }

    private void FirePeaRelevantSelectionChanged(string sourceKey)
    {
      using (Tracer.TraceMethod(Level.Debug, Namespace.TraceCategory, (object) this, new object[1]
      {
        (object) sourceKey
      }))
      {
        // Both null and an empty key are dropped, so subscribers never receive an empty source
        // key.
        if (string.IsNullOrEmpty(sourceKey))
          return;
        // The local copy guards against unsubscription during the call. With no subscribers
        // attached, the selection is silently discarded.
        EventHandler<DataEventArgs<string>> memberSelected = this.HighlightingRelevantMemberSelected;
        if (memberSelected == null)
          return;
        // The key travels unchanged as the event data. For example, selecting a field with key "X"
        // publishes DataEventArgs carrying "X" on the global topic.
        memberSelected((object) this, new DataEventArgs<string>(sourceKey));
      }
    }
  }
}
