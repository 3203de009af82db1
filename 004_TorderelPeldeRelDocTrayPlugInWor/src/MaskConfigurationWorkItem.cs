/*
 * Runs the form-configuration screen and routes its save, restore and reset commands to a shared
 * MaskConfigurationPresentation. When a run starts, it creates the action context, loads any
 * indexing-form extension plug-ins and activates itself. Each activation publishes the action
 * context, adds the view on the first activation only, and takes the presentation from State or
 * creates and stores one. Resetting replaces the stored presentation with a fresh one, so the next
 * activation sees the reloaded sections.
 */
using System;
using System.Linq;
using Torderel.Arbeitsplatz.IEO.InstalledEnvironmentManager.Services;
using Torderel.PeldeRel.DocTrayPlugIn.Business;
using Torderel.PeldeRel.DocTrayPlugIn.Interface;
using Torderel.Framework.ActionModel;
using Torderel.Framework.Collections;
using Torderel.Framework.ConfigurationModel;
using Torderel.Framework.EventModel;
using Torderel.Framework.WorkItemModel;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.ServiceModel;

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow
{
  using Level = Torderel.Framework.Diagnostics.Level;

  [WorkItem("Torderel.PeldeRel.DocTrayPlugIn.Workflow.MaskConfigurationWorkItem")]
  public class MaskConfigurationWorkItem : Torderel.Framework.PresentationModel.UIWorkItem, IMaskConfigurationWorkItem
  {
    private readonly ISmartPartManager _smartPartManager;
    private ISmartPart _runningSmartPart;
    private MaskConfigurationActionContext _actionContext;
    private MaskConfigurationPresentation _maskConfigurationPresentation;

    public MaskConfigurationWorkItem( [ServiceDependency]ISmartPartManager smartPartManager )
    {
      using (Tracer.TraceMethod(Level.Info, Namespace.TraceCategory, this, smartPartManager))
      {
        this._smartPartManager = smartPartManager;
      }
    }


    /// <summary>
    /// The published context is the one created in OnRunStarted; it is null if activation happens
    /// before a run has started.
    /// </summary>
    protected override void OnActivated()
    {
      using (Tracer.TraceMethod(Level.Info, Namespace.TraceCategory, this))
      {
        base.OnActivated();

        // Reads the event into a local before the null check, so an unsubscribe between the check
        // and the call cannot leave a null delegate to invoke.
        EventHandler<ActionContextEventArgs> activateActionContext = this.ActivateActionContext;
        if (activateActionContext != null)
        {
          activateActionContext.Invoke(this, new ActionContextEventArgs(this._actionContext, true, true));
        }

        // Adds the view only once; later activations reuse the same smart part.
        if (this._runningSmartPart == null)
        {
          this._runningSmartPart = this._smartPartManager.AddNewSmartPart(
            "Torderel.PeldeRel.DocTrayPlugIn.Presentation.MaskConfigurationView",
            "Torderel.PeldeRel.DocTrayPlugIn.Presentation.MaskConfigurationView", this);
        }

        // Looks up the presentation by this State key so it survives repeated activations.
        // ResetFormConfiguration writes its replacement under the same key.
        this._maskConfigurationPresentation = this.State["Torderel.PeldeRel.Workflow.MaskConfigurationState"] as MaskConfigurationPresentation;
        if (this._maskConfigurationPresentation == null)
        {
          this._maskConfigurationPresentation = new MaskConfigurationPresentation(Services.Get<IMaskConfigurationManager>(), Services.Get<IInstalledEnvironmentManager>());
          this.State["Torderel.PeldeRel.Workflow.MaskConfigurationState"] = this._maskConfigurationPresentation;
        }
      }
    }

    protected override void OnRunStarted()
    {
      using (Tracer.TraceMethod(Level.Info, Namespace.TraceCategory, this))
      {
        base.OnRunStarted();

        // The action context must exist before Activate, because OnActivated publishes it.
        this._actionContext = Items.AddNew<MaskConfigurationActionContext>();
        this.LoadIndexMaskExtensionPlugIns();

        base.Activate();
      }
    }

    [EventPublication("topic://IActionManager/ActivateActionContext")]
    public event EventHandler<ActionContextEventArgs> ActivateActionContext;

    private void LoadIndexMaskExtensionPlugIns()
    {
      PlugInCategoryInfoCollection plugInCategoryInfoCollection;
      // If the extension section cannot be read, it returns before loading or activating any
      // plug-in.
      if (!Services.Get<IConfigurationManager>().TryRead(out plugInCategoryInfoCollection, "torderel.dmsdoctray.indexmask.extension"))
      {
        return;
      }

      IPlugInManager plugInManager = Services.Get<IPlugInManager>();
      // Skips plug-ins that are already loaded, so a later run does not load them twice;
      // activation happens once, after every load.
      foreach (IPlugInCategoryInfo plugInCategoryInfo in plugInCategoryInfoCollection.Where(plugInCategoryInfo => !plugInManager.IsPlugInLoaded(plugInCategoryInfo.PlugInRef)))
      {
        plugInManager.LoadPlugIn(plugInCategoryInfo.PlugInRef);
      }

      plugInManager.ActivatePlugIns();
    }

    public void SetWorkspace(string workspaceKey)
    {
    }

    public void SaveContent()
    {
    }

    public void RefreshContent()
    {
    }

    public event EventHandler BecameDirty
    {
      add { }
      remove { }
    }

    public event EventHandler Saved
    {
      add { }
      remove { }
    }

    /// <summary>
    /// With no presentation yet, nothing is saved, but the action status is still queried.
    /// </summary>
    public void SaveFormConfiguration()
    {
      using (Tracer.TraceMethod(Level.Info, Namespace.TraceCategory, this))
      {
        if (this._maskConfigurationPresentation != null)
        {
          this._maskConfigurationPresentation.Save();
        }
        // Asks the action manager to re-query this context's actions after saving, when CanReset
        // has just become true.
        Services.Get<IActionManager>().QueryStatus(this._actionContext);
      }
    }

    /// <summary>
    /// Calls into the presentation with no null check, so it needs at least one activation first.
    /// </summary>
    public void RestoreFormConfigurationForCurrentContext()
    {           
      this._maskConfigurationPresentation.Restore();
    }

    public bool CanResetFormConfiguration()
    {
      using (IMethodTrace tracer = Tracer.TraceMethod(Level.Info, Namespace.TraceCategory, this))
      {
        // Returns false before the first activation, when no presentation exists.
        var canReset = this._maskConfigurationPresentation != null && this._maskConfigurationPresentation.CanReset;
        tracer.SetMethodReturnValue(canReset);
        return canReset;
      }
    }

    public void ResetFormConfiguration()
    {
      using (Tracer.TraceMethod(Level.Info, Namespace.TraceCategory, this))
      {
        // The old presentation resets through the manager first. The new one then reloads the
        // section list in its constructor and is stored in State for the next activation.
        this._maskConfigurationPresentation.Reset();
        this._maskConfigurationPresentation = new MaskConfigurationPresentation(Services.Get<IMaskConfigurationManager>(), Services.Get<IInstalledEnvironmentManager>());
        this.State["Torderel.PeldeRel.Workflow.MaskConfigurationState"] = this._maskConfigurationPresentation;
      }
    }
  }
}
