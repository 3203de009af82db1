/*
 * Drives the dialog that turns the document nodes of the main form's tree into PDF or TIF output,
 * merged into one file or saved as one file per document, or prints them. The constructor starts a
 * converter host and gets a remote IConverter proxy for it. Every converter or print call then
 * goes through RunBackgroundWorker, which starts the one shared BackgroundWorker and pumps the
 * message loop until it finishes, so calls run one after another and their results pass through
 * the serviceResult and resultFromBackgroundWorker fields. ButtonOk_Click picks Convert or Print.
 * Convert walks the nodes from GetDocumentNodes, renders each file to a temp file, puts hint pages
 * in place of failures, merges, deletes temp files and reports errors. Print reuses Convert with a
 * temp PDF, sends it to the chosen printer with an optional DEVMODE from
 * OpenPrinterPropertiesDialog, and OnClosed stops the host and frees the unmanaged printer memory.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PeldeRel.ConvertService;
using PeldeRel.ConvertService.PublicInterface;
using PeldeRel.ConvertService.Services;
using Torderel.Framework.RemoteServiceModel;
using Torderel.PDFToolsSDK.PDFDocument;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using Torderel.Framework.WorkItemModel;
using System.Text;
using System.ComponentModel;
using System.Threading;

namespace PeldeRel.Custom.Vorgangsmappe
{
  public partial class FrmPrint : Form
  {
    /// <summary>
    /// Flags for the fMode argument of DocumentProperties; OpenPrinterPropertiesDialog combines all
    /// three so the driver shows its dialog, reads the input buffer and writes its result into the
    /// output buffer.
    /// </summary>
    private const int DM_PROMPT = 4;
    private const int DM_OUT_BUFFER = 2;
    private const int DM_IN_BUFFER = 8;

    /// <summary>
    /// Unmanaged printer state shared by OpenPrinterPropertiesDialog, PrintByLocalPrinter and
    /// CleanUpHdevModeSettings: hDevMode is the global handle from PrinterSettings.GetHdevmode,
    /// pDevMode is its locked pointer, and devModeData is the buffer the driver dialog fills and
    /// the print job later receives. CleanUpHdevModeSettings releases all three when the form
    /// closes.
    /// </summary>
    private IntPtr hDevMode;
    private IntPtr devModeData;
    private IntPtr pDevMode;

    /// <summary>
    /// arePrinterSettingsSet becomes true only after the driver dialog was confirmed for the
    /// printer stored in printerNameWithDevModeSettings. Choosing another printer in the combo, or
    /// printing on one, clears it, so a DEVMODE is only applied to the printer it was made for.
    /// </summary>
    private bool arePrinterSettingsSet;
    private string printerNameWithDevModeSettings = "";
    private PrinterSettings printerSettings = new PrinterSettings();

    /// <summary>
    /// Called in OpenPrinterPropertiesDialog. First with fMode 0 and no output buffer, where
    /// the return value is taken as the number of bytes to allocate for devModeData, which is
    /// then filled from the locked DEVMODE. Then with the prompt flags to show the driver's
    /// settings dialog, where a return value of 1 means the user confirmed.
    /// </summary>
    [DllImport("winspool.Drv", EntryPoint = "DocumentPropertiesW", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
    private static extern int DocumentProperties(
        IntPtr hwnd,
        IntPtr hPrinter,
        [MarshalAs(UnmanagedType.LPWStr)] string pDeviceName,
        IntPtr pDevModeOutput,
        IntPtr pDevModeInput,
        int fMode);


    /// <summary>
    /// Supplies the printer handle that DocumentProperties needs; OpenPrinterPropertiesDialog
    /// closes it with ClosePrinter before it returns normally.
    /// </summary>
    [DllImport("winspool.drv", EntryPoint = "OpenPrinter")]
    private static extern int OpenPrinter(string pPrinterName, out IntPtr hPrinter, IntPtr pDefault);

    [DllImport("winspool.drv", EntryPoint = "ClosePrinter")]
    private static extern int ClosePrinter(IntPtr phPrinter);

    /// <summary>
    /// GlobalLock, GlobalUnlock and GlobalFree act on the movable global memory that GetHdevmode
    /// returns; CleanUpHdevModeSettings unlocks the handle before freeing it.
    /// </summary>
    [DllImport("kernel32.dll", EntryPoint = "GlobalLock")]
    private static extern IntPtr GlobalLock(IntPtr hMem);

    [DllImport("kernel32.dll", EntryPoint = "GlobalUnlock")]
    private static extern bool GlobalUnlock(IntPtr hMem);

    [DllImport("kernel32.dll", EntryPoint = "GlobalFree")]
    private static extern bool GlobalFree(IntPtr hMem);

    /// <summary>
    /// Created anew for each run in RunActionAndShowProgress. Convert, Print and
    /// PrintByLocalPrinter report progress into it, and OnClosed reports 100 and closes it.
    /// </summary>
    private FrmProgress progressWindow;
    private readonly FrmMain mainForm;

    /// <summary>
    /// hostId names the converter host started in the constructor and stopped in OnClosed, and
    /// convertService is the proxy bound to that host. Both stay null if startup throws, and OK is
    /// then disabled.
    /// </summary>
    private readonly IConverter convertService;
    private readonly string hostId;

    /// <summary>
    /// Files whose names end in one of these are not sent to the converter. Convert puts a hint
    /// page in their place and reports them as unsupported format. IsInFileExtensions tests the
    /// ending without regard to case.
    /// </summary>
    private readonly List<string> NotConvertableExtensions = new List<string>() 
      {
          ".EXE", ".ZIP", ".MDF", ".LDF", ".RAR", ".CONFIG", ".7Z", ".XSL", ".INI",
          ".TMP", ".BND"
      };

    private readonly List<string> ConvertableExtensions = new List<string>() 
      {
          ".ODT", ".ODS", ".ODP", ".CSV", ".TXT", ".DOCM", ".XLSM", ".XML", ".DOC", 
          ".DOCX", ".DOT", ".DOTX", ".RTF", ".OFT", ".XLS", ".XLSX", ".PPT", ".PPTX", 
          ".MSG", ".EML", ".EMF", ".PDF", ".GIF", ".BMP", ".HTM", ".HTML", ".DNOTE", 
          ".TIF", ".TIFF", ".JPG", ".JPEG", ".XPS", ".PNG"
      };

    /// <summary>
    /// Service container from which the constructor gets the host process service and the remote
    /// converter, and from which OnClosed gets the host service again to stop the host.
    /// </summary>
    private readonly WorkItem rootWorkItem;

    /// <summary>
    /// Folder and file name are kept apart for each output box so that single-document mode, which
    /// shows only a folder, can later be switched back to the full file path.
    /// SaveLastUsedOutputsFromUi and checkBoxSingleDocuments_CheckedChanged write these fields, and
    /// RestoreLastUsedOutputsFromUi reads them.
    /// </summary>
    private string lastUsedPdfOutputPath = "";
    private string lastUsedPdfFileName = "";
    private string lastUsedTifOutputPath = "";
    private string lastUsedTifFileName = "";
    /// <summary>
    /// Set once in the constructor when the tree holds no document node;
    /// EnableOkButtonAfterValidPath then returns false whatever else is selected, so OK stays
    /// disabled.
    /// </summary>
    private readonly bool noDocuments;

    /// <summary>
    /// Backgroundworker for the convert/mergetasks
    /// </summary>
    private BackgroundWorker backgroundWorker = new BackgroundWorker();
    /// <summary>
    /// Written by the RunWorkerCompleted handler and read by RunBackgroundWorker once the worker is
    /// no longer busy; it is false whenever the work was cancelled or threw.
    /// </summary>
    private bool resultFromBackgroundWorker;

    /// <summary>
    /// Intervall for the backgroundworker busy loop
    /// </summary>
    private const int sleepTimeForBackgroundWorker = 500;
    /// <summary>
    /// Result of the single converter or print call made in DoWork. It is reset to false at the
    /// start of each run, so an action with no matching branch yields false.
    /// </summary>
    private bool serviceResult;
    /// <summary>
    /// Maps the tree-derived id of each document node to the bookmark object built for it, so that
    /// UpdatePdfBookmarkWithFilePath reaches the same object that sits inside the bookmark tree
    /// passed to the merge.
    /// </summary>
    private Dictionary<string, PdfBookmark> bookmarkIdDictionary = new Dictionary<string, PdfBookmark>();
    /// <summary>
    /// Errorhandling tag
    /// </summary>
    private const string ErrorTag = "[ FEHLER ] ";
    /// <summary>
    /// Configuration key passed to GetLatestPrintServiceLog to find the converter log folder that
    /// the error report points to.
    /// </summary>
    private string compIdDmsPrintService = "K0008042";

    /// <summary>
    ///  Indicates whether PDF bookmarks are to be created.
    /// </summary>
    /// <returns></returns>
    private bool CreateBookmarks
    {
      get
      {
        // Counts only for PDF output, and only when the checkbox is both checked and enabled, so a
        // box that another option disabled while it was still checked does not ask for bookmarks.
        return (radioButtonPdf.Checked && checkBoxBookmarkCreation.Enabled && checkBoxBookmarkCreation.Checked);
      }
    }


    public FrmPrint(WorkItem rootWorkItem, FrmMain mainForm)
    {
      InitializeComponent();
      this.mainForm = mainForm;
      this.rootWorkItem = rootWorkItem;
      try
      {
        // Starts a separate converter host and connects to it: the host id from CreateNewHost goes
        // into the endpoint query, so the proxy talks to that host. Any failure shows a message
        // and disables OK, leaving convertService null.
        var hostProcess = this.rootWorkItem.Services.Get<IHostProcessService>();
        this.hostId = hostProcess.CreateNewHost<IConverter>("TemplateKey", null);

        IDictionary<string, string> dictQuery = new Dictionary<string, string>();
        dictQuery.Add("remoteService.endpoint.hostId", this.hostId);

        this.convertService = this.rootWorkItem.RemoteServices.Get<IConverter>(Guid.NewGuid().ToString(), "TemplateKey", dictQuery);
      }
      catch
      {
        MessageBox.Show(string.Format("Fehler beim Starten des Druck- und Konvertierungdienstes."));
        buttonOk.Enabled = false;
      }
      // Handlers are wired before any conversion can run, and the printer list is filled now so
      // the combo already shows the default printer.
      this.PrepareBackgroundWorkerThread();
      this.PreparePrinterDialog();
      this.radioButtonPdf.Select();
      this.saveFileDialog.AddExtension = true;
      // When the selected node is top-level, All is forced and Selection disabled; otherwise
      // Selection is preselected.
      if (this.mainForm.TreeViewControl.SelectedNode.Parent == null)
      {
        this.radioButtonAll.Select();
        this.radioButtonAll.Checked = true;
        this.radioButtonSelection.Enabled = false;
      }
      else
      {
        this.radioButtonSelection.Checked = true;
      }
      // HasTreeDocumentNodes searches the whole tree. With no document anywhere, noDocuments keeps
      // OK disabled for the life of the dialog.
      if (!this.HasTreeDocumentNodes(this.mainForm.TreeViewControl.Nodes))
      {
        MessageBox.Show("Es es sind keine Dokumente in der Vorgangsmappe vorhanden.");
        this.buttonOk.Enabled = false;
        noDocuments = true;
      }
    }

    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);
      // PDF is preselected in the constructor, so its path box gets the focus.
      this.textBoxOutputPathPdf.Focus();
    }

    /// <summary>
    /// Runs both when PDF gets checked and when it loses the check, since CheckedChanged fires on
    /// every change.
    /// </summary>
    private void RadioButtonPdf_CheckedChanged(object sender, EventArgs e)
    {
      this.SetUiForPdfAndTif();
      this.textBoxOutputPathTif.Enabled = false;
      this.buttonSelectOutputPathTif.Enabled = false;
      this.textBoxOutputPathPdf.Enabled = true;
      this.buttonSelectOutputPathPdf.Enabled = true;

      // pdf extensions
      this.checkBoxWithPassword.Enabled = true;
      // Applies the exclusions between the PDF options again: PDF/A rules out password and
      // bookmarks, bookmarks rule out single-document output, and single documents stay enabled
      // when bookmarks are off or disabled.
      this.checkBoxPdfa.Enabled = !this.checkBoxWithPassword.Checked && !this.checkBoxBookmarkCreation.Checked;
      this.checkBoxBookmarkCreation.Enabled = !this.checkBoxPdfa.Checked && !checkBoxSingleDocuments.Checked;
      this.checkBoxSingleDocuments.Enabled =
          !this.checkBoxBookmarkCreation.Checked || !this.checkBoxBookmarkCreation.Enabled;
      // The password box and its visibility toggle follow the password checkbox.
      this.textBoxPassword.Enabled = this.checkBoxUsePasswordChar.Enabled = this.checkBoxWithPassword.Checked;

      // OK depends on the path box of the chosen format, so it is checked again on each format
      // switch.
      this.buttonOk.Enabled = this.EnableOkButtonAfterValidPath();
    }

    private void RadioButtonTif_CheckedChanged(object sender, EventArgs e)
    {
      this.SetUiForPdfAndTif();
      this.textBoxOutputPathTif.Enabled = true;
      this.buttonSelectOutputPathTif.Enabled = true;
      this.textBoxOutputPathPdf.Enabled = false;
      this.buttonSelectOutputPathPdf.Enabled = false;

      // TIF supports none of the PDF-only options, so they are unchecked as well as disabled.
      this.SetUiForNotPdf();
      this.buttonOk.Enabled = this.EnableOkButtonAfterValidPath();
    }

    private void RadioButtonInstalledPrinter_CheckedChanged(object sender, EventArgs e)
    {
      // With no installed printer nothing is enabled, and EnableOkButtonAfterValidPath returns
      // false for the printer option because the combo is empty.
      if (PrinterSettings.InstalledPrinters.Count > 0)
      {
        this.buttonPrinterSettings.Enabled = true;
        this.comboBoxInstalledPrinters.Enabled = true;
        this.labelPrintCount.Enabled = true;
        this.printCount.Enabled = true;
        this.buttonSelectOutputPathTif.Enabled = false;
        this.textBoxOutputPathTif.Enabled = false;
        this.buttonSelectOutputPathPdf.Enabled = false;
        this.textBoxOutputPathPdf.Enabled = false;
        this.checkBoxSingleDocuments.Enabled = false;
        // These options are cleared because Print reuses Convert to build its temporary PDF, which
        // then comes out as one plain merged PDF without PDF/A, password, bookmarks or
        // per-document files.
        this.checkBoxPdfa.Checked = false;
        this.checkBoxBookmarkCreation.Checked = false;
        this.checkBoxSingleDocuments.Checked = false;
        this.checkBoxWithPassword.Checked = false;
        this.SetUiForNotPdf();
      }
      this.buttonOk.Enabled = this.EnableOkButtonAfterValidPath();
    }

    /// <summary>
    /// The designer wires this to Click, so it runs only when the user clicks, not when code sets
    /// Checked; the format handlers therefore apply the same rules themselves. PDF/A stays
    /// available only without bookmarks and password and with PDF output.
    /// </summary>
    private void checkBoxBookmarkCreation_CheckedChanged(object sender, EventArgs e)
    {
      this.checkBoxPdfa.Enabled = !this.checkBoxBookmarkCreation.Checked
          && !this.checkBoxWithPassword.Checked && this.radioButtonPdf.Checked;
      this.checkBoxSingleDocuments.Enabled = !this.checkBoxBookmarkCreation.Checked;
    }

    /// <summary>
    /// Wired to Click. Switching to single documents changes the expected path from a file to a
    /// folder: the file name is saved and the box cut down to its folder with a trailing backslash.
    /// Example: C:\Out\Akte.pdf becomes C:\Out\ and lastUsedPdfFileName becomes Akte.pdf. Switching
    /// back rebuilds the file path from the saved parts.
    /// </summary>
    private void checkBoxSingleDocuments_CheckedChanged(object sender, EventArgs e)
    {
      this.checkBoxBookmarkCreation.Enabled = !this.checkBoxSingleDocuments.Checked && !this.checkBoxPdfa.Checked
          && this.radioButtonPdf.Checked;
      if (this.checkBoxSingleDocuments.Checked)
      {
        // Only a path with an extension is taken as a file path; a box that already holds a folder
        // is left as it is.
        if (!string.IsNullOrWhiteSpace(this.textBoxOutputPathPdf.Text)
            && !string.IsNullOrEmpty(Path.GetExtension(this.textBoxOutputPathPdf.Text)))
        {
          this.lastUsedPdfFileName = Path.GetFileName(this.textBoxOutputPathPdf.Text);
          string pdfOutPutPath = Path.GetDirectoryName(this.textBoxOutputPathPdf.Text);
          this.textBoxOutputPathPdf.Text = pdfOutPutPath.EndsWith("\\") ? pdfOutPutPath : pdfOutPutPath + "\\";
        }
        if (!string.IsNullOrWhiteSpace(this.textBoxOutputPathTif.Text)
            && !string.IsNullOrEmpty(Path.GetExtension(this.textBoxOutputPathTif.Text)))
        {
          this.lastUsedTifFileName = Path.GetFileName(this.textBoxOutputPathTif.Text);
          string tifOutPutPath = Path.GetDirectoryName(this.textBoxOutputPathTif.Text);
          this.textBoxOutputPathTif.Text = tifOutPutPath.EndsWith("\\") ? tifOutPutPath : tifOutPutPath + "\\";
        }
      }
      else
      {
        this.RestoreLastUsedOutputsFromUi();
      }
    }

    /// <summary>
    /// Wired to Click. The password inputs are enabled only for PDF output, and a password rules
    /// out PDF/A.
    /// </summary>
    private void CheckBoxWithPassword_CheckedChanged(object sender, EventArgs e)
    {
      this.textBoxPassword.Enabled = this.checkBoxWithPassword.Checked && this.radioButtonPdf.Checked;
      this.checkBoxUsePasswordChar.Enabled = this.checkBoxWithPassword.Checked && this.radioButtonPdf.Checked;
      this.checkBoxPdfa.Enabled = !this.checkBoxWithPassword.Checked && !this.checkBoxBookmarkCreation.Checked
          && this.radioButtonPdf.Checked;
    }

    /// <summary>
    /// Wired to Click. PDF/A rules out password and bookmarks; bookmarks also stay off in
    /// single-document mode.
    /// </summary>
    private void CheckBoxPdfa_CheckedChanged(object sender, EventArgs e)
    {
      this.checkBoxWithPassword.Enabled = !this.checkBoxPdfa.Checked && this.radioButtonPdf.Checked;
      this.checkBoxBookmarkCreation.Enabled = !this.checkBoxPdfa.Checked && !this.checkBoxSingleDocuments.Checked
          && this.radioButtonPdf.Checked;
    }

    private void CheckBoxUsePasswordChar_CheckedChanged(object sender, EventArgs e)
    {
      // The checkbox means the password is shown, so masking is its inverse.
      this.textBoxPassword.UseSystemPasswordChar = !this.checkBoxUsePasswordChar.Checked;
    }

    private void ButtonOk_Click(object sender, System.EventArgs e)
    {
      // Printer output skips the path check because Print writes to a temp file of its own; for
      // file output Convert checks the path again.
      if (!this.radioButtonInstalledPrinter.Checked && !this.ValidatePath(this.radioButtonPdf.Checked))
      {
        return;
      }
      // The form is hidden, not closed, so its handlers and the worker stay alive while the
      // progress window and message boxes run. The finally block always closes it, which also
      // stops the converter host in OnClosed.
      this.Hide();

      // Convert the selected document/folder
      bool convertResult = false;

      try
      {
        if (this.radioButtonPdf.Checked)
        {
          this.WriteLogLine("FrmPrint_ButtonOK_Click: Vorgangsmappenexport als PDF gestartet");
          convertResult = this.RunActionAndShowProgress(ProgressType.PdfConvert);
        }
        if (this.radioButtonTif.Checked)
        {
          this.WriteLogLine("FrmPrint_ButtonOK_Click: Vorgangsmappenexport als TIF gestartet");
          convertResult = this.RunActionAndShowProgress(ProgressType.TiffConvert);
        }
        if (this.radioButtonInstalledPrinter.Checked && !string.IsNullOrEmpty(this.comboBoxInstalledPrinters.SelectedItem.ToString()))
        {
          this.WriteLogLine("FrmPrint_ButtonOK_Click: Vorgangsmappendruck gestartet");
          convertResult = this.RunActionAndShowProgress(ProgressType.Print);
        }
      }
      catch (Exception exception)
      {
        // Any exception from converting or printing is logged with its details and shown as a
        // general message; finally still logs the outcome and closes the dialog.
        this.WriteLogLine("FrmPrint_ButtonOK_Click: Konvertierungs-/Druckabbruch durch unbekannter Fehler beim gewählten Dokument ausgelöst\n" + exception);
        MessageBox.Show("Es ist ein Ausnahmefehler beim Konvertieren/Drucken der gewählten Dokumente aufgetreten.", "Abbruch der Konvertierung/Druck", MessageBoxButtons.OK, MessageBoxIcon.Information);
        convertResult = false;
      }
      finally
      {
        this.WriteLogLine("FrmPrint_ButtonOK_Click: Konvertierung/Druck " + (!convertResult ? "nicht " : "") + "erfolgreich abgeschlossen");
        Cursor.Current = Cursors.Default;
        this.Close();
      }
    }

    private void ButtonCancel_Click(object sender, EventArgs e)
    {
      this.Close();
    }

    /// <summary>
    /// Shared by both browse buttons; the sender picks the text box and file filter. In
    /// single-document mode a folder is chosen and given a trailing backslash, otherwise a target
    /// file. Either way the saved paths and the OK state are updated.
    /// </summary>
    private void ButtonSelectOutputPath_Click(object sender, EventArgs e)
    {
      TextBox ownerTextBox = null;
      if (sender == this.buttonSelectOutputPathTif)
      {
        this.saveFileDialog.FileName = this.textBoxOutputPathTif.Text;
        this.folderBrowserDialog.SelectedPath = this.textBoxOutputPathTif.Text;
        this.saveFileDialog.Filter = "TIF Bilddatei (*.tif)|*.tif";
        ownerTextBox = this.textBoxOutputPathTif;
      }
      else if (sender == this.buttonSelectOutputPathPdf)
      {
        this.saveFileDialog.FileName = this.textBoxOutputPathPdf.Text;
        this.folderBrowserDialog.SelectedPath = this.textBoxOutputPathPdf.Text;
        this.saveFileDialog.Filter = "PDF Dokument (*.pdf)|*.pdf";
        ownerTextBox = this.textBoxOutputPathPdf;
      }

      if (this.checkBoxSingleDocuments.Checked)
      {
        if ((ownerTextBox != null) && (this.folderBrowserDialog.ShowDialog() == DialogResult.OK))
        {
          ownerTextBox.Text = this.folderBrowserDialog.SelectedPath.EndsWith("\\")
              ? this.folderBrowserDialog.SelectedPath : this.folderBrowserDialog.SelectedPath + "\\";

          this.SaveLastUsedOutputsFromUi();
        }
      }
      else
      {
        if ((ownerTextBox != null) && (this.saveFileDialog.ShowDialog() == DialogResult.OK))
        {
          ownerTextBox.Text = this.saveFileDialog.FileName;
          this.SaveLastUsedOutputsFromUi();
        }
      }
    }

    /// <summary>
    /// The designer also wires this to MouseLeave, so the saved paths and the OK state are
    /// refreshed when the pointer leaves the box as well as when the box loses focus.
    /// </summary>
    private void textBoxOutputPathPdf_Leave(object sender, EventArgs e)
    {
      this.SaveLastUsedOutputsFromUi();
    }

    private void textBoxOutputPathTif_Leave(object sender, EventArgs e)
    {
      this.SaveLastUsedOutputsFromUi();
    }

    /// <summary>
    ///   Prepares and starts the progress dialog
    /// </summary>
    /// <param name="progressType">Progresstype for which the progress dialog is shown.</param>
    private bool RunActionAndShowProgress(ProgressType progressType)
    {
      // Each run gets a new progress window owned by the main form's owner. The chosen action then
      // runs on the UI thread, and each converter call inside it is pumped through
      // RunBackgroundWorker.
      this.progressWindow = new FrmProgress(progressType);
      this.progressWindow.Show(this.mainForm.Owner);

      switch (progressType)
      {
        case ProgressType.PdfConvert:
          return true == this.Convert(true);
        case ProgressType.TiffConvert:
          return true == this.Convert(false);
        case ProgressType.Print:
          return true == this.Print();
      }

      return false;
    }

    /// <summary>
    /// Runs on a pool thread and makes exactly one converter or print call, chosen by
    /// bgWorkerArgs.Action. Only the branch matching the action sets serviceResult, and a null
    /// argument or the Error action yields false.
    /// </summary>
    private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
    {
      this.resultFromBackgroundWorker = false;
      this.serviceResult = false;
      if (e.Argument != null)
      {
        BackgroundWorkerArgument bgWorkerArgs = (BackgroundWorkerArgument)e.Argument;

        if (bgWorkerArgs.Action == BackgroundWorkerAction.CanConvert)
          this.serviceResult = this.convertService.CanConvert(bgWorkerArgs.SourcePath, bgWorkerArgs.ConvertFormat);

        if (bgWorkerArgs.Action == BackgroundWorkerAction.ConvertPdfToPdfa)
          this.serviceResult = this.convertService.ConvertPdfToPdfa(bgWorkerArgs.SourcePath, bgWorkerArgs.DestinationPath);

        if (bgWorkerArgs.Action == BackgroundWorkerAction.ConvertToPdf)
        {
          if (bgWorkerArgs.Password != null)
            this.serviceResult = this.convertService.ConvertToPdf(bgWorkerArgs.SourcePath, bgWorkerArgs.DestinationPath, bgWorkerArgs.Password);
          else
            this.serviceResult = this.convertService.ConvertToPdf(bgWorkerArgs.SourcePath, bgWorkerArgs.DestinationPath, null);
        }

        if (bgWorkerArgs.Action == BackgroundWorkerAction.ConvertToPdfa)
          this.serviceResult = this.convertService.ConvertToPdfa(bgWorkerArgs.SourcePath, bgWorkerArgs.DestinationPath);

        if (bgWorkerArgs.Action == BackgroundWorkerAction.ConvertToTif)
          this.serviceResult = this.convertService.ConvertToTif(bgWorkerArgs.SourcePath, bgWorkerArgs.DestinationPath);

        // A null PdfBookmarks selects the plain merge; otherwise the bookmark tree built in
        // GetDocumentNodes is passed with the same file order.
        if (bgWorkerArgs.Action == BackgroundWorkerAction.MergePdf)
          if (bgWorkerArgs.PdfBookmarks == null)
            this.serviceResult = this.convertService.MergePdf(bgWorkerArgs.SourcePathArray, bgWorkerArgs.DestinationPath, bgWorkerArgs.Password);
          else
            this.serviceResult = this.convertService.MergePdfWithBookmarks(bgWorkerArgs.SourcePathArray, bgWorkerArgs.PdfBookmarks, bgWorkerArgs.DestinationPath, bgWorkerArgs.Password);

        if (bgWorkerArgs.Action == BackgroundWorkerAction.MergePdfa)
          this.serviceResult = this.convertService.MergePdfa(bgWorkerArgs.SourcePathArray, bgWorkerArgs.DestinationPath);

        if (bgWorkerArgs.Action == BackgroundWorkerAction.MergeTif)
          this.serviceResult = this.convertService.MergeTif(bgWorkerArgs.SourcePathArray, bgWorkerArgs.DestinationPath);

        if (bgWorkerArgs.Action == BackgroundWorkerAction.SetPasswordToPdF)
          this.serviceResult = this.convertService.SetPasswordToPdF(bgWorkerArgs.SourcePath, bgWorkerArgs.DestinationPath, bgWorkerArgs.Password);

        if (bgWorkerArgs.Action == BackgroundWorkerAction.Print)
        {
          // For printing, Printer carries the opened PDF document and PrintData the job settings
          // built in PrintByLocalPrinter.
          ITorderelPDFDocument pdfDoc = (ITorderelPDFDocument)bgWorkerArgs.Printer;
          IPDFPrint pdfPrint = (IPDFPrint)bgWorkerArgs.PrintData;
          this.serviceResult = pdfDoc.Print(pdfPrint);
        }

        if (bgWorkerArgs.Action == BackgroundWorkerAction.Error)
          this.serviceResult = false;
      }
      e.Result = this.serviceResult;
    }

    private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
    {
      bool ignoreFurtherErrors = e.UserState != null ? (bool)e.UserState : false;
      int percentage = (int)e.ProgressPercentage;
      this.progressWindow.ReportProgress(percentage, ignoreFurtherErrors);

      if (percentage == 100 && !ignoreFurtherErrors)
      {
        Cursor cursor = Cursors.Default;
        Cursor.Current = cursor;
        this.Close();
      }
    }

    /// <summary>
    /// Runs on the UI thread while RunBackgroundWorker pumps messages. An exception thrown by the
    /// converter call ends up in e.Error and becomes false here instead of propagating to the
    /// caller.
    /// </summary>
    private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      if (!e.Cancelled && (e.Error == null))
        this.resultFromBackgroundWorker = (bool)e.Result;
      else
        this.resultFromBackgroundWorker = false;
    }

    /// <summary>
    ///   If the installed printer was changed, the new printer will be prepared for print
    /// </summary>
    private void comboBoxInstalledPrinters_SelectedIndexChanged(object sender, EventArgs e)
    {
      // A DEVMODE captured for another printer must not be used, so choosing a different printer
      // clears the flag; only a confirmed settings dialog sets it again.
      if (this.comboBoxInstalledPrinters.SelectedItem.ToString() != this.printerNameWithDevModeSettings)
      {
        this.arePrinterSettingsSet = false;
      }
    }

    /// <summary>
    /// Only a confirmed driver dialog binds the captured settings to this printer name; on cancel
    /// the earlier state stays.
    /// </summary>
    private void buttonPrinterSettings_Click(object sender, EventArgs e)
    {
      if (this.comboBoxInstalledPrinters.SelectedItem != null)
      {
        var printerName = this.comboBoxInstalledPrinters.SelectedItem.ToString();
        var success = this.OpenPrinterPropertiesDialog(printerName);

        if (success)
        {
          this.arePrinterSettingsSet = true;
          this.printerNameWithDevModeSettings = printerName;
        }
      }
    }

    /// <summary>
    /// Three cleanup steps, each in its own try so that a failure in one still lets the others and
    /// base.OnClosed run: stop the converter host, free the unmanaged DEVMODE memory, then detach
    /// the worker handlers and close the progress window.
    /// </summary>
    protected override void OnClosed(EventArgs e)
    {
      try
      {
        IHostProcessService hostProcess = rootWorkItem.Services.Get<IHostProcessService>();
        hostProcess.StopProcess(this.hostId);
      }
      catch (Exception exc)
      {
        var exception =
            new Exception(
                "Beim Beenden des DMS-Druckservice, konnte der Service entweder nicht geholt oder der Service nicht gestoppt werden. Details:\n",
                exc);
        this.WriteLogLine("FrmPrint_OnClosed: " + exception);
      }

      try
      {
        this.CleanUpHdevModeSettings();
      }
      catch (Exception exc)
      {
        var exception = new Exception("Beim Schließen des Druckers ist ein Fehler aufgetreten, sollte dies häufiger vorkommen wenden Sie sich bitte an den TORDEREL Service. Details:\n", exc);
        this.WriteLogLine("FrmPrint_OnClosed: " + exception);
      }

      try
      {
        // With the handlers detached, a worker that is still running can no longer call back into
        // the closed form.
        this.backgroundWorker.DoWork -= this.backgroundWorker_DoWork;
        this.backgroundWorker.ProgressChanged -= this.backgroundWorker_ProgressChanged;
        this.backgroundWorker.RunWorkerCompleted -= this.backgroundWorker_RunWorkerCompleted;
        if (this.progressWindow != null)
        {
          this.progressWindow.ReportProgress(100);
          this.progressWindow.Close();
        }
        Cursor.Current = Cursors.Default;
      }
      catch (Exception exc)
      {
        var exception = new Exception("Beim Aufräumen der Hintergrundaktivitäten ist ein Fehleraufgetreten:\n", exc);
        this.WriteLogLine("FrmPrint_OnClosed: " + exception);
      }

      base.OnClosed(e);
    }

    private void FrmPrint_HelpRequested(object sender, HelpEventArgs hlpevent)
    {
      KonfigDB konfigDb = new KonfigDB("K0000204");
      string confAppDir = konfigDb.ConfigPath + "\\VorgangsmappeDEU.chm";
      Help.Show(this.Handle, confAppDir, 30005);
    }

    /// <summary>
    /// Called once from the constructor; wiring the handlers a second time would run each of them
    /// twice per call.
    /// </summary>
    private void PrepareBackgroundWorkerThread()
    {
      try
      {
        this.backgroundWorker.DoWork += this.backgroundWorker_DoWork;
        this.backgroundWorker.WorkerReportsProgress = true;
        this.backgroundWorker.ProgressChanged += this.backgroundWorker_ProgressChanged;
        this.backgroundWorker.RunWorkerCompleted += this.backgroundWorker_RunWorkerCompleted;
      }
      catch (Exception exception)
      {
        const string errorMessage = "Die Druckdienste konnte im Hintergrund nicht bereitgestellt werden.";
        this.WriteLogLine("FrmPrint_PrepareBackgroundWorkerThread: " + errorMessage + " Details:\n" + exception);
        MessageBox.Show(errorMessage + "\n\nMögliche Lösung: Schließen den Druckdialog und öffnen Sie diesen erneut.");
      }
    }

    /// <summary>
    ///   Sets the UI
    /// </summary>
    private void SetUiForPdfAndTif()
    {
      // Shared part of both file formats: disables the printer controls and enables the path,
      // single-document and bookmark controls; the PDF and TIF handlers then narrow this down.
      this.buttonPrinterSettings.Enabled = false;
      this.comboBoxInstalledPrinters.Enabled = false;
      this.labelPrintCount.Enabled = false;
      this.printCount.Enabled = false;
      this.buttonSelectOutputPathTif.Enabled = true;
      this.textBoxOutputPathTif.Enabled = true;
      this.checkBoxSingleDocuments.Enabled = true;
      this.checkBoxBookmarkCreation.Enabled = true;
    }

    /// <summary>
    ///   Sets extrascheckboxes for pdf the UI
    /// </summary>
    private void SetUiForNotPdf()
    {
      // Used for TIF and printer output. The PDF-only options are unchecked as well as disabled,
      // so CreateBookmarks and the PDF/A and password checks in MergePdfFiles see them as off.
      this.checkBoxBookmarkCreation.Enabled = false;
      this.textBoxPassword.Enabled = false;
      this.checkBoxWithPassword.Enabled = false;
      this.checkBoxUsePasswordChar.Enabled = false;
      this.checkBoxPdfa.Enabled = false;
      this.checkBoxBookmarkCreation.Checked = false;
      this.checkBoxPdfa.Checked = false;
      this.checkBoxWithPassword.Checked = false;
    }

    /// <summary>
    /// Folder parts are saved whenever a box has text; file names only outside single-document mode
    /// and only for a lowercase .pdf or .tif ending. GetDirectoryName returns null for a root such
    /// as C:\, so the root itself is kept then. Exceptions from malformed paths give false; on
    /// success OK is updated.
    /// </summary>
    private bool SaveLastUsedOutputsFromUi()
    {
      try
      {
        if (!string.IsNullOrWhiteSpace(this.textBoxOutputPathPdf.Text))
        {
          this.lastUsedPdfOutputPath = Path.GetDirectoryName(this.textBoxOutputPathPdf.Text)
              ?? Path.GetPathRoot(this.textBoxOutputPathPdf.Text);
        }

        if (!string.IsNullOrWhiteSpace(this.textBoxOutputPathTif.Text))
        {
          this.lastUsedTifOutputPath = Path.GetDirectoryName(this.textBoxOutputPathTif.Text)
              ?? Path.GetPathRoot(this.textBoxOutputPathTif.Text);
        }

        if (!this.checkBoxSingleDocuments.Checked)
        {
          if (!string.IsNullOrWhiteSpace(this.textBoxOutputPathPdf.Text)
              && this.textBoxOutputPathPdf.Text.EndsWith(".pdf"))
          {
            this.lastUsedPdfFileName = Path.GetFileName(this.textBoxOutputPathPdf.Text);
          }

          if (!string.IsNullOrWhiteSpace(this.textBoxOutputPathTif.Text)
              && this.textBoxOutputPathTif.Text.EndsWith(".tif"))
          {
            this.lastUsedTifFileName = Path.GetFileName(this.textBoxOutputPathTif.Text);
          }
        }
        this.buttonOk.Enabled = this.EnableOkButtonAfterValidPath();
        return true;
      }
      // ReSharper disable once CatchAllClause
      catch
      {
        return false;
      }
    }

    /// <summary>
    /// Rebuilds each box from the saved parts: with a saved file name the result is folder plus
    /// name, otherwise the folder with a trailing backslash. Example: C:\Out and Akte.pdf give
    /// C:\Out\Akte.pdf. Boxes are only written outside single-document mode and when they do not
    /// already end in the right extension. Exceptions give false.
    /// </summary>
    private bool RestoreLastUsedOutputsFromUi()
    {
      try
      {
        string pdfFileName = "";
        if (!string.IsNullOrWhiteSpace(this.lastUsedPdfOutputPath))
        {
          pdfFileName = this.lastUsedPdfOutputPath.EndsWith("\\")
              ? this.lastUsedPdfOutputPath : this.lastUsedPdfOutputPath + "\\";
        }

        if (!this.checkBoxSingleDocuments.Checked && !string.IsNullOrWhiteSpace(this.lastUsedPdfFileName))
        {
          pdfFileName = Path.Combine(this.lastUsedPdfOutputPath, this.lastUsedPdfFileName);
        }

        if (!this.checkBoxSingleDocuments.Checked
            && !this.textBoxOutputPathPdf.Text.EndsWith(".pdf", StringComparison.OrdinalIgnoreCase))
          this.textBoxOutputPathPdf.Text = pdfFileName;

        string tifFileName = "";
        if (!string.IsNullOrWhiteSpace(this.lastUsedTifOutputPath))
          tifFileName = this.lastUsedTifOutputPath.EndsWith("\\")
              ? this.lastUsedTifOutputPath : this.lastUsedTifOutputPath + "\\";

        if (!this.checkBoxSingleDocuments.Checked && !string.IsNullOrWhiteSpace(this.lastUsedTifFileName))
        {
          tifFileName = Path.Combine(this.lastUsedTifOutputPath, this.lastUsedTifFileName);
        }

        if (!this.checkBoxSingleDocuments.Checked
            && !this.textBoxOutputPathTif.Text.EndsWith(".tif", StringComparison.OrdinalIgnoreCase))
          this.textBoxOutputPathTif.Text = tifFileName;

        return true;
      }
      // ReSharper disable once CatchAllClause
      catch
      {
        return false;
      }
    }

    /// <summary>
    ///   Altert abhängig des Ausgabepfades das OK-Button
    /// </summary>
    private bool EnableOkButtonAfterValidPath()
    {
      // ErstesDok. ist nicht vorhanden
      if (this.noDocuments)
      {
        return false;
      }
      // File output counts as valid when the folder part of the path exists; the file itself need
      // not exist. Example: C:\Out\Akte.pdf is accepted when C:\Out exists. Printing only needs at
      // least one installed printer.
      if (this.radioButtonPdf.Checked
          && !string.IsNullOrEmpty(this.textBoxOutputPathPdf.Text)
          && Directory.Exists(Path.GetDirectoryName(this.textBoxOutputPathPdf.Text)))
      {
        return true;
      }

      if (this.radioButtonTif.Checked
          && !string.IsNullOrEmpty(this.textBoxOutputPathTif.Text)
          && Directory.Exists(Path.GetDirectoryName(this.textBoxOutputPathTif.Text)))
      {
        return true;
      }

      if (this.radioButtonInstalledPrinter.Checked && (this.comboBoxInstalledPrinters.Items.Count > 0))
      {
        return true;
      }
      return false;
    }

    /// <summary>
    ///   Selects the default printer and list all installed printers in the combobox
    /// </summary>
    private void PreparePrinterDialog()
    {
      // A new PrintDocument reports the system default printer, which is preselected in the combo
      // as the list is filled.
      PrintDocument printDocument = new PrintDocument();
      foreach (string printer in PrinterSettings.InstalledPrinters)
      {
        int index = this.comboBoxInstalledPrinters.Items.Add(printer);
        if (printer == printDocument.PrinterSettings.PrinterName)
          this.comboBoxInstalledPrinters.SelectedIndex = index;
      }
    }

    /// <summary>
    /// Makes a worker call behave like a synchronous one. The UI thread checks IsBusy every 500 ms
    /// and pumps messages so the window keeps painting and the posted completion callback can run.
    /// That callback clears IsBusy and runs RunWorkerCompleted in one step, so the value read after
    /// the loop belongs to this call. A null argument returns false without starting the worker.
    /// </summary>
    private bool RunBackgroundWorker(BackgroundWorkerArgument workerArgument)
    {
      if (workerArgument != null)
      {
        this.backgroundWorker.RunWorkerAsync(workerArgument);

        while (this.backgroundWorker.IsBusy)
        {
          Thread.Sleep(sleepTimeForBackgroundWorker);
          Application.DoEvents();
        }
        return this.resultFromBackgroundWorker;
      }
      return false;
    }

    private bool Convert(bool toPdf)
    {
      // Convert errors go to their own log file, named from the default log name with its prefix
      // replaced.
      var logFileName = LogFile.DefaultFilename.Replace("Vorgangsmappe_", "Konvertierungsfehler_");
      this.WriteLogLine("FrmPrint_Convert: Konvertiere Vorgangsmappe " + this.mainForm.TreeViewControl.Nodes[0].Text + " nach " + (toPdf ? "PDF" : "TIF"));
      // Checked again because Print sets a temp path first; for merged output ValidatePath also
      // deletes an existing target file before it is written.
      if (!this.ValidatePath(toPdf))
      {
        this.WriteLogLine("FrmPrint_Convert: Abbruch, da ungültiger Ausgabepfad eingegeben wurde");
        return false;
      }

      //*********************** PRÜFVARIBLEN **************//
      // Reportfähige Dokumentennr werden angesammelt 
      List<string> filesToDelete = new List<string>();			// Die zu löschenden Dateien
      List<string> filesToMerge = new List<string>();			// Die zusammen zu führenden Dateien
      Dictionary<string, string> errorDocNumber = new Dictionary<string, string>();	// Dokumente die nicht konvertiert werden konnten
      Dictionary<string, string> convertErrorDocNumber = new Dictionary<string, string>(); // DMS-Dokumente, die keine Dateien lieferten
      Dictionary<string, KeyValuePair<string, bool>> errorSingleDoc = new Dictionary<string, KeyValuePair<string, bool>>(); // Einzeldokumente mit Convertierungsfehler (Doknr, <Betreff, EstKonvFehler>)
      Dictionary<string, string> errorMergeDoc = new Dictionary<string, string>(); // Doknr die nicht zusammen gefasst werden konnte
      bool mergeReturn = false;
      //**************************************************//

      // Get all documents to convert either treeview subnodes or whole vmap
      PdfBookmark bookmarks = new PdfBookmark();
      // GetDocumentNodes fills the bookmark tree alongside the node list. When only the selected
      // document itself is exported it sets bookmarks to null, which turns off bookmark updates
      // and the bookmark merge below.
      List<DocumentNode> nodes = this.GetDocumentNodes(ref bookmarks);

      // The progress window gets the document count before the per-document counter is reported.
      this.progressWindow.DocumentCount = nodes.Count;

      this.WriteLogLine("FrmPrint_Convert: " + nodes.Count + " DMS-Dokument(e) wird/werden aus der Baumstruktur gelesen");
      int counter = 0;
      foreach (DocumentNode node in nodes)
      {
        this.WriteLogLine("FrmPrint_Convert: \tDMS-Dokument #" + (node.Index + 1) + " wird verarbeitet");
        counter++;
        this.progressWindow.ReportProgress(counter, false);

        // A document without a number is labelled by its place, e.g. the third node becomes
        // Position 3; GenerateHintPage checks for that prefix to choose its wording.
        string dokuNr = this.mainForm.GetDokuNr(node.DocsUrl) ?? "Position " + counter;
        string docSubject = node.Text;

        // get the files of the document(s) from Saperion archive
        string directory = Path.GetDirectoryName(this.mainForm.GetFilename(node.DocsUrl, this.checkBoxWithNotice.Checked));
        // Every file in the folder of the path that GetFilename returns is taken as a part of the
        // document, so one document can yield several files.
        string[] files = directory != null ? Directory.GetFiles(directory) : null;

        // haven't found an attachment of the document
        // keine  Datei für das Dokument geliefert von Saperion
        // zum Doku wird eine Hinweispage erzeugt
        if (files == null || files.Length == 0)
        {
          // Collect unknown files
          convertErrorDocNumber[dokuNr] = docSubject;
          // A document that delivered no file is listed both as an error and as not delivered, and
          // a generated hint page takes its place, so the output still shows a page for it.
          errorDocNumber[dokuNr] = docSubject;
          this.WriteLogLine("FrmPrint_Convert: \tHinweisseite auf fehlendes Dokument für DokuNr " + dokuNr + " wurde eingefügt");
          // DMS- Dokument gibt es nicht -> dafür wird Hinweisdatei erzeugt
          files = this.GenerateHintPage(dokuNr);
          // The hint page is a temp file, so it is queued for deletion.
          filesToDelete.Add(files.FirstOrDefault());
        }

        // Convert the files
        this.WriteLogLine("FrmPrint_Convert: \t" + files.Count() + " Saperion-Teildokument(e) wird/werden aus dem DMS-Dokument #" + (node.Index + 1) + " ausgelesen");
        for (int i = 0; i < files.Length; i++)
        {
          var file = files[i];

          // is the document allready processed as an error(generated an hint page) for the hole document, add the index
          string file2Key = dokuNr;
          // Makes error keys unique per part: with several files, or when the document already has
          // an entry in errorSingleDoc, the part number is added. Example: the second of three
          // files of document 4711 gets the key 4711 Teildokument 2.
          if (errorSingleDoc.ContainsKey(dokuNr) || files.Length > 1)
          {
            file2Key = dokuNr + " Teildokument " + (i + 1);
          }

          // Checks, if the file cannot be converted
          if (IsInFileExtensions(file, this.NotConvertableExtensions))
          {
            // File could not be converted
            errorDocNumber[file2Key] = docSubject;
            // The true flag marks an unsupported file type, shown next to the entry in the report.
            // The hint page replaces the file and is rendered like any other file below.
            errorSingleDoc[file2Key] = new KeyValuePair<string, bool>(docSubject, true);
            this.WriteLogLine("FrmPrint_Convert: \tEin Saperion-Teildokument konnte aufgrund des Dateitypes nicht konvertiert werden. Fehlerausgabe erfolgte in Anwendung");

            // Generate hint page to mergle
            string[] array2 = this.GenerateHintPage(file2Key, true);
            file = array2.FirstOrDefault();
            filesToDelete.Add(file);
          }

          // outputdatei für gdocsp festlegen
          string targetFile = toPdf ? GetUniqueTempFileName(".pdf", dokuNr) : GetUniqueTempFileName(".tif", dokuNr);

          // Temporary output file is deleted afterwards
          filesToDelete.Add(targetFile);

          // Call conversion, Convert the file with print service
          bool convertReturn = false;
          // Each part is rendered into its own unique temp file named after the document number.
          // The target is queued for deletion even when it gets merged, because only the merged or
          // single output is kept.
          try
          {
            this.WriteLogLine("FrmPrint_Convert: \t\t Übergabe des Saperion-Teildokumentes an den DMS-Druckservice zur Konvertierung >>>");
            // When rendering fails, a hint page is rendered into the same target instead, and the
            // part is listed as an error with the unsupported flag false, even if the hint page
            // renders.
            convertReturn = this.RenderFile(toPdf, file, targetFile);
            this.WriteLogLine("FrmPrint_Convert: \t\t <<< Ergebnis der Konvertierung: convertReturn=" + convertReturn.ToString());

            // Check convertion result
            // Error could not convert
            // -> Create Hint page, and add to arrays for merge
            // -> Collect not convertable files
            if (!convertReturn)
            {
              // File could not be converted
              // -> Overwrite filepath:
              string[] array2 = this.GenerateHintPage(file2Key, true);
              file = array2.FirstOrDefault();	// File Hinweis
              filesToDelete.Add(file);			// File Hinweis zum Aufräumen hinzufügen
              convertReturn = this.RenderFile(toPdf, file, targetFile);

              // Collect TreeView Nodes for UI Error report and Pdf/a Fehlerbehandlung
              errorDocNumber[file2Key] = docSubject;

              errorSingleDoc[file2Key] = new KeyValuePair<string, bool>(docSubject, false);
            }

            // Update Bookmarks with target files, if needed
            if (toPdf && this.CreateBookmarks)
            {
              // The bookmark gets the error tag when the whole document was not delivered or this
              // part failed. The part's temp file is added to the bookmark of the document's node
              // so the merge places it under that entry.
              bool errorOccurredAtDocsBookmoark = convertErrorDocNumber.ContainsKey(dokuNr) || errorSingleDoc.ContainsKey(file2Key);
              var bookmarkInserted =
                  this.UpdatePdfBookmarkWithFilePath(node, targetFile, ref bookmarks, errorOccurredAtDocsBookmoark);

              if (!bookmarkInserted)
              {
                this.WriteLogLine("FrmPrint_Convert: \tEs konnte kein PDF-Bookmark für das DMS-Dokument {0} vorbereitet werden", counter);
              }
            }
          }
          catch (Exception exception)
          {
            // An exception while rendering or updating the bookmark is logged, and the part is
            // then sorted below by convertReturn as it stood.
            this.WriteLogLine("FrmPrint_Convert: \t\t <<< Fehler beim Konvertieren eines Saperion-Teildokumentes aus Dokument " + dokuNr + "\n" + exception);
          }

          // Prepare file for merge / Save in UI
          if (!convertReturn)
          {
            // DMS- Dokument gibt es nicht -> Fehlernachricht in der Ausgabe
            errorSingleDoc[dokuNr] = new KeyValuePair<string, bool>(docSubject, false);
          }
          else
          {
            // Add the converted/temp outputfile to the merge queue
            filesToMerge.Add(targetFile);
          }
        }

        //----------------------- Non merged betrifft ---------------
        if (this.checkBoxSingleDocuments.Checked == true)
        {
          // In single-document mode the parts collected for this node are merged at once into one
          // file in the chosen folder, and the list is cleared so the next node starts empty.
          this.WriteLogLine("FrmPrint_Convert: \t Saperion-Teildokumente werden als Einzeldokument mit der Dokumentennummer " + dokuNr + " durch den DMS-Druckservice zusammengeführt >>>");
          // The name is built from number and subject: folder C:\Out\, number 4711 and subject
          // Rechnung give C:\Out\4711_Rechnung.pdf.
          var docTypeFileName = toPdf
              ? GetFileNameFromPathSubjectIdAndExtension(this.textBoxOutputPathPdf.Text, docSubject, dokuNr, ".pdf")
              : GetFileNameFromPathSubjectIdAndExtension(this.textBoxOutputPathTif.Text, docSubject, dokuNr, ".tif");

          bool mergeSingleReturn = false;
          try
          {
            // Perform actual merge operations
            // Done intentionally with bookmarks = null!
            if (toPdf)
            {
              // create Pdf with/without password or a Pdf-a
              mergeSingleReturn = this.MergePdfFiles(filesToMerge, docTypeFileName);
            }
            else
            {
              //********* make Tiff from Filegroup ***********
              BackgroundWorkerArgument workerargument = new BackgroundWorkerArgument(BackgroundWorkerAction.MergeTif, filesToMerge.ToArray(), docTypeFileName, null);
              mergeSingleReturn = this.RunBackgroundWorker(workerargument);
            }
          }
          catch (Exception exception)
          {
            this.WriteLogLine("FrmPrint_Convert: \t <<< DMS-Druckservice konnte die Saperion-Teildokumente aus Dokument " + dokuNr + " nicht zusammenführen \n" + exception);
            mergeSingleReturn = false;
          }

          // merge failed
          if (!mergeSingleReturn)
          {
            // A failed single merge lists the document as a merge error and as a general error,
            // and its partial output is queued for deletion. One success anywhere sets
            // mergeReturn, so it stays false only if no single file was written.
            errorMergeDoc[dokuNr] = docSubject;
            // also to the error list
            errorDocNumber[dokuNr] = docSubject;
            // Unvollständiges Dokument löschen
            filesToDelete.Add(docTypeFileName);
          }
          else {
            mergeReturn = true;
          }
          this.WriteLogLine("FrmPrint_Convert: <<< Ergebnis aus der Bereitstellung des Dokumentes " + dokuNr + ": mergeSingleReturn=" + mergeSingleReturn.ToString());
          filesToMerge.Clear();
        }
      }
      //---------------------- Merge betrifft -----------------------------

      if (this.checkBoxSingleDocuments.Checked == false)
      {
        //************ Dateien mergen ******************
        this.progressWindow.ReportProgress(75);

        // Merged mode: the temp files of all documents go into one output. For PDF the bookmark
        // tree is passed as well; it is null when only the selected document itself was exported.
        this.WriteLogLine("FrmPrint_Convert: " + filesToMerge.Count + " Dokumente werden durch den DMS-Druckservice zu einer " + (toPdf ? "PDF" : "TIF") + "-Datei zusammengeführt");

        mergeReturn = false;
        try
        {
          if (toPdf)
            mergeReturn = this.MergePdfFiles(filesToMerge, this.textBoxOutputPathPdf.Text, bookmarks);
          else
          {
            BackgroundWorkerArgument workerargument = new BackgroundWorkerArgument(BackgroundWorkerAction.MergeTif, filesToMerge.ToArray(), this.textBoxOutputPathTif.Text, null);
            mergeReturn = this.RunBackgroundWorker(workerargument);
          }
        }
        catch (Exception exception)
        {
          this.WriteLogLine("FrmPrint_Convert: Dokumente konnten durch den DMS-Druckservice nicht zusammengeführt werden \n" + exception);
        }

        if (!mergeReturn)
        {
          // A failed merge may leave a partial output file, so it is deleted along with the temp
          // files.
          filesToDelete.Add(toPdf ? this.textBoxOutputPathPdf.Text : this.textBoxOutputPathTif.Text);
        }
        this.WriteLogLine("FrmPrint_Convert: Ergebnis der Dokumentenzusammenführung durch den DMS-Druckservices: mergeReturn=" + mergeReturn.ToString());
      }
      this.progressWindow.ReportProgress(85);

      //--------------- temp files löschen -------------------
      // we don't need the temp files any more
      this.WriteLogLine("FrmPrint_Convert: Aufräumaktionen werden gestartet");
      // Each failure is logged and skipped, so one locked file does not stop the rest of the
      // cleanup; File.Delete does nothing for a path that does not exist.
      foreach (string path in filesToDelete)
      {
        try
        {
          File.Delete(path);
        }
        catch (Exception ex)
        {
          this.WriteLogLine("FrmPrint_Convert: Beim Aufräumen im temporären Ordner ist ein Fehler aufgetreten \\n " + ex.ToString());
        }
      }
      this.WriteLogLine("FrmPrint_Convert: Aufräumaktionen sind abgeschlossen");

      // errorDocNumber
      if (errorDocNumber.Count > 0 || errorSingleDoc.Count > 0 || errorMergeDoc.Count > 0
          || convertErrorDocNumber.Count > 0 || !mergeReturn)
      {
        // Two texts are built: messageBuilder holds the full report written to the convert error
        // log, and consoleMessageBuilder a shorter one with the error list and the merge outcome
        // that the warning dialog shows.
        var messageBuilder = new StringBuilder();
        var consoleMessageBuilder = new StringBuilder();

        string message = "";

        // Output for all invalid Position, could not be converted
        if (errorDocNumber.Count > 0)
        {
          message = "Folgende Dokumente konnten nicht konvertiert werden:";
          messageBuilder.AppendLine(message);
          messageBuilder.AppendLine();

          consoleMessageBuilder.AppendLine(message);
          consoleMessageBuilder.AppendLine();

          // Entries are sorted by key text, so part keys such as 4711 Teildokument 2 follow their
          // document number.
          foreach (var errorDoc in errorDocNumber.OrderBy(x => x.Key))
          {
            message = string.Format("\t{0} - {1}", errorDoc.Key, errorDoc.Value);
            messageBuilder.AppendLine(message);
            consoleMessageBuilder.AppendLine(message);
          }
        }

        if (convertErrorDocNumber.Count > 0)
        {
          messageBuilder.AppendLine();
          messageBuilder.AppendLine();
          message = "Detailierte Informationen - Folgende DMS-Dokumente lieferten keine Dokumente:";
          messageBuilder.AppendLine(message);
          messageBuilder.AppendLine();
          foreach (var errorDocument in convertErrorDocNumber.OrderBy(x => x.Key))
          {
            message = string.Format("\t{0} - {1}", errorDocument.Key, errorDocument.Value);
            messageBuilder.AppendLine(message);
          }

          this.WriteLogLine("FrmPrint_Convert: " + convertErrorDocNumber.Count + " Dokumente konnten vom DMS-System nicht geliefert werden");
        }

        // Anzeige der Fehlermeldung für die Teilfehler
        if (errorSingleDoc.Count > 0)
        {
          messageBuilder.AppendLine();
          messageBuilder.AppendLine();
          messageBuilder.AppendLine("Detailierte Informationen - Folgende DMS-Dokumente mit den Doku-Nr./VGM-Positionsnnr. konnten nicht konvertiert werden:");
          messageBuilder.AppendLine();

          foreach (var errorkvpDoc in errorSingleDoc.OrderBy(x => x.Key))
          {
            messageBuilder.AppendFormat("\t{0} - {1}", errorkvpDoc.Key, errorkvpDoc.Value.Key);
            // The flag is true only where the extension check rejected the file, so only those
            // entries get the unsupported-format note.
            messageBuilder.AppendLine(errorkvpDoc.Value.Value ? " -> Nicht unterstütztes Format" : "");
          }

          this.WriteLogLine("FrmPrint_Convert: " + errorSingleDoc.Count + " Dokumente konnten nicht konvertiert werden");
        }

        if (errorMergeDoc.Count > 0)
        {
          messageBuilder.AppendLine();
          messageBuilder.AppendLine();
          messageBuilder.AppendLine("Folgende DMS-Dokumente mit den Doku-Nr./VGM-Positionsnummer konnten nicht zusammengefasst werden:");
          messageBuilder.AppendLine();

          foreach (var errorkvpDoc in errorMergeDoc.OrderBy(x => x.Key))
          {
            messageBuilder.AppendLine(string.Format("\t{0} - {1}", errorkvpDoc.Key, errorkvpDoc.Value));
          }

          this.WriteLogLine("FrmPrint_Convert: " + errorMergeDoc.Count + " Saperion Dokumente konnten nicht zusammengefasst werden");
        }

        if (!mergeReturn)
        {
          messageBuilder.AppendLine();
          messageBuilder.AppendLine();
          message = this.checkBoxSingleDocuments.Checked
              ? "Keines der Einzeldokumente konnte erfolgreich gespeichert werden."
              : "Die einzelnen Dokumente konnten nicht zu einem Gesamtdokument zusammengefügt werden.";
          messageBuilder.AppendLine(message);
          consoleMessageBuilder.AppendLine(message);

          if (this.checkBoxPdfa.Checked)
          {
            message = "Dies kann an der Erzeugung eines PDF/A gelegen haben, versuchen Sie es bitte nochmals ohne die Option PDF/A.";
            messageBuilder.AppendLine(message);
            consoleMessageBuilder.AppendLine(message);
          }
        }

        if (errorSingleDoc.Any() || errorMergeDoc.Any())
        {
          messageBuilder.AppendLine();
          messageBuilder.AppendLine();
          message = "Ausführliche Informationen zu den aufgetretenen Konvertierungsfehlern entnehmen Sie dem Log-File des DMS-Druckservices";
          messageBuilder.AppendLine(message);
          messageBuilder.AppendLine();
          // With pathOnly the converter log folder is returned, not a single file.
          message = "\t>>> " + this.GetLatestPrintServiceLog(this.compIdDmsPrintService, true);
          messageBuilder.AppendLine(message);
          messageBuilder.AppendLine();
        }

        this.LogConvertErrorForUser(messageBuilder.ToString(), logFileName);

        //---------------------- Output of Messages -----------------------------
        var messageBox = this.CreateMessageBox(consoleMessageBuilder.ToString());
        messageBox.ShowDialog(this);
      }

      //----Wird der Explorer geöffnet -------------------------------------
      this.progressWindow.ReportProgress(95);
      // After success the output opens in Explorer: the file for merged output, the folder in
      // single-document mode. Nothing opens while printing, because the printer option is checked
      // then.
      if (mergeReturn && !this.radioButtonInstalledPrinter.Checked)
      {
        Process.Start("explorer", toPdf ? this.textBoxOutputPathPdf.Text : this.textBoxOutputPathTif.Text);
      }

      this.progressWindow.ReportProgress(100);
      // The result reflects only the merge step; parts replaced by hint pages still allow true.
      return mergeReturn;
    }

    /// <summary>
    /// Both formats take the same worker path. No password is passed here, because password and
    /// PDF/A are applied only in MergePdfFiles.
    /// </summary>
    private bool RenderFile(bool toPdf, string file, string targetPath)
    {
      BackgroundWorkerArgument bgWorkerArgs = null;
      if (toPdf)
      {
        bgWorkerArgs = new BackgroundWorkerArgument(
            BackgroundWorkerAction.ConvertToPdf, file, targetPath, null);
      }
      else
        bgWorkerArgs = new BackgroundWorkerArgument(
            BackgroundWorkerAction.ConvertToTif, file, targetPath, null);
      return this.RunBackgroundWorker(bgWorkerArgs);
    }

    /// <summary>
    /// Writes a one-sentence text file under a random X-prefixed name in the temp folder and
    /// returns it as a one-element array, so it can stand in for a document's file list. The
    /// wording depends on whether the label is a position label and on isRenderingError, which
    /// tells a failed conversion from a document that could not be retrieved. The caller must
    /// delete the file.
    /// </summary>
    private string[] GenerateHintPage(string dokuNr, bool isRenderingError = false)
    {
      string path = Path.Combine(Path.GetTempPath(), "X" + Guid.NewGuid() + ".txt");
      var sb = new StringBuilder("Das ");
      if (!string.IsNullOrEmpty(dokuNr) && dokuNr.StartsWith("Position"))
      {
        sb.Append("DMS-Doument an der " + dokuNr + " der Vorgangsmappe ");
      }
      else
      {
        sb.Append("DMS-Dokument mit der Dokumentennummer " + dokuNr);
      }

      sb.Append(" konnte nicht ");
      sb.Append(isRenderingError ? "konvertiert " : "abgerufen ");
      sb.AppendLine("werden.");

      using (StreamWriter hintFile = new StreamWriter(path))
      {
        hintFile.Write(sb.ToString());
        hintFile.Flush();
      }
      string[] array = new string[]
                {
                    path
                };
      return array;
    }

    /// <summary>
    /// Methode is used to put the given Files to one 
    /// </summary>
    /// <param name="mergedFileName">Name of the result file</param>
    /// <param name="filesToMerge"></param>
    /// <returns>Status if the merge process was successfull</returns>
    private bool MergePdfFiles(List<string> filesToMerge, string mergedFileName, PdfBookmark bookmarks = null)
    {
      // Picks the converter call by file count and options: several files go to MergePdfa or
      // MergePdf, a single file is converted to PDF/A, given a password or simply copied, and an
      // empty list gives false. An option checkbox counts only when it is also enabled.
      bool result;
      if (filesToMerge.Count > 1)
      {
        // more than one file selected to merge
        if (this.checkBoxPdfa.Checked && this.checkBoxPdfa.Enabled)
        {
          this.WriteLogLine("FrmPrint_MergePdfFiles: " + filesToMerge.Count
                                     + " PDF/A-Dokumente zum Zusammenfügen an den DMS-Druckservice übergeben >>>");
          BackgroundWorkerArgument bgWorkerArgs = null;
          bgWorkerArgs = new BackgroundWorkerArgument(
              BackgroundWorkerAction.MergePdfa,
              filesToMerge.ToArray(), mergedFileName, null);
          result = this.RunBackgroundWorker(bgWorkerArgs);
          this.WriteLogLine("FrmPrint_MergePdfFiles: <<< Ergebnis der Zusammenfügeoperation auf PDF/A-Dokumente: convertReturn=" + result.ToString());
        }
        else
        {
          string password = null;
          if (this.checkBoxWithPassword.Checked && this.checkBoxWithPassword.Enabled)
          {
            password = this.textBoxPassword.Text;
          }

          this.WriteLogLine(
              "FrmPrint_MergePdfFiles: " + filesToMerge.Count
                  + " PDF-Dokumente zum Zusammenfügen an den DMS-Druckservice übergeben >>>");
          BackgroundWorkerArgument bgWorkerArgs = null;
          // Bookmarks are sent only when requested and still present; in single-document mode
          // Convert calls this without bookmarks.
          if (this.CreateBookmarks && bookmarks != null)
          {
            bgWorkerArgs = new BackgroundWorkerArgument(
                BackgroundWorkerAction.MergePdf,
                filesToMerge.ToArray(), bookmarks, mergedFileName, password);
          }
          else
          {
            bgWorkerArgs = new BackgroundWorkerArgument(
                BackgroundWorkerAction.MergePdf,
                filesToMerge.ToArray(), mergedFileName, password);
          }
          result = this.RunBackgroundWorker(bgWorkerArgs);
          this.WriteLogLine("FrmPrint_MergePdfFiles: <<< Ergebnis der Zusammenfügeoperation auf PDF-Dokumente: convertReturn=" + result.ToString());
        }
      }
      else if (filesToMerge.Count == 1)
      {
        // only one file to merge
        if (this.checkBoxPdfa.Checked && this.checkBoxPdfa.Enabled)
        {
          this.WriteLogLine("FrmPrint_MergePdfFiles: PDF wird als PDF/A-Dokument via DMS-Druckservice bereitgestellt >>>");
          BackgroundWorkerArgument bgWorkerArgs = new BackgroundWorkerArgument(
              BackgroundWorkerAction.ConvertPdfToPdfa, filesToMerge[0], mergedFileName, null);
          result = this.RunBackgroundWorker(bgWorkerArgs);
          this.WriteLogLine("FrmPrint_MergePdfFiles: <<< Ergebnis der PDF/A-Dokumentbereitstellung: convertReturn=" + result.ToString());
        }
        else
        {
          if (this.checkBoxWithPassword.Checked && this.checkBoxWithPassword.Enabled)
          {
            this.WriteLogLine("FrmPrint_MergePdfFiles:" + filesToMerge.Count
                                       + "PDF-Dokument wird via DMS-Druckservice mit Password versehen >>>");
            BackgroundWorkerArgument bgWorkerArgs = new BackgroundWorkerArgument(
                BackgroundWorkerAction.SetPasswordToPdF, filesToMerge[0],
                mergedFileName, this.textBoxPassword.Text);
            result = this.RunBackgroundWorker(bgWorkerArgs);
            this.WriteLogLine("FrmPrint_MergePdfFiles: <<< Ergebnis der PDF-Verschlüsselung: convertReturn=" + result.ToString());
          }
          else
          {
            try
            {
              // With one file and no options the temp PDF is copied, overwriting an existing
              // target.
              File.Copy(filesToMerge[0], mergedFileName, true);
              result = true;
              this.WriteLogLine("FrmPrint_MergePdfFiles: " + filesToMerge.Count
                                         + " PDF-Dokument wurde bereitstellt");
            }
            catch (Exception exception)
            {
              this.WriteLogLine(new Exception("FrmPrint_MergePdfFiles: Beim Aufruf des Druckservices oder bei der Weiterverarbeitung von PDF-Dokumenten im Abschnitt PDF-Zuammenführen ist ein Fehler aufgetreten", exception).ToString());
              result = false;
            }
          }
        }
      }
      else
      {
        // An empty list gives false without calling the converter.
        result = false;
      }
      return result;
    }

    /// <summary>
    /// Returns all treenodes which are containing documents including the node which selected 
    /// </summary>
    /// <returns></returns>
    private List<DocumentNode> GetDocumentNodes(ref PdfBookmark bookmarks)
    {
      // Collects the documents below the root node or below the selected node; the start node
      // itself is not part of the walk. When nothing is found, a selected document node is
      // exported alone, and bookmarks is set to null because there is no subtree to mirror.
      var documentNodes =
          this.radioButtonAll.Checked
              ? this.GetAllDocumentNodesFromTreeNode(this.mainForm.TreeViewControl.Nodes[0], ref bookmarks)
              : this.GetAllDocumentNodesFromTreeNode(
                  this.mainForm.TreeViewControl.SelectedNode, ref bookmarks);

      if (documentNodes.Count == 0)
      {
        var documentNode = this.mainForm.TreeViewControl.SelectedNode as DocumentNode;
        if (documentNode != null)
        {
          documentNodes.Add(documentNode);
          bookmarks = null;
        }
      }

      return documentNodes;
    }

    /// <summary>
    /// Get all Docs for the Bookmarks for a TreeNode 
    /// recursive call for GetAllDocumentNodesFromTreeNodes
    /// </summary>
    /// <param name="rootNode">Root-Node, where to start from</param>
    /// <param name="rootPdfBookmark">Bookmarks Root-Node, where to start from</param>
    /// <returns></returns>
    private List<DocumentNode> GetAllDocumentNodesFromTreeNode(TreeNode rootNode, ref PdfBookmark rootPdfBookmark)
    {
      // The root bookmark takes the start node's text and gets one child for each node below it.
      rootPdfBookmark.Description = rootNode.Text;
      return this.GetAllDocumentNodesFromTreeNodes(rootNode.Nodes, ref rootPdfBookmark);
    }

    /// <summary>
    /// Get all Docs for the Bookmarks for a TreeNodes and the childs 
    /// from inside
    /// </summary>
    /// <param name="treeNodes">Nodes, where to begin</param>
    /// <param name="parentPdfBookmark">Parent Bookmark Node to begin</param>
    /// <returns>A collection with all DocumentNodes, ther are located below the actual TreeNode</returns>
    private List<DocumentNode> GetAllDocumentNodesFromTreeNodes(TreeNodeCollection treeNodes, ref PdfBookmark parentPdfBookmark)
    {
      // Depth-first walk that makes a bookmark for every node, folder or document, in tree order
      // and returns the document nodes in the same order, so files are merged in bookmark order.
      // Only document bookmarks get a file path collection and an id.
      List<DocumentNode> result = new List<DocumentNode>();
      foreach (TreeNode treeNode in treeNodes)
      {
        PdfBookmark pdfBookmark = new PdfBookmark()
        {
          Description = treeNode.Text
        };
        parentPdfBookmark.AddChild(pdfBookmark);

        var docNode = treeNode as DocumentNode;
        if (docNode != null)
        {
          result.Add(docNode);

          pdfBookmark.PdfFilePaths = new Collection<string>();
          pdfBookmark.Id = ExtractUniqueTreeId(docNode);

          // Save bookmarkIds for future lookup, bookmark instances could be changed after adding 
          // the bookmark (Convert-Dll creates copies of passed bookmarks)
          if (!this.bookmarkIdDictionary.ContainsKey(pdfBookmark.Id))
          {
            this.bookmarkIdDictionary.Add(pdfBookmark.Id, pdfBookmark);
          }
          else
          {
            // A taken id gets a counter added until a free key is found, e.g. id, then id1, then
            // id2.
            string key = pdfBookmark.Id;
            int index = 0;
            while (this.bookmarkIdDictionary.ContainsKey(key))
            {
              index++;
              key = pdfBookmark.Id + index;
            }
            this.bookmarkIdDictionary.Add(key, pdfBookmark);
          }
        }

        if (treeNode.Nodes.Count > 0)
        {
          result.AddRange(this.GetAllDocumentNodesFromTreeNodes(treeNode.Nodes, ref pdfBookmark));
        }
      }
      return result;
    }

    /// <summary>
    /// Checks for Document Nodes
    /// </summary>
    private bool HasTreeDocumentNodes(TreeNodeCollection treeNodes)
    {
      // Depth-first; returns at the first document node found anywhere in the subtree.
      foreach (TreeNode treeNode in treeNodes)
      {
        var docNode = treeNode as DocumentNode;
        if (docNode != null)
          return true;
        if (treeNode.Nodes.Count > 0)
        {
          if (this.HasTreeDocumentNodes(treeNode.Nodes))
            return true;
        }
      }

      return false;
    }

    /// <summary>
    /// Überprüft, ob die Datei eine Endung mit den angegebenen Extensions hat
    /// Dabei spielt keine Rolle ob die Datei nach der Endung weiter geht
    /// z. B. Test.doc, Test.doc.pdf
    /// </summary>
    /// <param name="filePath">Dateipfad</param>
    /// <param name="extensions">zu prüfende Endungen</param>
    /// <returns></returns>
    private static bool IsInFileExtensions(string filePath, IEnumerable<string> extensions)
    {
      // Both sides are upper-cased with the invariant culture, so this is a case-insensitive test
      // of the ending: report.DOCX matches .docx, and archive.zip.pdf matches .PDF but not .ZIP.
      return extensions.Any(
          extension =>
          filePath.ToUpper(CultureInfo.InvariantCulture).EndsWith(extension.ToUpper(CultureInfo.InvariantCulture)));
    }

    /// <summary>
    /// Generates a valid document-filename
    /// within the allowed filepath length (255 chars)
    /// via documenttitle, docnumber and extension
    /// + removes invalid filename characters
    /// </summary>
    /// <param name="path"></param>
    /// <param name="docSubject"></param>
    /// <param name="dokuNr"></param>
    /// <param name="extension"></param>
    /// <returns></returns>
    private static string GetFileNameFromPathSubjectIdAndExtension(string path, string docSubject, string dokuNr, string extension)
    {
      // Cuts the path before the extension to at most 220 characters by trimming its end. Example:
      // a combined path of 250 characters loses its last 30, then the extension is added.
      docSubject = RemoveInvalidFileNameChars(docSubject);
      var fileName = Path.Combine(path, dokuNr + "_" + docSubject);
      // 255 max - 25 for last part
      var overflow = fileName.Length - 220;
      if (overflow > 0)
      {
        fileName = fileName.Substring(0, fileName.Length - overflow);
      }

      return fileName + extension;
    }

    /// <summary>
    /// Removes Filename invalid chars from the 
    /// given path (e.g. ':')
    /// </summary>
    /// <param name="s"></param>
    /// <returns></returns>
    private static string RemoveInvalidFileNameChars(string s)
    {
      // A blank subject becomes Dokument, and every character that is invalid in file names, such
      // as a colon, is removed.
      if (string.IsNullOrWhiteSpace(s))
      {
        s = "Dokument";
      }
      return Path.GetInvalidFileNameChars().Aggregate(s, (current, invalidChar) => current.Replace(invalidChar.ToString(), string.Empty));
    }

    /// <summary>
    /// Generiert einen temporären eindeutigen Dateinamen
    /// </summary>
    /// <param name="extension">Dateiendung beginned mit ".", Achtung mit ein Punkt am Ende den String abschneiden, da die gsdocp-Art als Endung</param>
    /// <param name="dokNr">[Opitonal] Dateiname vor der GUID</param>
    /// <returns></returns>
    private static string GetUniqueTempFileName(string extension, string dokNr = "")
    {
      // Example: dokNr 4711 and .pdf give a file in the temp folder named 4711-, then a new GUID,
      // then .pdf; the GUID keeps parts of the same document apart.
      return Path.Combine(Path.GetTempPath(), string.Format("{0}-{1}{2}", dokNr, Guid.NewGuid(), extension));
    }

    /// <summary>
    ///   Validates, if path is valid
    /// </summary>
    /// <returns>Returns True, if path is Valid</returns>
    private bool ValidatePath(bool pdf)
    {
      // Checks the box of the given format: its folder part must exist; merged output needs a file
      // name with extension, single-document output a folder without one. A failure shows a
      // message with the cause and returns false.
      TextBox textBox = pdf ? this.textBoxOutputPathPdf : this.textBoxOutputPathTif;
      var pathValid = true;
      var cause = string.Empty;

      try
      {
        string pathToCheck = Path.GetDirectoryName(textBox.Text);
        if (!Directory.Exists(pathToCheck))
        {
          pathValid = false;
        }
        // File to be created (for single Documents only a valid Output path and the extension is necessary)
        if (!this.checkBoxSingleDocuments.Checked && !Path.HasExtension(textBox.Text))
        {
          string extension = pdf ? "pdf" : "tif";
          cause = "Es wird ein Ausgabepfad einschließlich Dateiname und Dateityp erwartet.\nBeispiel: [LW]:\\Ordner\\Dateiname." + extension;
          pathValid = false;
        }
        if (this.checkBoxSingleDocuments.Checked && Path.HasExtension(textBox.Text))
        {
          cause = "Es wird lediglich ein Ausgabepfad anstelle einer Ausgabedatei erwartet.";
          pathValid = false;
        }
      }
      // ReSharper disable once EmptyGeneralCatchClause
      catch
      {
        // Path methods throw on illegal characters; that counts as invalid without a specific
        // cause.
        pathValid = false;
      }

      if (!pathValid)
      {
        string message = "Bitte geben Sie einen korrekten Ausgabepfad an!";
        if (cause != string.Empty)
        {
          message = message + "\n\n" + cause;
        }
        MessageBox.Show(message);
        return false;
      }

      // Single-document folders longer than 200 characters are refused. An existing merged target
      // is deleted now, and if that fails the run is refused because the file cannot be
      // overwritten.
      if (this.checkBoxSingleDocuments.Checked)
      {
        if (textBox.TextLength > 200)
        {
          MessageBox.Show("Bitte geben Sie einen kürzen Ausgabepfad an!");
          return false;
        }
      }
      else if (File.Exists(textBox.Text))
      {
        try
        {
          File.Delete(textBox.Text);
        }
        catch
        {
          MessageBox.Show("Die ausgewählte Ausgabedatei kann nicht überschrieben werden.");
          return false;
        }
      }
      return true;
    }

    private static string ExtractUnqiueId(string docsUrlFromTree)
    {
      int idPos = docsUrlFromTree.LastIndexOf("/") + 1;
      return docsUrlFromTree.Substring(idPos);
    }

    /// <summary>
    /// Builds an id from full path, level and index: Akte\Briefe\Antwort at level 2, index 0 gives
    /// Akte\Briefe\AntwortL2I0. Bookmarks and their lookup must use this same function.
    /// </summary>
    private static string ExtractUniqueTreeId(TreeNode node)
    {
      return node.FullPath + "L" + node.Level + "I" + node.Index;
    }
    #region Outputfile 
    /// <summary>
    /// Adds the temp file to the bookmark of the document node and puts the error tag in front of
    /// its text once, never twice. Returns false and changes nothing when bookmarks were dropped or
    /// the node has no entry, such as a selected document exported alone.
    /// </summary>
    private bool UpdatePdfBookmarkWithFilePath(DocumentNode documentNode, string targetPath, ref PdfBookmark bookmarksForConvertService, bool errorOccured = false)
    {
      string uniqueId = ExtractUniqueTreeId(documentNode);

      // bookmarks for convertservice are only available, if document is part of the whole vmap
      // bookmarks are available fot the whole vmap, if it contains at least one doc
      if (bookmarksForConvertService == null || !this.bookmarkIdDictionary.ContainsKey(uniqueId))
      {
        return false;
      }

      var bookmark = this.bookmarkIdDictionary[uniqueId];
      bookmark.PdfFilePaths.Add(targetPath);
      if (errorOccured && !bookmark.Description.StartsWith(ErrorTag))
      {
        bookmark.Description = ErrorTag + bookmark.Description;
      }
      return true;
    }

    /// <summary>
    /// Looks up the log folder for the given configuration key and picks the newest .log file by
    /// creation time; with pathOnly, or when there is no log file, the folder with a trailing
    /// backslash is returned.
    /// </summary>
    private string GetLatestPrintServiceLog(string compId, bool pathOnly = false)
    {
      var config = new KonfigDB(compId);
      var logPath = config.LogPath;
      var logDir = new DirectoryInfo(logPath);

      var fileInfo = logDir.GetFiles("*.log").OrderByDescending(file => file.CreationTime).FirstOrDefault();

      // default return path
      if (fileInfo == null || pathOnly)
      {
        return logPath + "\\";
      }
      return fileInfo.FullName;
    }

    /// <summary>
    /// Builds the warning dialog with two link lines. LinkStart and LinkLength pick the characters
    /// of each label that become the link; the first link leads to the log folder that belongs to
    /// the given key.
    /// </summary>
    private FrmError CreateMessageBox(string message)
    {
      // create LinkLabel for log file
      var logFileLink = new LinkLabelMessage()
      {
        Label = "Diese Meldung wurde im Log-Verzeichnis der Vorgangsmappe gesichert.",
        Link = this.GetLatestPrintServiceLog("K0000204", true),
        LinkStart = 0,
        LinkLength = 68
      };
      var linkLabel = new LinkLabelMessage()
      {
        Label = "Weitere Informationen finden Sie im Info-DB Dokument 1080418",
        Link = "http://www.vendor.example/document.aspx?document=1080418&consumer=webApp",
        LinkStart = 53,
        LinkLength = 7
      };

      return new FrmError(message, "DMS Vorgangsmappe - Hinweis", "VMA90099", ErrorViewIcon.Warning,
                          logFileLink, linkLabel);
    }

    private string GetNodeIndex(DocumentNode node)
    {
      string dokuNr = String.Empty;

      if (!String.IsNullOrEmpty(node.DocsUrl) && node.DocsUrl.Contains("PELDEREL://"))
      {
        var httpParts = node.DocsUrl.Split('/');
        if (httpParts.Count() == 3)
        {
          dokuNr = httpParts[3].Substring(0, 8);
        }
      }

      return string.Format("Dokument {0}", node.Index);
    }

    /// <summary>
    /// Writes the full report to the separate convert error log; a write failure only goes to the
    /// main log and never stops the run.
    /// </summary>
    private void LogConvertErrorForUser(string message, string filename)
    {
      try
      {
        using (LogFile concertErrorLogFile = new LogFile(filename))
        {
          concertErrorLogFile.WriteLine(message);
        }
      }
      catch (Exception exception)
      {
        this.WriteLogLine("FrmPrint_ConvertErrorLogForUser: Fehler beim Schreiben der Konvertierungsfehlerlogdatei\n" + exception);
      }
    }

    /// <summary>
    /// All logging goes through the main form's log; lines are dropped when it is null, and extra
    /// arguments are passed on as format arguments.
    /// </summary>
    private void WriteLogLine(string format, params object[] args)
    {
      if (this.mainForm.logFile != null)
      {
        this.mainForm.logFile.WriteLine(format, args);
      }
    }
    #endregion

    #region Print

    /// <summary>
    /// Reuses Convert to build one merged PDF in a file from GetTempFileName, then prints it. The
    /// temp path is put into the PDF box because Convert and PrintByLocalPrinter read the target
    /// from there. Afterwards the file is deleted and the box cleared. The job name is the top
    /// node's text plus a yyyyMMddHHmmss timestamp.
    /// </summary>
    private bool Print()
    {
      try
      {
        var printResult = false;
        // save to temp file
        this.WriteLogLine("FrmPrint_Print: Setze temporäre Outputdatei für physischen Druck");
        this.textBoxOutputPathPdf.Text = Path.GetTempFileName();
        this.WriteLogLine("FrmPrint_Print: Vorgangsmappendruck in eine temporäre Datei gestartet");
        printResult = this.Convert(true);

        if (printResult)
        {
          this.WriteLogLine("FrmPrint_Print: Setze Druckbefehl an Drucker ab");
          printResult = this.PrintByLocalPrinter(this.comboBoxInstalledPrinters.SelectedItem.ToString(),
                                           (this.mainForm.TreeViewControl.Nodes[0].Text + " " + DateTime.Now.ToString("yyyyMMddHHmmss")));
        }

        // delete the temporary file
        try
        {
          this.WriteLogLine("FrmPrint_Print: Lösche temporäre Outputdatei für physischen Druck");
          File.Delete(this.textBoxOutputPathPdf.Text);
        }
        catch (Exception)
        {
          // ignored
        }
        this.textBoxOutputPathPdf.Text = string.Empty;
        this.progressWindow.ReportProgress(100);
        return printResult;
      }
      catch (Exception)
      {
        // On failure the temp path is also cleared, so the PDF box does not keep it.
        if (this.radioButtonInstalledPrinter.Checked)
        {
          this.textBoxOutputPathPdf.Text = string.Empty;
        }
        return false;
      }
    }

    /// <summary>
    /// For a printer other than the one last set up, the old buffer is released, a new
    /// PrinterSettings for this printer gives an hDevMode that gets locked, and a call with mode 0
    /// gives the size for devModeData, which a call without prompt then fills from the locked
    /// DEVMODE. For the same printer the stored buffer is loaded back into
    /// the settings. The driver dialog then reads and writes devModeData; on a return of 1 the
    /// buffer is copied into printerSettings and its page settings.
    /// </summary>
    private bool OpenPrinterPropertiesDialog(string printerName)
    {
      try
      {
        IntPtr phPrinter;
        OpenPrinter(printerName, out phPrinter, IntPtr.Zero);

        if (printerName != printerNameWithDevModeSettings)
        {
          if (this.devModeData != IntPtr.Zero)
          {
            Marshal.FreeHGlobal(this.devModeData);
            GlobalUnlock(this.hDevMode);
          }

          this.printerSettings = new PrinterSettings();
          this.printerSettings.PrinterName = printerName;

          this.hDevMode = this.printerSettings.GetHdevmode(this.printerSettings.DefaultPageSettings);
          this.pDevMode = GlobalLock(this.hDevMode);

          int result = DocumentProperties(this.Handle, phPrinter, printerName, IntPtr.Zero, this.hDevMode, 0);
          this.devModeData = Marshal.AllocHGlobal(result);
          DocumentProperties(this.Handle, phPrinter, printerName, this.devModeData, this.pDevMode, DM_IN_BUFFER | DM_OUT_BUFFER);
        }
        else
        {
          this.printerSettings.SetHdevmode(this.devModeData);
          this.hDevMode = this.printerSettings.GetHdevmode();
        }

        var returnValue = -1;
        if (this.devModeData != IntPtr.Zero)
        {
          returnValue = DocumentProperties(this.Handle, phPrinter, printerName, this.devModeData, this.devModeData, DM_PROMPT | DM_IN_BUFFER | DM_OUT_BUFFER);
        }
        else
        {
          returnValue = DocumentProperties(this.Handle, phPrinter, printerName, this.devModeData, this.pDevMode, DM_PROMPT | DM_IN_BUFFER | DM_OUT_BUFFER);
        }

        if (returnValue == 1)
        {
          this.printerSettings.SetHdevmode(this.devModeData);
          this.printerSettings.DefaultPageSettings.SetHdevmode(hDevMode);
        }

        ClosePrinter(phPrinter);

        return returnValue == 1;
      }
      catch (Exception exception)
      {
        MessageBox.Show("Druckereinstellungen konnten nicht geladen oder gesetzt werden. \nBitte schließen Sie den Druckendialog und versuchen Sie es erneut.", "Druckeinstellungsfehler", MessageBoxButtons.OK, MessageBoxIcon.Information);
        this.WriteLogLine("FrmPrint_PrinterPropertiesDialog: Druckereinstellungen konnten nicht geladen oder gesetzt werden. Mehr Details:\n" + exception);
        return false;
      }
    }

    /// <summary>
    /// Opens the temp PDF, lets the library match paper size and orientation, and makes one print
    /// call per copy through the worker, each with a new job under the same name. The confirmed
    /// DEVMODE is attached only when it was captured for this printer. The result is that of the
    /// last copy.
    /// </summary>
    private bool PrintByLocalPrinter(string printerName, string printJobName)
    {
      bool returnValue = false;
      try
      {
        this.progressWindow.ReportProgress(95);

        // Printing on a printer other than the one set up drops the captured settings.
        if (printerName != this.printerNameWithDevModeSettings)
        {
          this.arePrinterSettingsSet = false;
        }

        using (ITorderelPDFDocument pdfDoc = Factory.Get<ITorderelPDFDocument>())
        {
          if (!String.IsNullOrEmpty(this.textBoxOutputPathPdf.Text))
          {
            pdfDoc.Open(this.textBoxOutputPathPdf.Text);
            pdfDoc.PrintAutoMatchPaper = true;
            pdfDoc.PrintAutoPaperDirection = true;
          }
          else
          {
            this.WriteLogLine("FrmPrint_PrintByLocalPrinter: Es konnte kein Pfad zur temporären Ausgabedatei gefunden werden. Der Druck wurde deshalb abgebrochen");
            return false;
          }

          // Start printing x-times
          for (int printCount = 0; printCount < this.printCount.Value; printCount++)
          {
            var pdfPrint = Factory.Get<IPDFPrint>();
            pdfPrint.JobName = printJobName;
            pdfPrint.PrinterName = printerName;

            if (this.arePrinterSettingsSet && this.devModeData != IntPtr.Zero)
            {
              pdfPrint.UseDevMode = true;
              pdfPrint.DevMode = this.devModeData;
            }

            BackgroundWorkerArgument bgWorkerArgs = null;
            bgWorkerArgs = new BackgroundWorkerArgument(BackgroundWorkerAction.Print, pdfDoc, pdfPrint);
            returnValue = this.RunBackgroundWorker(bgWorkerArgs);
          }
        }
        return returnValue;
      }
      catch (Exception exception)
      {
        MessageBox.Show("Beim Druckvorgang ist ein Fehler aufgetreten und konnte nicht gedruckt werden.", "Druckfehler", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        this.WriteLogLine(
            "FrmPrint_PrintByLocalPrinter: Es ist eine Exception aufgetreten. Mögliche Ursachen: falsche Druckerparamater, kein Druckenbasisdienst verfügbar, temporäres Dokument konnte nicht geladen werden. Mehr Details:\\n" + exception);
        return false;
      }
    }

    /// <summary>
    /// Frees devModeData, drops the locked pointer, then unlocks and frees the global DEVMODE
    /// handle. Each field is zeroed, so a second call does nothing.
    /// </summary>
    private void CleanUpHdevModeSettings()
    {
      try
      {
        if (this.devModeData != IntPtr.Zero)
        {
          Marshal.FreeHGlobal(this.devModeData);
          this.devModeData = IntPtr.Zero;
        }
        if (this.pDevMode != IntPtr.Zero)
        {
          this.pDevMode = IntPtr.Zero;
        }
        if (this.hDevMode != IntPtr.Zero)
        {
          GlobalUnlock(this.hDevMode);
          GlobalFree(this.hDevMode);
          this.hDevMode = IntPtr.Zero;
        }
      }
      catch (Exception exception)
      {
        this.WriteLogLine("FrmPrint_DiscardHdevModeSettings: Es ist eine Exception aufgetreten, bei der Freigabe der Unmanaged Code Zugriffskomponenten (hdevmode). Mehr Details:\n" + exception);
      }
    }
    #endregion
  }
}
