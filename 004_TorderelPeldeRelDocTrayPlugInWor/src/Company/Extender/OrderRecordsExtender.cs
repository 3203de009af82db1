/*
 * Holds a receipt number and an optional receipt date for a document filed under one specific
 * filing configuration. The extender listens to the company mask and becomes visible only when
 * that configuration is selected. The two values are cleared for a new document, written to and
 * read from index data under fixed keys, and passed on as archive fields when they are set. There
 * are no lookup lists, so a company change has no effect here.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.Messages;
using Torderel.Framework.Validation;
using Torderel.PeldeRel.DocTrayPlugIn.Business;
using Torderel.PeldeRel.DocTrayPlugIn.Common;
using Torderel.PeldeRel.DocTrayPlugIn.Interface.Common;
using Torderel.PeldeRel.DocTrayPlugIn.Interface.Presentation;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation;

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow.Company.Extender
{
  /// <summary>
  /// Extension for Order Records. Contains all neccessary methods.
  /// </summary>
  [IndexMaskExtender(typeof(OrderRecordsExtender), 6)]
  public sealed class OrderRecordsExtender : ExtenderBase, IOrderRecordsExtender
  {
      /// <summary>
      /// Takes the same work item and shared mask presentation as the other company extenders and
      /// subscribes to the mask's changes so that visibility follows the chosen filing
      /// configuration.
      /// </summary>
      public OrderRecordsExtender(
          [ServiceDependency] UIWorkItem workItem,
          [Dependency(Name = "Torderel.PeldeRel.DocTrayPlugIn.LocatorKey.CompanyMaskPresentation")] CompanyMaskPresentation companyMaskPresentation)
          : base(workItem, companyMaskPresentation)
      {
          using (Tracer.TraceMethod(TraceCategory, this, workItem))
          {
              this.CompanyMaskPresentation.PropertyChanged += new PropertyChangedEventHandler(this.CompanyMaskPresentation_PropertyChanged);
          }
      }

      #region MEMBERS

      /// <summary>
      /// Free-text receipt number; null means nothing has been entered.
      /// </summary>
      private string recordNumber;
      /// <summary>
      /// Nullable so that "no date" can be told apart from any real date.
      /// </summary>
      private DateTime? recordDate;

      #endregion

      #region PROPERTIES
      /// <summary>
      /// The value of the input field Beleg-Nr
      /// </summary>
      public string RecordNumber
      {
          get
          {
              using (Tracer.TraceMethod(TraceCategory, this))
              {
                  return this.recordNumber;
              }
          }

          set
          {
              using (Tracer.TraceMethod(TraceCategory, this, value))
              {
                  // Plain string comparison; notifying only on change avoids needless refreshes of
                  // the bound input field.
                  if (this.recordNumber != value)
                  {
                      this.recordNumber = value;
                      this.FirePropertyChanged("RecordNumber");
                  }
              }
          }
      }

      /// <summary>
      /// The value of the date picker for Beleg-Datum
      /// </summary>
      public DateTime? RecordDate
      {
          get
          {
              using (Tracer.TraceMethod(TraceCategory, this))
              {
                  return this.recordDate;
              }
          }

          set
          {
              using (Tracer.TraceMethod(TraceCategory, this, value))
              {
                  // Lifted comparison of nullable dates: null and a date count as different, and
                  // two nulls count as equal.
                  if (this.recordDate != value)
                  {
                      this.recordDate = value;
                      this.FirePropertyChanged("RecordDate");
                  }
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
          // Only a change of the filing configuration affects this extender.
          switch (e.PropertyName)
          {
              case "SelectedFilingConfiguration":
                  // Visible only for the exact string "Auftragsverwaltung"; any other
                  // configuration, null included, hides it.
                  this.Visible = this.CompanyMaskPresentation.SelectedFilingConfiguration == "Auftragsverwaltung";
                  break;
          }
      }

      /// <summary>
      /// Identifier for repository.
      /// </summary>
      public string Key { get { return "ProgramPart.CompanyOrderRecords"; } }

      /// <summary>
      /// Returns the type that implements Smartpart as a presentation for the extender
      /// </summary>
      /// <returns>Typeof IOrderRecordsView</returns>
      public Type SmartPartType { get { return TypeCatalog.GetRegisteredType("Torderel.PeldeRel.DocTrayPlugIn.Presentation.Company.Extender.OrderRecordsView"); } }
      /// <summary>
      /// A fixed key passed to Validate so the shared validation can find this mask's
      /// configuration; assignments are ignored.
      /// </summary>
      public string MaskConfigurationKey { get { return "2B0C1659-0547-4CF1-9F09-13E0484FEC53"; } set { } }

      /// <summary>
      /// Creates and initialize new IndexData and the respective plugin
      /// </summary>
      public void CreateNewIndexData()
      {
          using (Tracer.TraceMethod(TraceCategory, this))
          {
              // Clearing through the setters notifies the view, so both fields empty out for the
              // new document.
              this.RecordNumber = null;
              this.RecordDate = null;
          }
      }

      /// <summary>
      /// Index data of page content to be stored
      /// </summary>
      public IDictionary<string, string> StoreIndexData()
      {
          using (Tracer.TraceMethod(TraceCategory, this))
          {
              // The keys must match RestoreIndexData. The date is turned into text with
              // ToDeString, and RestoreIndexData later reads it back with DateTimeHelper.TryParse.
              IDictionary<string, string> indexData = new Dictionary<string, string>
              {
                  {
                      "OrderRecordsView.RecordNumber",
                      this.RecordNumber
                  },
                  {
                      "OrderRecordsView.RecordDate",
                      this.RecordDate.ToDeString()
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
              // indexData must not be null. Unknown keys are skipped, and keys can come in any
              // order.
              foreach (string key in indexData.Keys)
              {
                  switch (key)
                  {
                      case "OrderRecordsView.RecordNumber":
                          // An empty stored number leaves the current value in place.
                          if (string.IsNullOrEmpty(indexData[key]))
                              continue;
                          this.RecordNumber = indexData[key];
                          break;
                      case "OrderRecordsView.RecordDate":
                          DateTime strIxDate;
                          // A date is taken only if it parses and is later than DateTime.MinValue,
                          // so a stored minimum value counts as "no date".
                          if (DateTimeHelper.TryParse(indexData[key], out strIxDate) && strIxDate > DateTime.MinValue)
                          {
                              this.RecordDate = strIxDate;
                          }
                          // If parsing fails or the value is rejected, the current date is kept
                          // rather than cleared.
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

              // Each field goes to the archive only when it has a value, so the archive never gets
              // an empty receipt entry.
              if (this.RecordNumber != null)
                  archiveData.Add("BELEG_NR", this.RecordNumber);

              // The date is written with ToShortDateString, which follows the current culture's
              // short date pattern, unlike the stored index text.
              if (this.RecordDate != null)
                  archiveData.Add("BELEG_DATUM", this.RecordDate.GetValueOrDefault().ToShortDateString());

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
              // The first argument matches this extender's Key, and ConfirmConfigurationValue lets
              // the shared validation ask this extender about each control.
              return this.Validate("ProgramPart.CompanyOrderRecords", this.MaskConfigurationKey, ConfirmConfigurationValue, typeof(Torderel.PeldeRel.DocTrayPlugIn.Workflow.Company.Extender.OrderRecordsExtender).FullName);
          }
      }

      /// <summary>
      /// If additional target fields in data access needs to be changed...
      /// </summary>
      /// <param name="documentGuid"></param>
      /// <returns>true</returns>
      public bool Save(Guid documentGuid)
      {
          // Needs no extra writes when the document is saved, so it always reports success.
          return true;
      }

      public bool ConfirmConfigurationValue(string controlName, ConfiguredProperty configuredProperty, bool preferredValue)
      {
          // Leaves every configured control at the value the configuration proposes.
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
          // Applies to every extendee; the arguments are not inspected.
          return true;
      }

      /// <summary>
      /// Window is active
      /// </summary>
      public bool IsActive
      {
          get
          {
              // Active exactly when visible, which the filing configuration handler controls;
              // writes to IsActive are ignored.
              return Visible;
          }
          set { }
      }
  }
}
