/*
 * Holds the current mask-configuration presentation taken from workflow state, and finds the
 * action source host by walking up the work item chain. The state-changed handler copies each
 * non-null new value into the property, whose setter raises PropertyChanged. The host is searched
 * lazily on first read and cached once found.
 */
using System.ComponentModel;
using Torderel.PeldeRel.DocTrayPlugIn.Workflow;
using Torderel.Framework.ActionModel;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.StateModel;
using Torderel.Framework.WorkItemModel;

namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation
{
  public class MaskConfigurationController: Torderel.Framework.PresentationModel.Controller, INotifyPropertyChanged
  {
    #region Fields

    private IActionSourceHost actionSourceHost;
    private IMaskConfigurationPresentation maskConfigurationPresentation;

    #endregion

    #region Properties

    public IActionSourceHost ActionSourceHost
    {
      get
      {
        using (Tracer.TraceMethod())
        {
          if (this.actionSourceHost == null)
          {
            // The search starts at this controller's work item and climbs through Parent, stopping
            // at the first level that holds exactly one host. For example, if the own work item
            // has two hosts and its parent has one, the parent's host is taken. If nothing is
            // found, null is returned and the search runs again on the next read.
            for (WorkItem workItem = base.WorkItem; workItem != null && this.actionSourceHost == null; workItem = workItem.Parent)
            {
              var collection = workItem.Items.FindByType<IActionSourceHost>();
              if (collection.Count == 1)
              {
                var enumerator = collection.GetEnumerator();
                enumerator.MoveNext();
                this.actionSourceHost = enumerator.Current;
              }
            }
          }

          Tracer.SetMethodReturnValue(this.actionSourceHost);
          return this.actionSourceHost;
        }
      }
    }

    [State("Torderel.PeldeRel.Workflow.MaskConfigurationState")]
    public IMaskConfigurationPresentation MaskConfigurationPresentation
    {
      get
      {
        return this.maskConfigurationPresentation;
      }
      set
      {
        // The check compares references, so assigning the same instance raises no event.
        if (this.maskConfigurationPresentation != value)
        {
          this.maskConfigurationPresentation = value;
          // Listeners that switch on the property name receive "FormConfigurationPresentation"
          // here.
          this.FirePropertyChanged("FormConfigurationPresentation");
        }
      }
    }

    #endregion

    #region Public members

    [StateChanged("Torderel.PeldeRel.Workflow.MaskConfigurationState", Torderel.Framework.EventModel.ThreadOption.UserInterface)]
    public void OnFormConfigurationPresentationChanged(object sender, StateChangedEventArgs e)
    {
      using (Tracer.TraceMethod(sender, e))
      {
        // A null new value is skipped, so the last presentation stays in place. A value that does
        // not implement IMaskConfigurationPresentation becomes null through the as cast.
        if (e.NewValue != null)
        {
          this.MaskConfigurationPresentation = e.NewValue as IMaskConfigurationPresentation;
        }
      }
    }

    #endregion

    #region INotifyPropertyChanged

    public event PropertyChangedEventHandler PropertyChanged;
    private void FirePropertyChanged(string propertyName)
    {
      using (Tracer.TraceMethod(propertyName))
      {
        // With no subscribers the call does nothing.
        if (this.PropertyChanged != null)
        {
          this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
      }
    }

    #endregion
  }
}
