/*
 * Shows a settings panel with two check boxes bound to the controller's presentation object and a
 * save button driven by an action. The controller arrives through the injected Controller
 * property. Whenever the controller reports that "GlobalSettingsPresentation" changed, SetBindings
 * rebuilds the check box bindings. OnLoad then looks up the save action and ties the button's
 * Enabled state and Click to it, so Controller must already be set when the control loads. Window
 * information such as the title comes from the info provider built in InitializeComponent.
 */
using Torderel.Framework.ActionModel;
using System.ComponentModel;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.EventModel;
using Torderel.Framework.MicroParts.SettingsDialog;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.Windows.Forms;
using System;
using System.Windows.Forms;

namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation
{
  [SmartPart("Torderel.PeldeRel.DocTrayPlugIn.Presentation.GlobalSettingsView")]
  public partial class GlobalSettingsView : UserControl, ISmartPartInfoProvider, ISettingsDialogSmartPart
  {
    #region Fields

    private ISmartPartManager smartPartManager;
    private string key;
    private GlobalSettingsController controller;

    #endregion

    #region Constructor

    public GlobalSettingsView()
    {
      using (Tracer.TraceMethod())
      {
        this.InitializeComponent();
      }
    }

    #endregion

    #region Properties

    [CreateNew]
    public GlobalSettingsController Controller
    {
      get
      {
        using (Tracer.TraceMethod())
        {
          Tracer.SetMethodReturnValue(this.controller);
          return this.controller;
        }
      }
      set
      {
        using (Tracer.TraceMethod(value))
        {
          this.controller = value;

          if (this.controller != null)
          {
            this.controller.PropertyChanged += this.ControllerPropertyChanged;
          }
        }
      }
    }

    /// <summary>
    /// Only the "GlobalSettingsPresentation" name triggers a rebind; any other property name raised
    /// by the controller is ignored.
    /// </summary>
    private void ControllerPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
      using (Tracer.TraceMethod(sender, e))
      {
        switch (e.PropertyName)
        {
          case "GlobalSettingsPresentation":
          {
            this.SetBindings();
            break;
          }
        }
      }
    }

    private void SetBindings()
    {
      using (Tracer.TraceMethod())
      {
        // A null presentation returns early and leaves whatever bindings already exist in place.
        if (this.Controller.GlobalSettingsPresentation == null)
        {
          return;
        }

        // Clearing first is needed because WinForms throws when a second binding is added for the
        // same "Checked" property, which would happen on every later presentation change.
        this.chkUseBetreffAuswahl.DataBindings.Clear();
        this.chkEditBetreff.DataBindings.Clear();
        // Both check boxes bind through this single binding source, so swapping its DataSource
        // retargets them together.
        this.bindingSourceBetreffAuswahl.DataSource = this.Controller.GlobalSettingsPresentation;
        // OnPropertyChanged pushes each click into the presentation at once, rather than waiting
        // for the control to lose focus and validate.
        this.chkUseBetreffAuswahl.DataBindings.Add("Checked", this.bindingSourceBetreffAuswahl, "UseLegacyBetreff", false, DataSourceUpdateMode.OnPropertyChanged);
        this.chkEditBetreff.DataBindings.Add("Checked", this.bindingSourceBetreffAuswahl, "EnableEditBetreff", false, DataSourceUpdateMode.OnPropertyChanged);
      }
    }

    #endregion

    #region Protected members

    protected override void OnLoad(EventArgs e)
    {
      using (Tracer.TraceMethod(e))
      {
        base.OnLoad(e);
        // This throws if Controller or its ActionSourceHost is null. If the host has no action
        // under this key, the button stays unbound: it remains enabled and its click does nothing.
        var actionSource = this.Controller.ActionSourceHost.GetActionSource("PeldeRel.Dokumentekorb.DiagPro.PlugIn.ActionKey.SaveGlobalSettings");
        if (actionSource != null)
        {
          // Status
          actionSource.AddNewActionStatusBinding(this.btnSave, "Enabled", "Executable");
          // Target
          actionSource.AddNewActionTargetBinding(this.btnSave, "Click");
        }
      }
    }

    #endregion

    #region ISmartPartInfoProvider

    public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
    {
      using (Tracer.TraceMethod(smartPartInfoType))
      {
        // Delegates to the designer-built provider, which holds the window info titled "Globale
        // Einstellungen".
        ISmartPartInfo smartPartInformation = this.infoProvider.GetSmartPartInfo(smartPartInfoType);
        Tracer.SetMethodReturnValue(smartPartInformation);
        return smartPartInformation;
      }
    }

    public event EventHandler RefreshSmartPartInfo;
    private void FireRefreshSmartPartInfo()
    {
      using (Tracer.TraceMethod())
      {
        this.RefreshSmartPartInfo?.Invoke(this, EventArgs.Empty);
      }
    }

    #endregion

    #region IBuilderAware

    /// <summary>
    /// The builder's id is kept so Key can return it, and Key stays null until this runs.
    /// </summary>
    public void OnBuiltUp(string id)
    {
      this.key = id;
    }

    public void OnTearingDown()
    {
    }

    #endregion

    #region ISmartPart

    [ServiceDependency]
    public ISmartPartManager SmartPartManager
    {
      get { return this.smartPartManager; }
      set { this.smartPartManager = value; }
    }

    #endregion

    #region ISmartPartEx

    [Category("Misc"), Browsable(false)]
    public bool IsAdapter => false;

    [Category("Misc"), Browsable(false)]
    public object PlatformObject => this;

    [Category("Misc"), Browsable(false)]
    public string Key => this.key;

    #endregion

    #region ISettingsDialogSmartPart

    public void DiscardSettings()
    {
    }

    public Framework.SettingsModel.ISettings OptionsSettings => null;

    public void ResetSettings()
    {
    }

    public void SaveSettings()
    {
    }

    #endregion
  }
}
