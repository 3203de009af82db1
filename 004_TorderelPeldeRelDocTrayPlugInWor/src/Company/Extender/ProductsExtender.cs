/*
 * Lets users attach a product to a document, picking from a product list loaded for the selected
 * company. Selecting a product number also looks up its description in that list and keeps it as
 * the product name. The list is loaded on first use and reloaded when the mask raises a
 * SelectedCompany change, and a selection that is missing from the new list is cleared. The
 * extender is visible only for one filing configuration, and it exchanges number and name with
 * index data and archive fields.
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
  /// Extension for products. Contains all neccessary methods.
  /// </summary>
  [IndexMaskExtender(typeof(ProductsExtender), 8)]
  public sealed class ProductsExtender : ExtenderBase, IProductsExtender
  {
      #region MEMBERS

      /// <summary>
      /// Number of the selected product; setting it through the property also updates productName.
      /// </summary>
      private string productNumber;
      /// <summary>
      /// Description that goes with productNumber, or a value restored directly from index data.
      /// </summary>
      private string productName;
      /// <summary>
      /// Null until Products is first read; then filled from the DMS for the selected company.
      /// </summary>
      private BindingList<IDmsBaseField> products;

      #endregion

      /// <summary>
      /// Receives the work item and shared mask presentation and subscribes to its changes, which
      /// drive both visibility and product reloads.
      /// </summary>
      public ProductsExtender(
          [ServiceDependency] UIWorkItem workItem,
          [Dependency(Name = "Torderel.PeldeRel.DocTrayPlugIn.LocatorKey.CompanyMaskPresentation")] CompanyMaskPresentation companyMaskPresentation)
          : base(workItem, companyMaskPresentation)
      {
          using (Tracer.TraceMethod(TraceCategory, this, workItem))
          {
              this.CompanyMaskPresentation.PropertyChanged += this.CompanyMaskPresentation_PropertyChanged;
          }
      }

      #region PROPERTIES
      /// <summary>
      /// The value of the selected product number
      /// </summary>
      public string SelectedProductNumber
      {
          get
          {
              using (Tracer.TraceMethod(TraceCategory, this))
              {
                  return this.productNumber;
              }
          }

          set
          {
              using (Tracer.TraceMethod(TraceCategory, this, value))
              {
                  // Only a real change runs the lookup and raises notifications.
                  if (this.productNumber != value)
                  {
                      this.productNumber = value;
                      // Reading Products may load the list from the DMS on first use. Example: for
                      // number "A1" with an entry whose Number is "A1" and whose Description is
                      // "Screw", the name becomes "Screw"; with no such entry it becomes null.
                      var productID = this.Products.FirstOrDefault(e => e.Number == productNumber);
                      this.SelectedProductName = productID?.Description;

                      // Both notifications are raised here because the name setter raises none
                      // itself.
                      FirePropertyChanged("SelectedProductNumber");
                      FirePropertyChanged("SelectedProductName");
                  }
              }
          }
      }

      /// <summary>
      /// The value of the selected product name
      /// </summary>
      public string SelectedProductName
      {
          get
          {
              using (Tracer.TraceMethod(TraceCategory, this))
              {
                  return this.productName;
              }
          }

          set
          {
              using (Tracer.TraceMethod(TraceCategory, this, value))
              {
                  // Changes only the field and raises no notification; views learn about a new
                  // name only through the SelectedProductNumber setter.
                  if (this.productName != value)
                  {
                      this.productName = value;
                  }
              }
          }
      }

      /// <summary>
      /// List of products
      /// </summary>
      public BindingList<IDmsBaseField> Products
      {
          get
          {
              using (Tracer.TraceMethod(TraceCategory, this))
              {
                  // Lazy load, in the same way as the lookup lists of the other company extenders.
                  if (this.products == null)
                  {
                      // Must be set before RefreshProducts, because RefreshProducts reads Products
                      // again and would otherwise start another load.
                      this.products = new BindingList<IDmsBaseField>();
                      this.RefreshProducts();
                  }

                  return this.products;
              }
          }
      }
      #endregion


      /// <summary>
      /// Callback method fired when a property has changed on CompanyMask
      /// </summary>
      /// <param name="sender">Source of the event (CompanyMask presenter)</param>
      /// <param name="e">The property that has changed</param>
      private void CompanyMaskPresentation_PropertyChanged(object sender, PropertyChangedEventArgs e)
      {
          // Reacts to two mask properties; all others are ignored.
          switch (e.PropertyName)
          {
              case "SelectedFilingConfiguration":
                  // Visible only when the filing configuration is exactly "Artikel".
                  this.Visible = this.CompanyMaskPresentation.SelectedFilingConfiguration == "Artikel";
                  break;
              case "SelectedCompany":
                  // Reloads the products for the new company; this may clear the current
                  // selection.
                  this.RefreshProducts();
                  break;
          }
      }

      /// <summary>
      /// Identifier for repository.
      /// </summary>
      public string Key { get { return "ProgramPart.CompanyProducts"; } }

      /// <summary>
      /// Returns the type that implements Smartpart as a presentation for the extender
      /// </summary>
      /// <returns>Typeof IProductView</returns>
      public Type SmartPartType { get { return TypeCatalog.GetRegisteredType("Torderel.PeldeRel.DocTrayPlugIn.Presentation.Company.Extender.ProductsView"); } }
      /// <summary>
      /// A fixed key handed to Validate to find this mask's configuration; assignments are ignored.
      /// </summary>
      public string MaskConfigurationKey { get { return "3FB12EB6-A82D-4F05-A7BE-4AEC9E43AE40"; } set { } }

      /// <summary>
      /// Creates and initialize new IndexData and the respective plugin
      /// </summary>
      public void CreateNewIndexData()
      {
          using (Tracer.TraceMethod(TraceCategory, this))
          {
              // Setting the number to null finds no matching product, so the name is cleared and
              // both notifications are raised.
              this.SelectedProductNumber = null;
              // Clears the name directly in case it was restored without a matching product.
              this.SelectedProductName = null;
          }
      }

      /// <summary>
      /// Index data of page content to be stored
      /// </summary>
      public IDictionary<string, string> StoreIndexData()
      {
          using (Tracer.TraceMethod(TraceCategory, this))
          {
              // Both number and name are stored, so the name can be restored even when the product
              // is no longer in the list.
              IDictionary<string, string> indexData = new Dictionary<string, string>
              {
                  {
                      "ProductsView.ProductNumber",
                      this.SelectedProductNumber
                  },
                  {
                      "ProductsView.ProductName",
                      this.SelectedProductName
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
              // indexData must not be null. The result depends on key order: if the number key
              // comes after the name key, the looked-up description replaces the stored name.
              foreach (string key in indexData.Keys)
              {
                  switch (key)
                  {
                      case "ProductsView.ProductNumber":
                          // An empty stored number leaves the current selection untouched.
                          if (string.IsNullOrEmpty(indexData[key]))
                              continue;
                          // Goes through the setter, so the name is looked up in Products, which
                          // may load it first.
                          this.SelectedProductNumber = indexData[key];
                          break;
                      case "ProductsView.ProductName":
                          // An empty stored name leaves the current name as it is.
                          if (string.IsNullOrEmpty(indexData[key]))
                              continue;
                          // Sets the name directly, without a list lookup and without raising a
                          // notification.
                          this.SelectedProductName = indexData[key];
                          break;
                  }
              }
          }
      }

      /// <summary>
      /// At the end of the process necessary changes need to be made for all documents
      /// </summary>
      public void FinishRestoreIndexData()
      {
      }

      /// <summary>
      /// Get technical filing data from view
      /// </summary>
      /// <returns>Dictionary</returns>
      public IDictionary<string, string> GetArchiveData()
      {
          using (Tracer.TraceMethod(TraceCategory, this))
          {
              var archiveData = new Dictionary<string, string>();

              // Both archive fields depend on the name alone: they are written together when a
              // name is present and left out when it is not.
              if (this.SelectedProductName != null)
              {
                  archiveData.Add("ARTIKEL_NR", this.SelectedProductNumber);
                  archiveData.Add("ARTIKEL_BEZ", this.SelectedProductName);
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
              // The first argument matches Key, and ConfirmConfigurationValue is passed in as the
              // per-control callback.
              return this.Validate("ProgramPart.CompanyProducts", this.MaskConfigurationKey, ConfirmConfigurationValue, typeof(Torderel.PeldeRel.DocTrayPlugIn.Workflow.Company.Extender.ProductsExtender).FullName);
          }
      }

      /// <summary>
      /// If additional target fields in data access needs to be changed...
      /// </summary>
      /// <param name="documentGuid"></param>
      /// <returns>true</returns>
      public bool Save(Guid documentGuid)
      {
          // No further writes are needed on save, so this always returns true.
          return true;
      }

      public bool ConfirmConfigurationValue(string controlName, ConfiguredProperty configuredProperty, bool preferredValue)
      {
          // Keeps the value the configuration proposes for each control.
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
          // Applies to any extendee; the arguments are not examined.
          return true;
      }

      /// <summary>
      /// Window is Active
      /// </summary>
      public bool IsActive
      {
          // Active exactly when visible; assigning a value has no effect.
          get { return Visible; }
          set { }
      }

      /// <summary>
      /// Refresh the stored products and db values
      /// </summary>
      private void RefreshProducts()
      {
          using (Tracer.TraceMethod(TraceCategory, this))
          {
              // Load data from DMS
              var artikelData = DmsDataAccess.ReadArtikel(this.CompanyMaskPresentation.SelectedCompany);
              // Reading Products creates the list on the first call; the field is already set when
              // this runs from the Products getter.
              CompanyLookUpTableManager.RefreshMultiSelectField(this.Products, artikelData);

              // Example: if "A1" is selected and the reloaded list has no entry numbered A1, the
              // number is set to null, and through the setter the name becomes null too; a null
              // selection is left alone.
              if (this.Products.All(r => r.Number != this.SelectedProductNumber) && this.SelectedProductNumber != null)
                  this.SelectedProductNumber = null;
          }
      }
  }
}
