/*
 * Lets the company filing form pick one order file of the selected company and keeps that choice
 * through new-document resets, saved index data and the archive fields. The list of order files is
 * built lazily and rebuilt whenever the mask's SelectedCompany changes. Each rebuild drops a
 * selection that is no longer in the list. Visibility is decided once, from the active order
 * management system setting, and IsActive follows it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Torderel.PeldeRel.DocTrayPlugIn.Business;
using Torderel.PeldeRel.DocTrayPlugIn.Common;
using Torderel.PeldeRel.DocTrayPlugIn.Interface.Presentation;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation;
using Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Data.Dms;
using Torderel.Framework.Extenders;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.Validation;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.Diagnostics;

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow.Company.Extender
{
    [IndexMaskExtender(typeof(OrderProcessingExtender), 5)]
    public sealed class OrderProcessingExtender : ExtenderBase, IOrderProcessingExtender
    {
        #region fields

        /// <summary>
        /// Bound list for the view; it is created on the first read of OrderFiles and filled by
        /// RefreshOrderFiles.
        /// </summary>
        private BindingList<IDmsBaseField> orderFiles;
        /// <summary>
        /// Holds the Number of the chosen entry, not the entry itself.
        /// </summary>
        private string selectedOrderFile;
        /// <summary>
        /// Null until Visible is first read; after that it caches the answer for the life of this
        /// instance.
        /// </summary>
        private bool? visible;

        #endregion

        #region constructor

        public OrderProcessingExtender(
            [ServiceDependency] UIWorkItem workItem,
            [Dependency(Name = "Torderel.PeldeRel.DocTrayPlugIn.LocatorKey.CompanyMaskPresentation")] CompanyMaskPresentation companyMaskPresentation)
            : base(workItem, companyMaskPresentation)
        {
            using (Tracer.TraceMethod(Level.Activity, Namespace.TraceCategory, this, workItem))
            {
                // Subscribes so that a change of company rebuilds the order file list.
                CompanyMaskPresentation.PropertyChanged += CompanyMaskPresentation_PropertyChanged;
            }
        }

        #endregion


        #region Public properties

        public BindingList<IDmsBaseField> OrderFiles
        {
            get
            {
                using (var methodTrace = Tracer.TraceMethod(Level.Activity, Namespace.TraceCategory, this, null))
                {
                    // The field is assigned before RefreshOrderFiles runs, because
                    // RefreshOrderFiles reads OrderFiles itself; in the other order the getter
                    // would keep calling itself.
                    if (orderFiles == null)
                    {
                        orderFiles = new BindingList<IDmsBaseField>();
                        RefreshOrderFiles();
                    }
                    Tracer.SetMethodReturnValue(methodTrace, orderFiles);
                    return orderFiles;
                }
            }
            set
            {
                using (Tracer.TraceMethod(Level.Activity, Namespace.TraceCategory, this, value))
                {
                    // Replacing the list notifies the view, but the new list is not refreshed
                    // here.
                    if (orderFiles != value)
                    {
                        orderFiles = value;
                        FirePropertyChanged("OrderFiles");
                    }
                }
            }
        }

        public string SelectedOrderFile
        {
            get
            {
                using (var methodTrace = Tracer.TraceMethod(Level.Activity, Namespace.TraceCategory, this, null))
                {
                    var returnValue = selectedOrderFile;
                    Tracer.SetMethodReturnValue(methodTrace, returnValue);
                    return returnValue;
                }
            }
            set
            {
                using (Tracer.TraceMethod(Level.Activity, Namespace.TraceCategory, this, value))
                {
                    if (selectedOrderFile != value)
                    {
                        selectedOrderFile = value;
                        FirePropertyChanged("SelectedOrderFile");
                    }
                }
            }
        }

        #endregion

        #region Events

        private void CompanyMaskPresentation_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // A company change refetches the list and may clear SelectedOrderFile.
                case "SelectedCompany":
                    RefreshOrderFiles();
                    break;
            }
        }

        #endregion

        #region IExtender Member

        #region Public Properties

        public string Key
        {
            get { return "ProgramPart.CompanyOrderProcessing"; }
        }

        public Type SmartPartType
        {
            get
            {
                return TypeCatalog.GetRegisteredType("Torderel.PeldeRel.DocTrayPlugIn.Presentation.Company.Extender.OrderProcessingView");
            }
        }

        #endregion

        #region IConfigurationExtender Member

        public string MaskConfigurationKey
        {
            get
            {
                return "0A95A4A2-836C-4137-9982-43B6CFF40337";
            }
            set
            {
                // hardcoded id's are not allowed to be changed
            }
        }

        #endregion

        #region IIndexMaskExtender Member
        /// <summary>
        /// Only the selection is cleared; the list stays as loaded for the current company.
        /// </summary>
        public void CreateNewIndexData()
        {
            using (Tracer.TraceMethod(Level.Activity, Namespace.TraceCategory, this))
            {
                SelectedOrderFile = null;
            }
        }

        /// <summary>
        /// Single key; the value is null when nothing is chosen.
        /// </summary>
        public IDictionary<string, string> StoreIndexData()
        {
            using (Tracer.TraceMethod(Level.Activity, Namespace.TraceCategory, this))
            {
                var indexData = new Dictionary<string, string>
                {
                    { "OrderProcessingView.OrderFile", SelectedOrderFile }
                };
                return indexData;
            }
        }

        public void PrepareRestoreIndexData()
        {

        }

        /// <summary>
        /// A non-empty value becomes the selection as it is, without a check against OrderFiles; an
        /// empty value keeps the current selection.
        /// </summary>
        public void RestoreIndexData(IDictionary<string, string> indexData)
        {
            using (Tracer.TraceMethod(Level.Activity, Namespace.TraceCategory, this, indexData))
            {
                foreach (var key in indexData.Keys)
                {
                    switch (key)
                    {
                        case "OrderProcessingView.OrderFile":
                            if (!string.IsNullOrEmpty(indexData[key]))
                            {
                                SelectedOrderFile = indexData[key];
                            }
                            break;
                    }
                }
            }
        }

        public void FinishRestoreIndexData()
        {
        }

        /// <summary>
        /// Adds AUFTRAG_NR only when a file is chosen; an empty string would still be added.
        /// </summary>
        public IDictionary<string, string> GetArchiveData()
        {
            using (Tracer.TraceMethod(Level.Activity, Namespace.TraceCategory, this))
            {
                Dictionary<string, string> keyValuePairs = new Dictionary<string, string>();
                if (SelectedOrderFile != null) keyValuePairs.Add("AUFTRAG_NR", SelectedOrderFile.ToString());
                return keyValuePairs;
            }
        }

        /// <summary>
        /// Runs only the base mask validation; no extra validators are involved.
        /// </summary>
        public IValidationResultCollection Validate()
        {
            using (Tracer.TraceMethod(Level.Activity, Namespace.TraceCategory, this))
            {
                return Validate("ProgramPart.CompanyOrderProcessing", MaskConfigurationKey, ConfirmConfigurationValue, "Torderel.PeldeRel.DocTrayPlugIn.Workflow.Company.Extender.OrderProcessingExtender");
            }
        }

        /// <summary>
        /// Nothing is written here; the call always reports success.
        /// </summary>
        public bool Save(Guid documentGuid)
        {
            return true;
        }

        #endregion

        #region IConfigurationExtender Member

        public bool ConfirmConfigurationValue(string controlName, ConfiguredProperty configuredProperty, bool preferredValue)
        {
            return preferredValue;
        }

        #endregion

        #region IExtender Member

        public bool CanExtend(object extendee, IExtenderContext extenderContext)
        {
            return true;
        }

        #endregion IExtender Member

        #region IActivatableExtender Member

        public bool IsActive
        {
            get { return Visible; }
            set { }
        }

        /// <summary>
        /// Read once: the first get compares ActiveOrderManagementSystem with "AB", caches the
        /// answer and raises a Visible change. Later changes to that setting are not picked up, and
        /// the setter ignores values.
        /// </summary>
        public override bool Visible
        {
            get
            {
                if (!this.visible.HasValue)
                {
                    this.visible = CompanyConfigurationManager.ActiveOrderManagementSystem == "AB";
                    FirePropertyChanged("Visible");
                }
                return this.visible.Value;
            }
            set
            {
            }
        }

        #endregion IActivatableExtender Member

        #endregion IExtender Member


        #region private methods

        /// <summary>
        /// Fetches the entries for the mask's current SelectedCompany and passes them, together
        /// with the bound list, to RefreshMultiSelectField. If OrderFiles has not been built yet,
        /// reading it here builds it and runs one nested refresh first.
        /// </summary>
        private void RefreshOrderFiles()
        {
            using (Tracer.TraceMethod(Level.Activity, Namespace.TraceCategory, this, null))
            {
                IList<IDmsBaseField> fetchedOrderFiles = DmsDataAccess.ReadAuftragsakte(CompanyMaskPresentation.SelectedCompany);
                CompanyLookUpTableManager.RefreshMultiSelectField(this.OrderFiles, fetchedOrderFiles);

                // Clears a selection whose Number is no longer in the list. Example: with
                // selection "A-2" and refreshed numbers "A-1" and "A-3", the selection becomes
                // null. An empty list clears any selection because All is true over no entries; a
                // null selection is left alone.
                if (this.OrderFiles.All((r) => r.Number != this.SelectedOrderFile) && this.SelectedOrderFile != null)
                {
                    this.SelectedOrderFile = null;
                }
            }
        }

        #endregion
    }
}
