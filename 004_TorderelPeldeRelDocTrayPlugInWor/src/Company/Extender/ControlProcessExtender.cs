/*
 * Chooses the approval process for the invoice shown in the company mask and keeps up to five
 * approval steps in line with it. Selection changes on the mask and on the accounting extender
 * lead to RefreshInvoiceProcess, which gathers the deciding values, asks
 * CompanyConfigurationManager for the active process and rebuilds the step list when the process
 * or the visibility changes. The number of steps is the process's own count, plus one when the
 * amount reaches the process threshold. Changes on a step update which step is responsible, the
 * document status and the users offered on a dependent step. Step values are saved to, restored
 * from and archived in dictionaries keyed by the 1-based step number.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Torderel.PeldeRel.DocTrayPlugIn.Business;
using Torderel.PeldeRel.DocTrayPlugIn.Common;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Dms;
using Torderel.PeldeRel.DocTrayPlugIn.Interface.Business.Dms;
using Torderel.PeldeRel.DocTrayPlugIn.Interface.Presentation;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation.Company.Extender;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.EventModel;
using Torderel.Framework.Extenders;
using Torderel.Framework.Messages;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.Validation;
using Torderel.Framework.WorkItemModel;

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow.Company.Extender
{
  /// <summary>
  /// <c>ControlProcessExtender</c> ist verantwortlich für die Anzeige und Steuerung der Detailansicht der
  /// Belegprüfung.
  /// Sie stellt sicher das alle relevanten Felder angezeigt werden und auf den Anwender reagieren.
  /// </summary>
  [IndexMaskExtender(typeof(ControlProcessExtender), 9)]
  public sealed class ControlProcessExtender : ExtenderBase, IControlProcessExtender
  {
    /// <summary>
    /// Steps currently shown, in step-number order; trimmed from the end and refilled by
    /// ConfigureStep.
    /// </summary>
    private IList<IInvoiceControlStep> _invoiceControlSteps;

    /// <summary>
    /// Every step built by ConfigureStep, looked up again by panel key so each step object is
    /// created and subscribed to only once; steps trimmed from the shown list stay here.
    /// </summary>
    private IList<IInvoiceControlStep> _createdInvoiceControlSteps;

    /// <summary>
    /// Found lazily by the AccountingExtender property, which also subscribes to its changes when
    /// it first finds it.
    /// </summary>
    private IAccountingExtender _accountingExtender;

    private IMessageManager _messageManager;

    /// <summary>
    /// Subscribes to the mask's selection changes, so any later change of company, partner or
    /// filing place re-evaluates the process.
    /// </summary>
    public ControlProcessExtender(
      [ServiceDependency] UIWorkItem workItem,
      [Dependency(Name = "Torderel.PeldeRel.DocTrayPlugIn.LocatorKey.CompanyMaskPresentation")] CompanyMaskPresentation companyMaskPresentation)
      : base(workItem, companyMaskPresentation)
    {
      using (Tracer.TraceMethod(Globals.TraceCategory, this, new object[1]
      {
        workItem
      }))
      {
        this.CompanyMaskPresentation.PropertyChanged += new PropertyChangedEventHandler(CompanyMaskPresentation_PropertyChanged);
      }
    }

    /// <summary>
    /// Gets the message manager.
    /// </summary>
    /// <value>The message manager</value>
    private IMessageManager MessageManager => _messageManager ?? (_messageManager = ((WorkItem) workItem).Services.Get<IMessageManager>(true));

    private void CompanyMaskPresentation_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      // Each of these selections is part of the data that picks the process, so each one re-runs
      // the process selection.
      switch (e.PropertyName)
      {
        case "SelectedCompany":
        case "SelectedBusinessPartner":
        case "SelectedBereich":
        case "SelectedOrdner":
        case "SelectedRegister":
          RefreshInvoiceProcess();
          break;
      }
    }

    private void AccountingExtender_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      switch (e.PropertyName)
      {
        case "InvoiceAmount":
          // Without an amount nothing is done. RefreshInvoiceProcess returning true means the
          // process changed and the steps were already rebuilt; otherwise the same process stays
          // and only the step count may change, for example when the amount crosses the
          // extra-check threshold.
          if (!AccountingExtender.InvoiceAmount.HasValue || RefreshInvoiceProcess())
            break;
          int requiredStepCount = GetRequiredStepCount();
          RefreshInvoiceControlSteps(requiredStepCount);
          break;
        // Account and cost assignment also feed the process selection, so they re-run it.
        case "SelectedImpersonalAccount":
        case "SelectedCostCenter":
        case "SelectedCostUnit":
          RefreshInvoiceProcess();
          break;
      }
    }

    private void ControlStep_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      switch (e.PropertyName)
      {
        case "StepChecked":
          // Step changes are ignored while the view is hidden, which leaves the document status
          // untouched.
          if (!Visible)
            return;
          RefreshResponsible();
          // When every shown step is checked, the status whose Description equals the process's
          // StateAfterCheck is chosen; otherwise the one matching StateBeforeCheck is chosen. If
          // no status matches, the selection is cleared to an empty ID.
          IDocumentStatus documentStatus = _invoiceControlSteps.All(step => step.StepChecked) ? CompanyMaskPresentation.DocumentStatus.FirstOrDefault(d => d.Description == ActiveInvoiceProcess.StateAfterCheck) : CompanyMaskPresentation.DocumentStatus.FirstOrDefault(d => d.Description == ActiveInvoiceProcess.StateBeforeCheck);
          CompanyMaskPresentation.SelectedDocumentStatus = documentStatus != null ? documentStatus.ID : string.Empty;
          break;
        case "SelectedControlUser":
          RefreshResponsible();
          IInvoiceControlStep currentStep = sender as IInvoiceControlStep;
          // Number is 1-based and indexes StepDefinitions, so steps outside 1 to the definition
          // count are skipped.
          if (currentStep == null || currentStep.Number <= 0 || currentStep.Number > ActiveInvoiceProcess.StepDefinitions.Count)
            break;
          // A DependendStep of zero or less means no other step depends on this one.
          int dependendStep = ActiveInvoiceProcess.StepDefinitions[currentStep.Number - 1].DependendStep;
          if (dependendStep <= 0)
            break;
          foreach (IInvoiceControlStep dependingStep in InvoiceControlSteps.Where<IInvoiceControlStep>(step => step.Number == dependendStep))
          {
            // The dependent step gets ExcludeUser with the DMS user chosen here; when the choice
            // is cleared, ResetUsers is called on it instead.
            if (currentStep.SelectedControlUser != null)
            {
              IBenutzer benutzer = CompanyMaskPresentation.DmsUsers.FirstOrDefault<IBenutzer>(usr => usr.ID == currentStep.SelectedControlUser);
              dependingStep.ExcludeUser(benutzer);
            }
            else
              dependingStep.ResetUsers();
          }
          break;
      }
    }

    /// <summary>
    /// Gets the invoice control steps.
    /// </summary>
    /// <value>The invoice control steps.</value>
    public IList<IInvoiceControlStep> InvoiceControlSteps
    {
      get
      {
        using (IMethodTrace trace = Tracer.TraceMethod(Globals.TraceCategory, this))
        {
          Tracer.SetMethodReturnValue(trace, _invoiceControlSteps);
          // Created on first read, so callers never get null here.
          if (_invoiceControlSteps == null)
            _invoiceControlSteps = (IList<IInvoiceControlStep>) new List<IInvoiceControlStep>();
          return _invoiceControlSteps;
        }
      }
      set
      {
        using (Tracer.TraceMethod(Globals.TraceCategory, this, new object[1]
        {
          value
        }))
        {
          // The change notification is raised only when a different list instance is assigned.
          if (_invoiceControlSteps == value)
            return;
          _invoiceControlSteps = value;
          FirePropertyChanged(nameof (InvoiceControlSteps));
        }
      }
    }

    public IList<IInvoiceControlStep> CreatedInvoiceControlSteps
    {
      get
      {
        using (IMethodTrace trace = Tracer.TraceMethod(Globals.TraceCategory, this))
        {
          Tracer.SetMethodReturnValue(trace, _createdInvoiceControlSteps);
          // Created on first read, like InvoiceControlSteps.
          if (_createdInvoiceControlSteps == null)
            _createdInvoiceControlSteps = (IList<IInvoiceControlStep>) new List<IInvoiceControlStep>();
          return _createdInvoiceControlSteps;
        }
      }
    }

    /// <summary>
    /// Der Wert wird zur Laufzeit bei jeder Änderung der Selektionen im Mandanten ermittelt
    /// </summary>
    /// <returns>
    /// <c>true</c> wenn mehr als ein Belegprüfungsprozess verfügbar ist andernfalls
    /// <c>false</c>
    /// </returns>
    public bool MultipleInvoiceProcessesAvailable { get; private set; }

    /// <summary>
    /// Holds "Standard" for the default process and the process name otherwise; set only when the
    /// active process name changes.
    /// </summary>
    public string ActiveInvoiceProcessName { get; private set; }

    private IInvoiceProcess ActiveInvoiceProcess { get; set; }

    private IAccountingExtender AccountingExtender
    {
      get
      {
        // The lookup is retried on every read until an accounting extender is found, and the
        // handler is attached only at that first find.
        if (_accountingExtender == null)
        {
          _accountingExtender = CompanyMaskPresentation.GetActiveExtenders<IAccountingExtender>().FirstOrDefault<IAccountingExtender>();
          if (_accountingExtender != null)
            _accountingExtender.PropertyChanged += new PropertyChangedEventHandler(AccountingExtender_PropertyChanged);
        }
        return _accountingExtender;
      }
    }

    /// <summary>Ermittelt einen lesbaren Schlüssel dieses Dekorators.</summary>
    public string Key => "ProgramPart.CompanyControlProcess";

    /// <summary>
    /// Ermittelt den Type der dazugehörigen SmartPart anhand der View
    /// </summary>
    public Type SmartPartType => TypeCatalog.GetRegisteredType("Torderel.PeldeRel.DocTrayPlugIn.Presentation.Company.Extender.ControlProcessView");

    /// <summary>
    /// Setzt und liefert den Schlüssel der Detailmaske-Varianten-Datei
    /// </summary>
    public string MaskConfigurationKey
    {
      get
      {
        // A fixed key; the setter ignores any value assigned.
        return "D35204DC-FE7E-4378-9F1F-9D72E282BB8D";
      }
      set
      {
      }
    }

    /// <summary>Erstellt die neuen, aktuellen Indexdaten.</summary>
    public void CreateNewIndexData()
    {
      using (Tracer.TraceMethod(Globals.TraceCategory, this))
      {
        // Clears every step ever created, not only the shown ones, so steps trimmed earlier hold
        // no values from the previous document.
        foreach (IInvoiceControlStep createdInvoiceControlStep in (IEnumerable<IInvoiceControlStep>) CreatedInvoiceControlSteps)
        {
          createdInvoiceControlStep.SelectedControlUser = null;
          createdInvoiceControlStep.StepChecked = false;
          createdInvoiceControlStep.ArchiveInfo = null;
        }
      }
    }

    /// <summary>Liefert die zu speichernden Indexdaten.</summary>
    /// <returns>Indexdictionary</returns>
    public IDictionary<string, string> StoreIndexData()
    {
      using (Tracer.TraceMethod(Globals.TraceCategory, this))
      {
        Dictionary<string, string> dictionary = new Dictionary<string, string>();
        // Keys end in the 1-based position, for example the second step gives
        // "AccountingView.InvoiceStep_User2". StepChecked is stored as "True" or "False", which
        // bool.TryParse in RestoreIndexData reads back.
        for (int index = 0; index < InvoiceControlSteps.Count; ++index)
        {
          dictionary.Add("AccountingView.InvoiceStep_User" + (index + 1).ToString(CultureInfo.InvariantCulture), InvoiceControlSteps[index].SelectedControlUser);
          dictionary.Add("AccountingView.InvoiceStep_Check" + (index + 1).ToString(CultureInfo.InvariantCulture), InvoiceControlSteps[index].StepChecked.ToString());
          dictionary.Add("AccountingView.InvoiceStep_Name" + (index + 1).ToString(CultureInfo.InvariantCulture), InvoiceControlSteps[index].ArchiveInfo);
        }
        return (IDictionary<string, string>) dictionary;
      }
    }

    /// <summary>
    /// Wird vor der Wiederherstellung eines Standes aufgerufen.
    /// </summary>
    public void PrepareRestoreIndexData()
    {
    }

    /// <summary>Zeigt einen speicherbaren Indexstand dar.</summary>
    public void RestoreIndexData(IDictionary<string, string> indexData)
    {
      using (Tracer.TraceMethod(Globals.TraceCategory, this, new object[1]
      {
        indexData
      }))
      {
        // Values are applied only to steps that already exist, so the steps must be built before a
        // restore.
        foreach (string key in (IEnumerable<string>) indexData.Keys)
        {
          if (key.StartsWith("AccountingView.InvoiceStep_Check"))
          {
            // The step number is taken from the last character of the key only, so
            // "InvoiceStep_Check3" maps to index 2.
            int index = int.Parse(key.Substring(key.Length - 1, 1)) - 1;
            bool result;
            if (bool.TryParse(indexData[key], out result) && InvoiceControlSteps.Count > index)
              InvoiceControlSteps.ElementAt<IInvoiceControlStep>(index).StepChecked = result;
          }
          else if (key.StartsWith("AccountingView.InvoiceStep_User"))
          {
            int index = int.Parse(key.Substring(key.Length - 1, 1)) - 1;
            // An empty or null stored user leaves the step's current user unchanged.
            if (!string.IsNullOrEmpty(indexData[key]) && InvoiceControlSteps.Count > index)
              InvoiceControlSteps.ElementAt<IInvoiceControlStep>(index).SelectedControlUser = indexData[key];
          }
          else if (key.StartsWith("AccountingView.InvoiceStep_Name"))
          {
            int index = int.Parse(key.Substring(key.Length - 1, 1)) - 1;
            // The archive name is copied even when it is null or empty.
            if (InvoiceControlSteps.Count > index)
              InvoiceControlSteps.ElementAt<IInvoiceControlStep>(index).ArchiveInfo = indexData[key];
          }
        }
      }
    }

    /// <summary>Finishes the restore index data.</summary>
    public void FinishRestoreIndexData()
    {
    }

    public IDictionary<string, string> GetArchiveData()
    {
      using (Tracer.TraceMethod(Globals.TraceCategory, this))
      {
        Dictionary<string, string> dictionary = new Dictionary<string, string>();
        // Archive keys use the 1-based step number. A checked step adds P{n}_CHECK with "1", and
        // an unchecked step adds no check key at all.
        for (int index = 0; index < InvoiceControlSteps.Count; ++index)
        {
          if (InvoiceControlSteps[index].StepChecked)
            dictionary.Add(string.Format("P{0}_CHECK", index + 1), "1");
          if (InvoiceControlSteps[index].SelectedControlUser != null)
          {
            // The user ID is turned into the DMS user's long name; if no user with that ID exists,
            // no P{n}_BEZ entry is written.
            IBenutzer benutzer = CompanyMaskPresentation.DmsUsers.FirstOrDefault<IBenutzer>(e => e.ID == InvoiceControlSteps[index].SelectedControlUser);
            if (benutzer != null)
              dictionary.Add(string.Format("P{0}_BEZ", index + 1), benutzer.Longname);
          }
          if (InvoiceControlSteps[index].ArchiveInfo != null)
            dictionary.Add(string.Format("P{0}_NAME", index + 1), InvoiceControlSteps[index].ArchiveInfo);
        }
        return (IDictionary<string, string>) dictionary;
      }
    }

    /// <summary>
    /// Validates this program part against the fixed mask configuration key, with
    /// ConfirmConfigurationValue as the callback.
    /// </summary>
    public IValidationResultCollection Validate()
    {
      using (Tracer.TraceMethod(Globals.TraceCategory, this))
        return Validate("ProgramPart.CompanyControlProcess", MaskConfigurationKey, new ConfirmConfigurationValue(ConfirmConfigurationValue), "Torderel.PeldeRel.DocTrayPlugIn.Workflow.Company.Extender.ControlProcessExtender");
    }

    public bool Save(Guid documentGuid)
    {
      // Nothing is persisted here and success is always reported; the step values leave through
      // StoreIndexData and GetArchiveData.
      return true;
    }

    /// <summary>Setzt die Konfiguration und die Sichtbarkeit.</summary>
    public void DetermineConfigurationAndVisibility()
    {
    }

    public bool ConfirmConfigurationValue(
      string controlName,
      ConfiguredProperty configuredProperty,
      bool preferredValue)
    {
      // Every configured value is accepted unchanged.
      return preferredValue;
    }

    /// <summary>Überstimmt IValidatable.ConfirmMessageDisplay.</summary>
    /// <param name="messageObject">The message object (nicht relevant) which should be authorized.</param>
    /// <returns>returns allways true</returns>
    public bool ConfirmMessageDisplay(IMessageObject messageObject)
    {
      return true;
    }

    public bool CanExtend(object extendee, IExtenderContext extenderContext)
    {
      // Accepts every extendee.
      return true;
    }

    public bool IsActive
    {
      // Follows Visible, which RefreshInvoiceProcess sets from the selected Bereich; the setter
      // ignores the value.
      get
      {
        return this.Visible;
      }
      set
      {
      }
    }

    private void RefreshResponsible()
    {
      // Walks the steps in order: checked steps and steps without a user are set not responsible,
      // and the first unchecked step with a user becomes responsible, after which the loop stops.
      // With steps [checked/A, open/B, open/C], step 1 is false, step 2 is true and step 3 is left
      // as it was.
      foreach (IInvoiceControlStep invoiceControlStep in (IEnumerable<IInvoiceControlStep>) InvoiceControlSteps)
      {
        if (invoiceControlStep.StepChecked || invoiceControlStep.SelectedControlUser == null)
          invoiceControlStep.SetResponsible = false;
        else
        {
          invoiceControlStep.SetResponsible = true;
          break;
        }
      }
    }

    /// <summary>
    /// Stellt den korrekten Prüfungsprozess anhand der Mandanteneigenschaften ein
    /// </summary>
    private bool RefreshInvoiceProcess()
    {
      bool rebuildSteps = false;
      bool processChanged = false;
      // The visibility and process name from before the refresh are kept, so the method can tell
      // whether either changed.
      bool visible = Visible;
      // Starts empty when no process is active yet, so the first process found always counts as a
      // change.
      string previousProcessName = string.Empty;
      if (ActiveInvoiceProcess != null)
        previousProcessName = ActiveInvoiceProcess.Name;
      IDictionary<string, string> processRelevantData = GetInvoiceProcessRelevantData();
      ActiveInvoiceProcess = CompanyConfigurationManager.GetActiveProcess(processRelevantData);
      // The extender is visible only while a Bereich is selected. bereichSelected repeats this test and
      // later decides whether reviewers are kept.
      Visible = this.CompanyMaskPresentation.SelectedBereich != null;
      bool bereichSelected = this.CompanyMaskPresentation.SelectedBereich != null;
      if (visible != Visible)
        rebuildSteps = true;
      MultipleInvoiceProcessesAvailable = CompanyConfigurationManager.GetInvoiceProcessCount() > 1;
      // A change of process name marks both a rebuild and a changed process; only the latter is
      // returned to the caller.
      if (previousProcessName != ActiveInvoiceProcess.Name)
      {
        ActiveInvoiceProcessName = ActiveInvoiceProcess.IsDefault ? "Standard" : ActiveInvoiceProcess.Name;
        rebuildSteps = true;
        processChanged = true;
      }
      if (rebuildSteps)
      {
        // When the steps are about to be rebuilt while a Bereich is selected and any step is
        // already checked, message DKO10043 is shown before the check marks are cleared.
        if (InvoiceControlSteps.Any<IInvoiceControlStep>(step => step.StepChecked) & bereichSelected)
          MessageManager.Show(workItem, "DKO10043");
        // Reviewers are kept while a Bereich is selected and cleared when there is none.
        InitializeInvoiceControlSteps(bereichSelected);
        FirePropertyChanged(nameof (InvoiceControlSteps));
      }
      // Returns true only when the process itself changed, not when only the visibility changed.
      return processChanged;
    }

    /// <summary>
    /// Initialisierung der BelegpruefungsProzess abhaengig von BetragAnzahl der Buchhungsschritte und
    /// EingabeSchritte
    /// </summary>
    private void InitializeInvoiceControlSteps(bool keepControlUsers)
    {
      // The panels are configured first, then every step in the list is reset, and the count trim
      // runs last.
      int requiredStepCount = GetRequiredStepCount();
      ConfigureInvoiceControlSteps(requiredStepCount);
      foreach (IInvoiceControlStep invoiceControlStep in (IEnumerable<IInvoiceControlStep>) InvoiceControlSteps)
      {
        // Check marks and archive names are always reset; the chosen reviewer survives only when
        // keepControlUsers is true.
        if (!keepControlUsers)
          invoiceControlStep.SelectedControlUser = null;
        invoiceControlStep.StepChecked = false;
        invoiceControlStep.ArchiveInfo = null;
      }
      RefreshInvoiceControlSteps(requiredStepCount);
    }

    /// <summary>
    /// Konfiguriert die Schritte des aktiven Prüfungsprozesses
    /// </summary>
    /// <param name="count">Anzahl der angezeigten InvoiceSteps</param>
    private void ConfigureInvoiceControlSteps(int count)
    {
      using (Tracer.TraceMethod(Globals.TraceCategory, this))
      {
        // More required steps than the process defines is a configuration error and throws; this
        // also applies when the extra amount step has no definition of its own.
        if (count > ActiveInvoiceProcess.StepDefinitions.Count)
          throw new ControlProcessException("Bitte überprüfen Sie die Konfiguration des Prüfungsprozesses");
        // At most five panels exist. Each panel n uses StepDefinitions[n-1].Title plus a colon,
        // and a count above five configures only the first five.
        if (count > 0)
        {
          string caption = ActiveInvoiceProcess.StepDefinitions[0].Title + ":";
          ConfigureStep("panelControlStep1", caption, 1);
        }
        if (count > 1)
        {
          string caption = ActiveInvoiceProcess.StepDefinitions[1].Title + ":";
          ConfigureStep("panelControlStep2", caption, 2);
        }
        if (count > 2)
        {
          string caption = ActiveInvoiceProcess.StepDefinitions[2].Title + ":";
          ConfigureStep("panelControlStep3", caption, 3);
        }
        if (count > 3)
        {
          string caption = ActiveInvoiceProcess.StepDefinitions[3].Title + ":";
          ConfigureStep("panelControlStep4", caption, 4);
        }
        if (count <= 4)
          return;
        string caption1 = ActiveInvoiceProcess.StepDefinitions[4].Title + ":";
        ConfigureStep("panelControlStep5", caption1, 5);
      }
    }

    /// <summary>InvoiceControlSteps aktualisieren</summary>
    /// <param name="requiredStepCount">Anzahl der angezeigten InvoiceSteps</param>
    private void RefreshInvoiceControlSteps(int requiredStepCount)
    {
      bool stepsChanged = false;
      // Extra steps are removed from the end, which keeps the remaining steps in step-number
      // order. For example, 3 shown steps and a required count of 2 removes step 3.
      int surplusStepCount = InvoiceControlSteps.Count - requiredStepCount;
      if (surplusStepCount > 0)
      {
        for (int index = 0; index < surplusStepCount; ++index)
        {
          InvoiceControlSteps.RemoveAt(InvoiceControlSteps.Count - 1);
          stepsChanged = true;
        }
      }
      // Missing steps are re-added through ConfigureInvoiceControlSteps, which reuses the cached
      // step objects with their values.
      if (InvoiceControlSteps.Count < requiredStepCount)
      {
        ConfigureInvoiceControlSteps(requiredStepCount);
        stepsChanged = true;
      }
      // The change notification is raised only when the list was actually trimmed or refilled.
      if (!stepsChanged)
        return;
      FirePropertyChanged(nameof (InvoiceControlSteps));
    }

    /// <summary>
    /// Berechnet Anzahl der anzuzeigenden Buchungsschritte aufgrund des aktuellen Betrags
    /// </summary>
    private int GetRequiredStepCount()
    {
      float amountAdditionalCheck = ActiveInvoiceProcess.AmountAdditionalCheck;
      int stepCount = ActiveInvoiceProcess.InvoiceStepCount;
      // The amount stays null when there is no accounting extender or no amount.
      double? invoiceAmount = new double?();
      if (this.AccountingExtender != null && this.AccountingExtender.InvoiceAmount.HasValue)
        invoiceAmount = new double?(this.AccountingExtender.InvoiceAmount.Value);
      // A threshold of -1 or less turns the extra step off. With InvoiceStepCount 2 and a
      // threshold of 5000, an amount of 7500 gives 3 steps, while 4999.99 or a missing amount
      // gives 2.
      if (invoiceAmount.HasValue && amountAdditionalCheck > -1.0 && invoiceAmount.Value >= amountAdditionalCheck)
        ++stepCount;
      return stepCount;
    }

    private void ConfigureStep(string key, string caption, int number)
    {
      // The step for a panel key is reused if it was created before, so its handler is attached
      // only once.
      IInvoiceControlStep controlStep = CreatedInvoiceControlSteps.FirstOrDefault<IInvoiceControlStep>(s => s.Key == key);
      if (controlStep == null)
      {
        // A new step is given the shown list and subscribed to ControlStep_PropertyChanged; its
        // Key is set further down, so later lookups by key find it.
        controlStep = new InvoiceControlStep(this.workItem, CompanyMaskPresentation, InvoiceControlSteps);
        controlStep.PropertyChanged += new PropertyChangedEventHandler(ControlStep_PropertyChanged);
        CreatedInvoiceControlSteps.Add(controlStep);
      }
      // A step is appended to the end, so calling ConfigureStep in panel order 1 to 5 keeps the
      // list in step-number order.
      if (!InvoiceControlSteps.Contains(controlStep))
        InvoiceControlSteps.Add(controlStep);
      // These are set on every call, so a reused step picks up the current process, caption and
      // number.
      controlStep.ActiveInvoiceProcess = ActiveInvoiceProcess;
      controlStep.Key = key;
      controlStep.Caption = caption;
      controlStep.Number = number;
    }

    /// <summary>
    /// Erfasst alle belegbezogenen Informationen, welche zur automatischen Ermittlung des aktuellen Belegprüfungsprozesses erforderlich sind
    /// </summary>
    private IDictionary<string, string> GetInvoiceProcessRelevantData()
    {
      Dictionary<string, string> dictionary = new Dictionary<string, string>();
      if (this.AccountingExtender != null && this.AccountingExtender.InvoiceAmount.HasValue)
      {
        // The amount is written with two decimals in German format and no grouping, for example
        // 1234.5 becomes "1234,50".
        CultureInfo germanCulture = CultureInfo.CreateSpecificCulture("de-DE");
        dictionary.Add("RE_UMSATZ", this.AccountingExtender.InvoiceAmount.Value.ToString("F2", germanCulture));
      }
      // Each key is added only when its value is present, so the process selection sees a missing
      // key rather than an empty value.
      if (this.AccountingExtender != null && this.AccountingExtender.SelectedImpersonalAccount != null)
        dictionary.Add("SACHKONTO_NR", this.AccountingExtender.SelectedImpersonalAccount);
      if (this.AccountingExtender != null && this.AccountingExtender.SelectedCostCenter != null)
        dictionary.Add("KOST1_NR", this.AccountingExtender.SelectedCostCenter);
      if (this.AccountingExtender != null && this.AccountingExtender.SelectedCostUnit != null)
        dictionary.Add("KOST2_NR", this.AccountingExtender.SelectedCostUnit);
      if (this.CompanyMaskPresentation.SelectedCompany != null)
      {
        // The company is matched by Number, and both its number and its description are passed on.
        IMandant mandant = this.CompanyMaskPresentation.Companies.FirstOrDefault<IMandant>(c => c.Number == this.CompanyMaskPresentation.SelectedCompany);
        if (mandant != null)
        {
          dictionary.Add("MANDANT_NR", mandant.Number);
          dictionary.Add("MANDANT_BEZ", mandant.Description);
        }
      }
      if (this.CompanyMaskPresentation.SelectedBusinessPartner != null)
      {
        // The partner is matched by ID, but its Number and Description are what get passed on.
        IBusinessPartner businessPartner = this.CompanyMaskPresentation.BusinessPartners.FirstOrDefault<Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Data.Dms.IDmsBaseField>(c => c.ID == this.CompanyMaskPresentation.SelectedBusinessPartner) as IBusinessPartner;
        if (businessPartner != null)
        {
          dictionary.Add("DEBKRED_NR", ((Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Data.Dms.IDmsBaseField) businessPartner).Number);
          dictionary.Add("DEBKRED_BEZ", ((Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Data.Dms.IDmsBaseField) businessPartner).Description);
        }
      }
      if (this.CompanyMaskPresentation.SelectedBereich != null)
      {
        // For Bereich and Ordner the description of the selected entry is passed on, not its ID.
        IBereich bereich = this.CompanyMaskPresentation.Bereich.FirstOrDefault<IBereich>(b => b.ID == this.CompanyMaskPresentation.SelectedBereich);
        if (bereich != null)
          dictionary.Add("ARP_BEREICH_BEZ", bereich.Description);
      }
      if (this.CompanyMaskPresentation.SelectedOrdner != null)
      {
        IOrdner ordner = this.CompanyMaskPresentation.Ordner.FirstOrDefault<IOrdner>(o => o.ID == this.CompanyMaskPresentation.SelectedOrdner);
        if (ordner != null)
          dictionary.Add("ARP_ORDNER_BEZ", ordner.Description);
      }
      // For the register the selected ID itself is passed on, and only when that ID exists in the
      // register list.
      if (this.CompanyMaskPresentation.SelectedRegister != null && this.CompanyMaskPresentation.Register.FirstOrDefault<IRegister>(r => r.ID == this.CompanyMaskPresentation.SelectedRegister) != null)
        dictionary.Add("ARP_REGISTER_BEZ", this.CompanyMaskPresentation.SelectedRegister);
      return (IDictionary<string, string>) dictionary;
    }

    /// <summary>
    /// Runs on the UI thread before index data is copied to another document, and removes this
    /// extender's step fields from the data being copied.
    /// </summary>
    [EventSubscription("Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Globals.EventKeys.BeforeCopyIndexData", ThreadOption.UserInterface)]
    public void CompanyMaskPresentation_BeforeCopyIndexData(
      object sender,
      DataEventArgs<IDictionary<string, string>> e)
    {
      List<string> stringList = new List<string>();
      stringList.AddRange(GetStepFieldNames());
      // Only keys actually present are removed; all other index data is copied unchanged.
      foreach (string str in stringList.Where<string>(field => e.Data.ContainsKey(field)))
        e.Data.Remove(str);
    }

    private IEnumerable<string> GetStepFieldNames()
    {
      List<string> stepFields = new List<string>();
      // Check and name keys are always dropped for each shown step, while the user key is dropped
      // only when its panel is configured as not sticky.
      if (InvoiceControlSteps == null)
        return stepFields;
      for (int i = 0; i < InvoiceControlSteps.Count; ++i)
      {
        stepFields.Add("AccountingView.InvoiceStep_Check" + (i + 1));
        stepFields.Add("AccountingView.InvoiceStep_Name" + (i + 1));
        AddNotStickiesOfStepUser(ref stepFields, i);
      }
      return stepFields;
    }

    private void AddNotStickiesOfStepUser(ref List<string> stepFields, int i)
    {
      // Reads the same mask configuration as MaskConfigurationKey. Without a configuration or its
      // control settings, no user keys are added, so every reviewer would be copied.
      IAvailableMaskConfiguration configuration = MaskConfigurationManager.GetConfiguration("ProgramPart.CompanyControlProcess", "D35204DC-FE7E-4378-9F1F-9D72E282BB8D");
      if (configuration == null || configuration.ControlConfiguration == null)
        return;
      ICollection<IMaskControlConfiguration> collection = configuration.ControlConfiguration.Values;
      // Each non-sticky control bound to panelControlStep{i+1} adds the key
      // "AccountingView.InvoiceStep_User{i+1}", so a sticky panel keeps its reviewer across the
      // copy.
      stepFields.AddRange(collection.Where<IMaskControlConfiguration>(control => !control.Sticky && control.AssociatedControl == "panelControlStep" + (i + 1)).Select<IMaskControlConfiguration, string>(control => "AccountingView.InvoiceStep_User" + (i + 1)));
    }
  }
}
