/*
 * Keeps the current global settings presentation of a workflow state and notifies bound views when
 * it changes. When the GlobalSettingsState state changes, the handler on the UI thread copies the
 * new value into GlobalSettingsPresentation, whose setter raises PropertyChanged only when the
 * reference differs. ActionSourceHost is looked up lazily along the work item chain, and every
 * member runs inside a Tracer scope under the namespace trace category.
 */
using Torderel.PeldeRel.DocTrayPlugIn.Workflow;
using Torderel.Framework.ActionModel;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.EventModel;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.StateModel;
using System.ComponentModel;
using System.Windows.Forms;

namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation
{
  public class GlobalSettingsController : Controller, INotifyPropertyChanged
  {
    private IActionSourceHost actionSourceHost;
    private IGlobalSettingsPresentation globalSettingsPresentation;

    public IActionSourceHost ActionSourceHost
    {
      get
      {
        using (var methodTrace = Tracer.TraceMethod(Level.Info, Namespace.TraceCategory, this))
        {
          // Climbs from this controller's work item through its parents and takes the first work
          // item that holds exactly one IActionSourceHost, passing over those with none or
          // several. A host that is found is cached; a failed search returns null and runs again
          // on the next read.
          if (actionSourceHost == null)
          {
            //workItem kann null sein?! siehe Guidelines bei WorkItem
            for (Torderel.Framework.WorkItemModel.WorkItem workItem = WorkItem; workItem != null && actionSourceHost == null; workItem = workItem.Parent)
            {
              var sourceHosts = workItem.Items.FindByType<IActionSourceHost>();
              if (sourceHosts.Count == 1)
              {
                var sourceHostEnumerator = sourceHosts.GetEnumerator();
                // The single item is taken by moving a fresh enumerator onto it.
                sourceHostEnumerator.MoveNext();
                actionSourceHost = sourceHostEnumerator.Current;
              }
            }
          }
          Tracer.SetMethodReturnValue(methodTrace, actionSourceHost);
          return actionSourceHost;
        }
      }
    }

    /// <summary>
    /// Gets or sets the global settings presentation
    /// View to be displayed in submenu / other presentation view possibly e.g. status bar
    /// </summary>
    [State("Torderel.PeldeRel.Workflow.GlobalSettingsState")]
    public IGlobalSettingsPresentation GlobalSettingsPresentation
    {
      get
      {
        using (var methodTrace = Tracer.TraceMethod(Level.Info, Namespace.TraceCategory, this))
        {
          Tracer.SetMethodReturnValue(methodTrace, globalSettingsPresentation);
          return globalSettingsPresentation;
        }
      }

      set
      {
        using (Tracer.TraceMethod(Level.Info, Namespace.TraceCategory, this, value))
        {
          // Comparing references first means a repeated notification carrying the same
          // presentation raises no PropertyChanged.
          if (globalSettingsPresentation != value)
          {
            globalSettingsPresentation = value;
            this.FirePropertyChanged("GlobalSettingsPresentation");
          }
        }
      }
    }

    [StateChanged("Torderel.PeldeRel.Workflow.GlobalSettingsState", ThreadOption.UserInterface)]
    public void OnGlobalSettingsPresentationChanged(object sender, StateChangedEventArgs e)
    {
      using (
        Tracer.TraceMethod(Level.Info, Namespace.TraceCategory, this, new object[] { sender, e }))
      {
        // A null new value leaves the current presentation in place. A non-null value that does
        // not implement IGlobalSettingsPresentation becomes null through the as cast and is
        // assigned.
        if (e.NewValue != null)
        {
          GlobalSettingsPresentation = e.NewValue as IGlobalSettingsPresentation;
        }
      }
    }

    #region INotifyPropertyChanged interface
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Trigger a new notification for the given property
    /// </summary>
    /// <param name="propertyName"></param>
    private void FirePropertyChanged(string propertyName)
    {
      using (Tracer.TraceMethod(Level.Info, Namespace.TraceCategory, this, propertyName))
      {
        if (PropertyChanged != null)
        {
          PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
      }
    }
    #endregion
  }
}
