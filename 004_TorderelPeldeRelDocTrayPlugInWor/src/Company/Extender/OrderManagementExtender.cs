/*
 * Lets users attach an order-management operation and a project to a document, drawing both
 * choices from lookup lists read for the company selected in the mask. The Operations and Projects
 * lists are loaded on first read and reloaded whenever the mask raises a SelectedCompany change,
 * and each reload drops a selection that is no longer in the new list. Selections are kept as
 * numbers: StoreIndexData and RestoreIndexData move them to and from index data, and
 * GetArchiveData sends the operation number as it is but turns the project number into the
 * project's ID. Visibility is worked out once from the company configuration and then cached.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using PeldeRel.DataAccess.Services;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.Messages;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.Validation;
using Torderel.PeldeRel.DocTrayPlugIn.Business;
using Torderel.PeldeRel.DocTrayPlugIn.Common;
using Torderel.PeldeRel.DocTrayPlugIn.Interface.Presentation;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation;
using Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Data.Dms;

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow.Company.Extender
{
  /// <summary>
  /// Extension for Operation Management. Contains all neccessary methods.
  /// </summary>
  [IndexMaskExtender(typeof(OrderManagementExtender), 4)]
  public sealed class OrderManagementExtender : ExtenderBase, IOrderManagementExtender
  {
      /// <summary>
      /// Receives the work item and the shared company mask presentation, then subscribes to the
      /// mask's change notifications so that later company switches reload the lookup lists.
      /// </summary>
      public OrderManagementExtender(
          [ServiceDependency] UIWorkItem workItem,
          [Dependency(Name = "Torderel.PeldeRel.DocTrayPlugIn.LocatorKey.CompanyMaskPresentation")] CompanyMaskPresentation companyMaskPresentation)
          : base(workItem, companyMaskPresentation)
      {
          using (Tracer.TraceMethod(TraceCategory, this, workItem))
          {
              // Without this subscription the lists would keep showing the first company's data
              // after the user picks another company.
              this.CompanyMaskPresentation.PropertyChanged += this.CompanyMaskPresentation_PropertyChanged;
          }
      }

      #region MEMBERS

      /// <summary>
      /// Stays null until Operations is first read, so no DMS call is made until the list is
      /// needed.
      /// </summary>
      private BindingList<IDmsBaseField> operations;
      private string selectedOperation;
      private BindingList<IDmsBaseField> projects;
      private string selectedProject;
      /// <summary>
      /// Null means visibility has not been worked out yet; the Visible getter fills it once and
      /// then reuses it.
      /// </summary>
      private bool? visible;

      #endregion

      #region PROPERTIES

      /// <summary>
      /// List of operations for the current company
      /// </summary>
      public BindingList<IDmsBaseField> Operations
      {
          get
          {
              using (Tracer.TraceMethod(TraceCategory, this))
              {
                  // Lazy load on first access: an empty list is created and then filled from the
                  // DMS.
                  if (this.operations == null)
                  {
                      // The field must be set before RefreshOperations runs, because
                      // RefreshOperations reads Operations again; with the field still null that
                      // read would start another load and recurse without end.
                      this.operations = new BindingList<IDmsBaseField>();
                      this.RefreshOperations();
                  }

                  return operations;
              }
          }

          set
          {
              using (Tracer.TraceMethod(TraceCategory, this, value))
              {
                  // Compares references, so assigning the same list instance again raises no
                  // notification.
                  if (this.operations != value)
                  {
                      this.operations = value;
                      this.FirePropertyChanged("Operations");
                  }
              }
          }
      }

      /// <summary>
      /// The selected operation
      /// </summary>
      public string SelectedOperation
      {
          get
          {
              using (Tracer.TraceMethod(TraceCategory, this))
              {
                  return this.selectedOperation;
              }
          }

          set
          {
              using (Tracer.TraceMethod(TraceCategory, this, value))
              {
                  // Raises a notification only on a real change, so bound controls are not
                  // refreshed for nothing.
                  if (this.selectedOperation != value)
                  {
                      this.selectedOperation = value;
                      this.FirePropertyChanged("SelectedOperation");
                  }
              }
          }
      }

      /// <summary>
      /// List of projects for the current company
      /// </summary>
      public BindingList<IDmsBaseField> Projects
      {
          get
          {
              using (Tracer.TraceMethod(TraceCategory, this))
              {
                  if (this.projects == null)
                  {
                      // Set before RefreshProjects for the same reason as in Operations: the
                      // refresh reads Projects again and must find a non-null field.
                      this.projects = new BindingList<IDmsBaseField>();
                      this.RefreshProjects();
                  }

                  return this.projects;
              }
          }

          set
          {
              using (Tracer.TraceMethod(TraceCategory, this, value))
              {
                  if (this.projects != value)
                  {
                      this.projects = value;
                      this.FirePropertyChanged("Projects");
                  }
              }
          }
      }

      /// <summary>
      /// The selected project
      /// </summary>
      public string SelectedProject
      {
          get
          {
              using (Tracer.TraceMethod(TraceCategory, this))
              {
                  return this.selectedProject;
              }
          }

          set
          {
              using (Tracer.TraceMethod(TraceCategory, this, value))
              {
                  if (this.selectedProject != value)
                  {
                      this.selectedProject = value;
                      this.FirePropertyChanged("SelectedProject");
                  }
              }
          }
      }

      #endregion

      /// <summary>
      /// Callback method fired when a property has changed on CompanyMask
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void CompanyMaskPresentation_PropertyChanged(object sender, PropertyChangedEventArgs e)
      {
          // Only SelectedCompany matters to this extender; every other property of the mask is
          // ignored.
          switch (e.PropertyName)
          {
              case "SelectedCompany":
                  // Both lists are reloaded for the new company, and each reload clears its own
                  // selection if the stored number is not in the new list.
                  this.RefreshOperations();
                  this.RefreshProjects();
                  break;
          }
      }

      /// <summary>
      /// Identifier for repository.
      /// </summary>
      /// <returns></returns>
      public string Key { get { return "ProgramPart.CompanyOrderManagement"; } }

      /// <summary>
      /// Returns the type that implements Smartpart as a presentation for the extender
      /// </summary>
      /// <returns>Type of IOrderManagementView</returns>
      public Type SmartPartType { get { return TypeCatalog.GetRegisteredType("Torderel.PeldeRel.DocTrayPlugIn.Presentation.Company.Extender.OrderManagementView"); } }

      /// <summary>
      /// Returns the configuration key
      /// </summary>
      public string MaskConfigurationKey { get { return "6B8AFEDF-E3AF-4E85-B4B5-ABBB63907843"; } set { } }

      /// <summary>
      /// Initialize index mask extender
      /// </summary>
      public void CreateNewIndexData()
      {
          using (Tracer.TraceMethod(TraceCategory, this))
          {
              // Clears both selections through the setters, so bound views get change
              // notifications and empty out.
              this.SelectedOperation = null;
              this.SelectedProject = null;
          }
      }

      /// <summary>
      /// Index data of page content.
      /// These index data will be stored in DMS on save operation
      /// </summary>
      /// <returns>IDictionary</returns>
      public IDictionary<string, string> StoreIndexData()
      {
          using (Tracer.TraceMethod(TraceCategory, this))
          {
              // The keys here must match the ones RestoreIndexData looks for. A missing selection
              // is stored as a null value rather than being left out.
              IDictionary<string, string> indexData = new Dictionary<string, string>
              {
                  {
                      "OrderManagementView.Operation",
                      this.SelectedOperation
                  },
                  {
                      "OrderManagementView.Project",
                      this.SelectedProject
                  }
              };

              return indexData;
          }
      }

      /// <summary>
      /// Reset view
      /// </summary>
      public void PrepareRestoreIndexData()
      {
      }

      /// <summary>
      /// Index data are used to fill visual controls
      /// </summary>
      /// <param name="indexData">IDictionary</param>
      public void RestoreIndexData(IDictionary<string, string> indexData)
      {
          using (Tracer.TraceMethod(TraceCategory, this, indexData))
          {
              // indexData must not be null, since Keys is read directly. Keys that this extender
              // does not know are passed over.
              foreach (string key in indexData.Keys)
              {
                  switch (key)
                  {
                      case "OrderManagementView.Operation":
                          // An empty or null stored value leaves the current selection as it is
                          // instead of clearing it; continue and break have the same effect here.
                          if (string.IsNullOrEmpty(indexData[key]))
                              continue;
                          // The restored number is taken as stored and is not checked against the
                          // Operations list.
                          this.SelectedOperation = indexData[key];
                          break;
                      case "OrderManagementView.Project":
                          if (string.IsNullOrEmpty(indexData[key]))
                              continue;
                          this.SelectedProject = indexData[key];
                          break;
                  }
              }
          }
      }

      /// <summary>
      /// At the end of the process
      /// </summary>
      public void FinishRestoreIndexData()
      {
      }

      /// <summary>
      /// Get TechnicalFilingData from view
      /// </summary>
      /// <returns>Dictionary</returns>
      public IDictionary<string, string> GetArchiveData()
      {
          using (Tracer.TraceMethod(TraceCategory, this))
          {
              var archiveData = new Dictionary<string, string>();

              // The operation goes to the archive as its number, with no lookup.
              if (this.SelectedOperation != null)
                  archiveData.Add("VORGANG_NR", this.SelectedOperation);

              if (this.SelectedProject != null)
              {
                  // The project is held as a number, but the archive field needs its ID, so the
                  // number is looked up in Projects; reading Projects can trigger the first load
                  // from the DMS.
                  IDmsBaseField selectedProject = Projects.FirstOrDefault(p => p.Number == SelectedProject);

                  // If the number is not in the current list, for example after a company switch
                  // that RefreshProjects has not caught, no project field is written at all.
                  if (selectedProject != null)
                    archiveData.Add("PROJEKT_GUID", selectedProject.ID);
              }

              return archiveData;
          }
      }

      /// <summary>
      /// Validates all mandatory fields
      /// </summary>
      /// <returns></returns>
      public IValidationResultCollection Validate()
      {
          using (Tracer.TraceMethod(TraceCategory, this))
          {
              // The first argument matches the Key string, and ConfirmConfigurationValue is passed
              // in so the shared validation logic can ask this extender about each configured
              // control.
              return this.Validate("ProgramPart.CompanyOrderManagement", this.MaskConfigurationKey, ConfirmConfigurationValue, typeof(Torderel.PeldeRel.DocTrayPlugIn.Workflow.Company.Extender.OrderManagementExtender).FullName);
          }
      }

      /// <summary>
      /// If additional target fields in data access needs to be changed...
      /// </summary>
      /// <param name="documentGuid"></param>
      /// <returns>true</returns>
      public bool Save(Guid documentGuid)
      {
          // Nothing beyond the index and archive data has to be written for this extender, so
          // saving always succeeds.
          return true;
      }

      public bool ConfirmConfigurationValue(string controlName, ConfiguredProperty configuredProperty, bool preferredValue)
      {
          // Accepts whatever value the configuration proposes for each control, so validation
          // follows the mask configuration unchanged.
          return preferredValue;
      }

      /// <summary>
      /// Check if the extender is applicable for this extendee
      /// Not in use here
      /// </summary>
      /// <param name="extendee"></param>
      /// <returns>If applicable returns true</returns>
      public bool CanExtend(object extendee, Torderel.Framework.Extenders.IExtenderContext extenderContext)
      {
          // Applies to every extendee; neither argument is examined.
          return true;
      }

      /// <summary>
      /// Windows is active or not
      /// </summary>
      public bool IsActive
      {
          // Being active simply means being visible; assigning a value has no effect.
          get { return Visible; }
          set { }
      }

      /// <summary>
      /// Wether the view is visible or not
      /// </summary>
      public override bool Visible
      {
          get
          {
              // Visibility is computed only on the first read, and later changes to the
              // configuration are not picked up.
              if (!this.visible.HasValue)
              {
                  // Visible only when the active order management system setting equals "AW".
                  this.visible = CompanyConfigurationManager.ActiveOrderManagementSystem == "AW";
                  // Notifies bindings once, at the moment the cached value is first set.
                  FirePropertyChanged("Visible");
              }

              // After the block above the value is always set, so the default is never used.
              return this.visible.GetValueOrDefault();
          }
          // Writes from the base class or from bindings are thrown away, so only the configuration
          // decides visibility.
          set
          {
              // Nothing to do here, since visibility is computed and cannot be changed
          }
      }

      /// <summary>
      /// Refresh the list of projects for the current company
      /// </summary>
      private void RefreshProjects()
      {
          using (Tracer.TraceMethod(TraceCategory, this))
          {
              // Reads the project lookup data for whichever company the mask currently has
              // selected.
              var projektData = DmsDataAccess.ReadProjekt(this.CompanyMaskPresentation.SelectedCompany); 
              // Goes through the Projects getter, so the first call also creates the list; by the
              // time this runs from that getter the field is already set.
              CompanyLookUpTableManager.RefreshMultiSelectField(this.Projects, projektData);

              // Example: if "100" was selected and the new company's list has no entry numbered
              // 100, the selection is set to null and a change is raised; a null selection is left
              // as it is.
              if (this.Projects.All(r => r.Number != this.SelectedProject) && this.SelectedProject != null)
                  this.SelectedProject = null;
          }
      }

      /// <summary>
      /// Refresh the list of operations for the current company
      /// </summary>
      private void RefreshOperations()
      {
          using (Tracer.TraceMethod(TraceCategory, this))
          {
              // Reads the operation lookup data for the selected company, in the same way as
              // RefreshProjects.
              var vorgangData = DmsDataAccess.ReadVorgang(this.CompanyMaskPresentation.SelectedCompany);
              CompanyLookUpTableManager.RefreshMultiSelectField(this.Operations, vorgangData);

              // Drops the selected operation when its number is not among the reloaded entries, so
              // a number belonging to another company is never kept.
              if (this.Operations.All(r => r.Number != this.SelectedOperation) && this.SelectedOperation != null)
                  this.SelectedOperation = null;
          }
      }
  }
}
