/*
 * Builds the list of form sections a user may configure and keeps the selected section, the
 * selected configuration and that configuration's editable controls in bindable lists. Choosing a
 * section fills Configurations. Choosing a configuration fills ControlConfiguration and takes a
 * snapshot of it in ControlConfigurationOnStartup. IsDirty compares the live entries with that
 * snapshot. Save and Restore take a new snapshot, and Reset hands the work to the manager. The
 * lists are cleared and refilled in place rather than replaced, so bound controls keep working
 * against the same list objects.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Torderel.Arbeitsplatz.IEO.InstalledEnvironmentManager.Services;
using Torderel.PeldeRel.DocTrayPlugIn.Business;
using Torderel.Framework.Diagnostics;

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow
{
  using Level = Torderel.Framework.Diagnostics.Level;

  public sealed class MaskConfigurationPresentation : IMaskConfigurationPresentation, INotifyPropertyChanged
  {
    /// <summary>
    /// Supplies the section names, the per-section presentations and the calls that save, reset and
    /// ask whether a reset is possible.
    /// </summary>
    private readonly IMaskConfigurationManager maskConfigurationManager;
    /// <summary>
    /// May be null; GetMaskPartWhitelist then returns an empty list, so no section is offered.
    /// </summary>
    private readonly IInstalledEnvironmentManager environmentManager;
    private readonly BindingList<IConfigurableMaskPart> programParts =
      new BindingList<IConfigurableMaskPart>();

    private readonly BindingList<IAvailableMaskConfiguration> configurations =
      new BindingList<IAvailableMaskConfiguration>();

    private BindingList<IMaskControlConfiguration> controlConfiguration = new BindingList<IMaskControlConfiguration>();
    /// <summary>
    /// Holds the copies compared against by IsEqual and copied back by ReloadMaskPartConfiguration;
    /// it is refilled only by RefreshConfigurationOnStartup.
    /// </summary>
    private readonly IList<IMaskControlConfiguration> controlConfigurationOnStartup = new List<IMaskControlConfiguration>();
    /// <summary>
    /// Null means not yet asked; CanReset fills it on first read and Save sets it to true.
    /// </summary>
    private bool? canReset;
    private IConfigurableMaskPart selectedProgramPart;
    private IAvailableMaskConfiguration selectedConfiguration;

    public MaskConfigurationPresentation(IMaskConfigurationManager maskConfigurationManager, IInstalledEnvironmentManager environmentManager)
    {
      using (Tracer.TraceMethod(Level.Info, Namespace.TraceCategory, this, maskConfigurationManager))
      {
        this.maskConfigurationManager = maskConfigurationManager;
        this.environmentManager = environmentManager;
        this.LoadConfigurations();
      }
    }

    /// <summary>
    /// Keeps a section only if the manager lists it, the edition whitelist contains it and its
    /// presentation is not null; the order follows the manager's list. For example, with sections
    /// A, B and C available and only B and C whitelisted, where C has a null presentation,
    /// MaskParts ends up holding just B's MaskPart.
    /// </summary>
    private void LoadConfigurations()
    {
      using (Tracer.TraceMethod(Level.Info, Namespace.TraceCategory, this))
      {
        this.programParts.Clear();
        IList<string> availableMaskParts = this.maskConfigurationManager.GetAvailableMaskParts();
        IList<string> whitelist = GetMaskPartWhitelist();

        foreach (string maskPart in availableMaskParts)
        {
          if (whitelist.Contains(maskPart))
          {
            var maskPresentation = this.maskConfigurationManager.GetConfigurationPresentation(maskPart);
            if (maskPresentation != null)
            {
              this.programParts.Add(maskPresentation.MaskPart);
            }
          }
        }
      }
    }

    /// <summary>
    /// Copies Mandatory, Position, Sticky and Visible from each snapshot entry back onto the live
    /// entry with the same Name; snapshot entries with no matching live entry are skipped.
    /// </summary>
    private void ReloadMaskPartConfiguration()
    {
      using (Tracer.TraceMethod(Level.Info, Namespace.TraceCategory, this))
      {
        foreach (IMaskControlConfiguration controlConfigOnStartup in this.ControlConfigurationOnStartup)
        {
          IMaskControlConfiguration found = this.ControlConfiguration.FirstOrDefault((n) => n.Name == controlConfigOnStartup.Name);
          
          if (found != null)
          {
            found.Mandatory = controlConfigOnStartup.Mandatory;
            found.Position = controlConfigOnStartup.Position;
            found.Sticky = controlConfigOnStartup.Sticky;
            found.Visible = controlConfigOnStartup.Visible;
          }
        }
        
      }
    }

    /// <summary>
    /// Edition flags are tested in order and only the first true one adds names, so an environment
    /// reporting several flags gets a single edition's set.
    /// </summary>
    private IList<string> GetMaskPartWhitelist()
    {
      using (IMethodTrace tracer = Tracer.TraceMethod(Level.Info, Namespace.TraceCategory, this))
      {
        var whitelist = new List<string>();
        if (this.environmentManager != null)
        {
          IInstalledEnvironment installedEnvironment = this.environmentManager.GetInstalledEnvironment();
          if (installedEnvironment.IsKammernUndVerbaende)
          {
            whitelist.Add("ProgramPart.AssociationArchive");
            whitelist.Add("ProgramPart.AssociationMultiIndexingData");
          }
          else if (installedEnvironment.IsTaxConsultingBusiness)
          {
            whitelist.Add("DocumentBasketArchiveData");
            whitelist.Add("DocumentBasketInboundCommunication");
            whitelist.Add("DocumentBasketOutboundCommunication");
            whitelist.Add("DocumentBasketPeriod");
          }
          else if (installedEnvironment.IsCompanyBusiness)
          {
            whitelist.Add("ProgramPart.CompanyArchive");
            whitelist.Add("ProgramPart.CompanyAccounting");
            whitelist.Add("ProgramPart.CompanyHumanResources");
            whitelist.Add("ProgramPart.CompanyContracts");
            whitelist.Add("ProgramPart.CompanyProducts");
            whitelist.Add("ProgramPart.CompanyOrderRecords");
            whitelist.Add("ProgramPart.CompanyOrderManagement");
            whitelist.Add("ProgramPart.CompanyOrderProcessing");
            whitelist.Add("ProgramPart.CompanyControlProcess");
          }
        }

        tracer.SetMethodReturnValue(whitelist);
        return whitelist;
      }
    }

    /// <summary>
    /// Walks the snapshot and looks up each live entry by AssociatedControl. It returns false at
    /// the first entry that is missing or differs in Mandatory, Position, Sticky or Visible. For
    /// example, a snapshot of three entries where one live entry now has Visible false gives false,
    /// so IsDirty is true.
    /// </summary>
    private bool IsEqual()
    {
      using (IMethodTrace tracer = Tracer.TraceMethod(Level.Info, Namespace.TraceCategory, this))
      {
        var isEqual = true;
        foreach (IMaskControlConfiguration controlConfigOnStartup in this.ControlConfigurationOnStartup)
        {
          IMaskControlConfiguration found = this.ControlConfiguration.FirstOrDefault((n) => n.AssociatedControl == controlConfigOnStartup.AssociatedControl);
          if (null == found)
          {
            isEqual = false;
            break;
          }

          if ((found.Mandatory != controlConfigOnStartup.Mandatory) ||
            (found.Position != controlConfigOnStartup.Position) ||
            (found.Sticky != controlConfigOnStartup.Sticky) ||
            (found.Visible != controlConfigOnStartup.Visible))
          {
            isEqual = false;
            break;
          }
        }

        tracer.SetMethodReturnValue(isEqual);
        return isEqual;
      }
    }

   
    public BindingList<IConfigurableMaskPart> MaskParts
    {
      get
      {
        return this.programParts;
      }
    }

    /// <summary>
    /// The setter refreshes only when the reference changes, so assigning the same section again
    /// keeps the current Configurations list untouched.
    /// </summary>
    public IConfigurableMaskPart SelectedMaskPart
    {
      get
      {
        return this.selectedProgramPart;
      }
      set
      {
        if (this.selectedProgramPart != value)
        {
          this.selectedProgramPart = value;
          this.RefreshConfigurations();
        }
      }
    }

    public BindingList<IAvailableMaskConfiguration> Configurations
    {
      get
      {
        return this.configurations;
      }
    }

    public IAvailableMaskConfiguration SelectedConfiguration
    {
      get
      {
        return this.selectedConfiguration;
      }
      // Order matters: the control list must be rebuilt from the new configuration before the
      // snapshot is taken. In the reverse order the snapshot would copy the previous
      // configuration's entries, and IsDirty would compare against the wrong set.
      set
      {
        this.selectedConfiguration = value;
        this.RefreshControlConfiguration();
        this.RefreshConfigurationOnStartup();
      }
    }

    public BindingList<IMaskControlConfiguration> ControlConfiguration
    {
      get
      {
        return this.controlConfiguration;
      }
      // The assigned list becomes the backing list, but RefreshControlConfiguration then clears it
      // and refills it from the selected configuration, so its previous contents are discarded.
      set
      {
        this.controlConfiguration = value;
        this.RefreshControlConfiguration();
      }
    }

    public IList<IMaskControlConfiguration> ControlConfigurationOnStartup
    {
      get
      {
        return this.controlConfigurationOnStartup;
      }
    }
    
    /// <summary>
    /// Adds the result of SerializeCopy for each live entry, in list order, instead of the live
    /// entry itself. Every entry must implement IMaskControlConfigurationSerializable, or the cast
    /// throws.
    /// </summary>
    private void RefreshConfigurationOnStartup()
    {
      using (Tracer.TraceMethod(Level.Info, Namespace.TraceCategory, this))
      {
        this.controlConfigurationOnStartup.Clear();
        foreach (IMaskControlConfiguration controlConfi in this.ControlConfiguration)
        {
          IMaskControlConfiguration serializeCopy =
            ((IMaskControlConfigurationSerializable)controlConfi).SerializeCopy();
          this.controlConfigurationOnStartup.Add(serializeCopy);
        }
      }
    }
    
    private void RefreshConfigurations()
    {
      using (Tracer.TraceMethod(Level.Info, Namespace.TraceCategory, this))
      {
        // Notifications stay off while clearing and refilling, so bound controls get one
        // ResetBindings notification instead of one per item.
        this.configurations.RaiseListChangedEvents = false;
        this.configurations.Clear();

        if (selectedProgramPart != null)
        {
          foreach (IAvailableMaskConfiguration configuration in this.selectedProgramPart.Configurations)
          {
            this.configurations.Add(configuration);
          }
        }

        this.configurations.RaiseListChangedEvents = true;
        this.configurations.ResetBindings();
      }
    }

    /// <summary>
    /// Leaves out entries whose AssociatedControl equals their Parent and sorts the rest by
    /// Position; for example, positions 3, 1 and 2 are listed as 1, 2, 3. With no selected
    /// configuration the list ends up empty.
    /// </summary>
    public void RefreshControlConfiguration()
    {
      using (Tracer.TraceMethod(Level.Info, Namespace.TraceCategory, this))
      {
        this.controlConfiguration.RaiseListChangedEvents = false;
        this.controlConfiguration.Clear();

        if (this.selectedConfiguration != null)
        {
          foreach (IMaskControlConfiguration controlConf in this.selectedConfiguration.ControlConfiguration.Values.Where(controlConf => controlConf.AssociatedControl != controlConf.Parent).OrderBy(controlConf => controlConf.Position))
          {
            this.controlConfiguration.Add(controlConf);
          }
        }

        this.controlConfiguration.RaiseListChangedEvents = true;
        this.controlConfiguration.ResetBindings();
      }
    }

    /// <summary>
    /// After persisting, it rebuilds the list and takes a new snapshot so IsDirty turns false. It
    /// also marks a reset as possible without asking the manager again.
    /// </summary>
    public void Save()
    {
      using (Tracer.TraceMethod(Level.Info, Namespace.TraceCategory, this))
      {
        this.maskConfigurationManager.SaveConfiguration(this.SelectedConfiguration);

        this.RefreshControlConfiguration();
        this.RefreshConfigurationOnStartup();
        canReset = true;
      }
    }

    /// <summary>
    /// Only asks the manager to reset. The list and snapshot are left as they are, and the work
    /// item replaces this presentation afterwards.
    /// </summary>
    public void Reset()
    {
      using (Tracer.TraceMethod(Level.Info, Namespace.TraceCategory, this))
      {
        this.maskConfigurationManager.ResetConfiguration();        
      }
    }

    /// <summary>
    /// Puts the snapshot values back onto the live entries, rebuilds the list from the selected
    /// configuration and takes a new snapshot, which leaves IsDirty false.
    /// </summary>
    public void Restore()
    {
      using (Tracer.TraceMethod(Level.Info, Namespace.TraceCategory, this))
      {
        this.ReloadMaskPartConfiguration();
        this.RefreshControlConfiguration();
        this.RefreshConfigurationOnStartup();
      }
    }

    public bool CanReset
    {
      get
      {
        if (!this.canReset.HasValue)
        {
          canReset = this.maskConfigurationManager.CanResetConfiguration();
        }

        return canReset.Value;
      }
    }

    public bool IsDirty
    {
      get
      {
        return (!IsEqual());
      }
    }

    public event PropertyChangedEventHandler PropertyChanged
    {
      add { }
      remove { }
    }
  }
}
