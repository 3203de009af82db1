/*
 * Shows a fixed progress window for a print or image-conversion run, driven by the caller on the
 * UI thread. The caller creates it with a ProgressType and optionally a document count, shows it,
 * then calls ReportProgress again and again. Each call stores the percentage, rewrites the action
 * label through UpdateView and pumps the message loop with Application.DoEvents, so the window
 * repaints while the caller keeps working. The percentages 75, 85, 95, 99 and 100 switch the label
 * to phase texts, and exactly 100 closes the form. FormClosing refuses to close while the bar is
 * below 100, so the window cannot be dismissed early.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace PeldeRel.Custom.Vorgangsmappe
{
  /// <summary>
  /// Fenster für Anzeige des Druckfortschritts/Konvertierungsfortschritts
  /// </summary>
  public class FrmProgress : Form
  {
    /// <summary>
    /// Containerobjekt für DIsposable-Objekte in der Klasse 
    /// </summary>
    private IContainer components;
    /// <summary>
    /// Hinweistext im UI mit allgemeinen Informationen (oben in der Masks)
    /// </summary>
    private Label _lblTextHint;
    /// <summary>
    /// Standardhinweistext im UI mit Beschreibung zum Fortschrittsbalken
    /// </summary>
    private Label _lblTextProgress;
    /// <summary>
    /// Fortschrittsbalken für Konvertierungs- und Druckfortschritt im UI im unteren Bereich
    /// </summary>
    private ProgressBar _progressBar;
    /// <summary>
    /// Zusatzinformationsbereich im UI für aktuelle Behandlungsmeldung
    /// </summary>
    private Label _lblAction;
    /// <summary>
    /// optionales Informations-Label für spezielle Warnmeldungen im UI
    /// </summary>
    private Label _lblImportant;
    /// <summary>Enum Druck oder Konvertierung</summary>
    private ProgressType _progressType;

    /// <summary>
    /// Anzahl Dokumente, die zu konvertieren sind - muss vor der Benutzung gesetzt werden
    /// </summary>
    private int _documentsToConvert;

    /// <summary>
    /// Aktuell zu berarbeitendes Dokument
    /// </summary>
    private int _currentDocument;

    /// <summary>
    /// Standardkonstruktor ohne dokumentabhängige Fortschrittanzeige
    /// </summary>
    public FrmProgress(ProgressType progressType)
      : this(progressType, 0)
    {
    }

    /// <summary>
    /// Konstruktor mit Anzahl der zu verarbeitenden Dokumente
    /// konfiguriert auch die Fortschrittsberechnung
    /// </summary>
    public FrmProgress(ProgressType progressType, int documentCount)
    {
      // The fields are set before InitializeComponent; a count of 0 makes ReportProgress throw
      // until DocumentCount is assigned.
      _progressType = progressType;
      _documentsToConvert = documentCount;
      _currentDocument = 0;

      InitializeComponent();

      // Must run after InitializeComponent, because it rewrites the designer texts of the hint
      // label and the window title.
      SetUiHintText();

      // Lets pending window messages run so the form can paint before the caller starts its
      // blocking work.
      Application.DoEvents();
    }

    /// <summary>
    /// Anzahl zu konvertierender bzw. zu druckender Dokumente
    /// muss nach dem Start des Dialogs einmal übergeben werden
    /// wird nach erfolgreicher Initialisierung nicht mehr neu gesetzt
    /// </summary>
    public int DocumentCount
    {
      get
      {
        // A count of 0 or below is reported as -1 instead of the raw value.
        if (_documentsToConvert > 0)
        {
          return _documentsToConvert;
        }
        else
        {
          return -1;
        }
      }

      set
      {
        // The count can be replaced only while no progress of 1 or more was reported, or while it
        // is still 0; later assignments are silently ignored, so the scale cannot change mid-run.
        if ((_reportedProgress < 1) || (_documentsToConvert == 0))
          _documentsToConvert = value;
      }

    }

    /// <summary>
    /// Ergebnis für den Fortschritt bestimmter Prozentfortschritt
    /// siehe ReportProgressFct
    /// </summary>
    private int _reportedProgress;

    /// <summary>
    /// 1. ersten Durchlauf markieren
    /// </summary>
    private bool _firstRun = true;

    /// <summary>
    /// Stateless-Fortschrittsberechnung - errechnet aus Anzahl Dokumente, momentan bearbeitetem Dokument den Wert für den Fortschrittsbalken
    /// </summary>
    /// <param name="value">
    /// Wert 1..anzahl Dokumente, muss bekannt sein (siehe hierzu DocumentCount)
    /// </param>
    public void ReportProgress(int value)
    {
      // Passes true, so the value is taken as a ready percentage and not as a document number.
      ReportProgress(value, true);
    }

    /// <summary>
    /// Stateless-Fortschrittsberechnung - errechnet aus Anzahl Dokumente, momentan bearbeitetem Dokument den Wert für den Fortschrittsbalken
    /// </summary>
    /// <param name="value">
    /// Wert 1..anzahl Dokumente
    /// </param>
    /// <param name="fixedPercentage">
    /// Der Fortschrittswert ist kein absoluter Wert (1..n), sondern ist schon auf Basis der Dokumentenanzahl 
    /// von außen ausberechnet
    /// </param>
    public void ReportProgress(int value, bool fixedPercentage)
    {
      // Both branches need a positive count, so the exception below is thrown even though the
      // fixed-percentage branch never uses the count.
      if (_documentsToConvert > 0)
      {
        if (fixedPercentage)
        {
          _reportedProgress = value;
          _currentDocument = value;
        }
        else
        {
          // Scales a document number to the range up to ProgressValue.Convert: value divided by
          // (count / ProgressValue.Convert), rounded by Convert.ToInt32. With 4 documents,
          // document 2 yields half of ProgressValue.Convert and document 4 yields all of it;
          // _currentDocument keeps the raw number for the label.
          _reportedProgress = Convert.ToInt32(value / ((_documentsToConvert / Convert.ToDouble(ProgressValue.Convert))));
          _currentDocument = value;
        }

        // UpdateView must run before Close, because it sets the bar to 100, which
        // FrmProgress_FormClosing checks before it lets the form close.
        UpdateView();

        // Only an exact 100 closes the window; any other final value leaves it open.
        if (_reportedProgress == 100)
        {
          Close();
        }
      }
      else
      {
        throw new Exception("No quantity of documents to convert are set\nKeine Anzahl an zu konvertierenden Dokumenten gesetzt");
      }
    }

    /// <summary>
    /// Aktualisierung des Ladebalkens im UI
    /// </summary>
    private void UpdateView()
    {
      // Exact equality picks the phase text, so a value such as 76 falls through to the
      // per-document text.
      if (_reportedProgress == 75)
      {
        _lblAction.Text = @"Dokumente werden zusammengeführt";
      }
      else if (_reportedProgress == 85)
      {
        _lblAction.Text = @"Temporäre Dateien werden entfernt";
      }
      else if (_reportedProgress == 95)
      {
        // At 95 the text depends on ProgressType: printers for Print, provision for the conversion
        // types.
        _lblAction.Text = SetUiActionTextForPrintingOrConverting();
      }
      else if (_reportedProgress == 99 || _reportedProgress == 100)
      {
        _lblAction.Text = @"Alle Vorgänge abgeschlossen";
        // Keeps the final text on screen for half a second; this blocks the UI thread.
        System.Threading.Thread.Sleep(500);
      }
      else
      {
        // For example, document 2 of 5 while printing reads "Dokument 2 von 5 wird für den Druck
        // vorbereitet".
        _lblAction.Text = string.Format("Dokument {0} von {1} wird {2}", _currentDocument, _documentsToConvert, SetUiActionTextForPrintingOrConverting());
      }

      // The bar keeps the ProgressBar default range of 0 to 100, so a value outside it throws
      // ArgumentOutOfRangeException.
      _progressBar.Value = _reportedProgress;

      Application.DoEvents();

      // Reapplies the wait cursor after the message processing above.
      Cursor.Current = Cursors.WaitCursor;
    }

    /// <summary>
    /// Aktivierungshandling - Gestoppten Progress auswerten, Dialog in den Vordergrund holen
    /// </summary>
    private void FrmProgressActivated(object sender, EventArgs e)
    {
      // Only the first activation raises the window and sets the wait cursor; later activations do
      // nothing.
      if (_firstRun)
      {
        BringToFront();
        Focus();

        Cursor.Current = Cursors.WaitCursor;

        _firstRun = false;
      }
    }

    private void FrmProgress_FormClosing(object sender, FormClosingEventArgs e)
    {
      // Cancels every close, including the user's, until the bar reaches 100.
      if (_progressBar.Value < 100)
      {
        e.Cancel = true;
        _lblImportant.Text = @"Ein Abbruch wird nicht unterstützt, bitte warten Sie bis der Vorgang abgeschlossen ist.";
        Application.DoEvents();
      }

      // Runs whether or not the close was cancelled.
      Cursor.Current = Cursors.Default;
    }

    private void SetUiHintText()
    {
      // Rewrites the print wording of the designer texts for the conversion types; Print keeps
      // them unchanged.
      if (_progressType == ProgressType.TiffConvert || _progressType == ProgressType.JpegConvert)
      {
        _lblTextHint.Text = _lblTextHint.Text.Replace("gedruckt", "konvertiert");
        Text = Text.Replace("Druck", "Konvertierungs");
      }
    }

    private string SetUiActionTextForPrintingOrConverting()
    {
      // From 95 on, a full phase sentence is returned; below that, a verb phrase that fills the
      // per-document format in UpdateView.
      if (_reportedProgress >= 95)
      {
        if (_progressType == ProgressType.Print)
          return @"Dokumente werden an Drucker übermittelt";
        else
          return @"Dokument wird bereitgestellt";
      }

      if (_progressType == ProgressType.JpegConvert || _progressType == ProgressType.TiffConvert)
      {
        return @"konvertiert";
      }
      else
      {
        return @"für den Druck vorbereitet";
      }
    }

    private void DummyProgress()
    {
      // Simulates a whole run: the count is set to 100 so ReportProgress does not throw, each step
      // waits 100 ms, and the step with i = 100 closes the form through ReportProgress.
      _lblAction.Text = @"100";
      _documentsToConvert = 100;

      for (int i = 0; i <= 100; i++)
      {
        _progressBar.Value = i;

        ReportProgress(i);

        System.Threading.Thread.Sleep(100);
        Application.DoEvents();
      }
    }

    /// <summary>
    /// Protected Dispose
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Designer components are disposed only on an explicit Dispose, not from the finalizer.
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmProgress));
      _lblTextHint = new System.Windows.Forms.Label();
      _lblTextProgress = new System.Windows.Forms.Label();
      _progressBar = new System.Windows.Forms.ProgressBar();
      _lblAction = new System.Windows.Forms.Label();
      _lblImportant = new System.Windows.Forms.Label();
      SuspendLayout();
      // 
      // _lblTextHint
      // 
      _lblTextHint.AutoSize = true;
      _lblTextHint.Location = new System.Drawing.Point(50, 50);
      _lblTextHint.Name = "_lblTextHint";
      _lblTextHint.Size = new System.Drawing.Size(344, 26);
      _lblTextHint.TabIndex = 0;
      _lblTextHint.Text = "Die Dokumente werden gerade gedruckt. Dieser Prozess kann je nach \r\nDokumentgröße und -anzahl mehrere Minuten in Anspruch nehmen.";
      _lblTextHint.UseWaitCursor = true;
      // 
      // _lblTextProgress
      // 
      _lblTextProgress.AutoSize = true;
      _lblTextProgress.Location = new System.Drawing.Point(50, 100);
      _lblTextProgress.Name = "_lblTextProgress";
      _lblTextProgress.Size = new System.Drawing.Size(56, 13);
      _lblTextProgress.TabIndex = 1;
      _lblTextProgress.Text = "Fortschritt:";
      _lblTextProgress.UseWaitCursor = true;
      // 
      // _progressBar
      // 
      _progressBar.Location = new System.Drawing.Point(50, 120);
      _progressBar.Name = "_progressBar";
      _progressBar.Size = new System.Drawing.Size(450, 25);
      _progressBar.TabIndex = 2;
      _progressBar.UseWaitCursor = true;
      // 
      // _lblAction
      // 
      _lblAction.AutoSize = true;
      _lblAction.Location = new System.Drawing.Point(50, 152);
      _lblAction.Name = "_lblAction";
      _lblAction.Size = new System.Drawing.Size(16, 13);
      _lblAction.TabIndex = 3;
      _lblAction.Text = "...";
      _lblAction.UseWaitCursor = true;
      // 
      // _lblImportant
      // 
      _lblImportant.AutoSize = true;
      _lblImportant.BackColor = System.Drawing.SystemColors.Info;
      _lblImportant.ForeColor = System.Drawing.SystemColors.InfoText;
      _lblImportant.Location = new System.Drawing.Point(50, 175);
      _lblImportant.Name = "_lblImportant";
      _lblImportant.Size = new System.Drawing.Size(0, 13);
      _lblImportant.TabIndex = 4;
      _lblImportant.UseWaitCursor = true;
      // 
      // FrmProgress
      // 
      AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      ClientSize = new System.Drawing.Size(544, 237);
      Controls.Add(_lblImportant);
      Controls.Add(_lblAction);
      Controls.Add(_progressBar);
      Controls.Add(_lblTextProgress);
      Controls.Add(_lblTextHint);
      FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      MaximizeBox = false;
      MinimizeBox = false;
      Name = "FrmProgress";
      SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
      StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      Text = @"Druckfortschrittsanzeige";
      UseWaitCursor = true;
      Activated += new System.EventHandler(FrmProgressActivated);
      FormClosing += new System.Windows.Forms.FormClosingEventHandler(FrmProgress_FormClosing);
      ResumeLayout(false);
      PerformLayout();

    }
    #endregion
  }
}
