/*
 * Shows a document in a maximized window that hosts the WPF document viewer inside Windows Forms,
 * under a fixed banner saying that changes in the preview are not saved. On Load, CreateViewer
 * first makes sure the viewer plug-in is active. Either the caller reports it as already loaded,
 * or the form registers and activates it through the plug-in manager. It then configures the
 * viewer, attaches the OCR extension when installed and docks the viewer into the preview panel.
 * Closing only empties the viewer and hides the form, so one instance serves every later ShowFile
 * call, using the root work item and log file given to the constructor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.ComponentModel;
using System.ComponentModel.Composition;
using Torderel.Framework.WorkItemModel;
using Torderel.DocumentViewer.Interface;
using Torderel.DocumentViewer.Contracts.Controls.Enums;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ConfigurationModel;
using Torderel.Framework.ObjectBuilder;
using Vorgangsmappe;

namespace PeldeRel.Custom.Vorgangsmappe
{
	/// <summary>
	/// Vorschau eines Dokumentes im Vorgangsmappen-Fenster
	/// </summary>
	public class FrmPreview : System.Windows.Forms.Form
	{
		#region Designervariablen

		private Panel panHintPreview;
		private Label labHintPreview;
		private Panel panPreview;
		#endregion

		/// <summary>
		/// Die Viewrkomponente soll vollständig im UserControl zusammen gefasst werden,
		/// dadurch verlagert sich daher die Erzeugung der Komponente in die UserControl
		/// </summary>
		#region Viewer Variablen
		IDocumentViewerUC docUserControl;
		/// <summary>
		/// MEF can set this property through the import; when nothing has been imported, the getter
		/// creates the viewer lazily through ControlsManager on first access.
		/// </summary>
		[Import("DocViewerUC", typeof(IDocumentViewerUC))]
		internal IDocumentViewerUC DocUserControl
		{
			get
			{
				if (docUserControl == null)
					docUserControl = ControlsManager.CreateDocumentViewer();
				return docUserControl;
			}
			// Every assignment also builds a new extension manager for the new viewer, so the
			// stored manager always belongs to the current control.
			set
			{
				docUserControl = value;
				extensionManager = new WpfViewerExtensionManager(docUserControl, rootWorkItem, logFile);
			}
		}
		#endregion

		#region ControlManager
		IControlsManager controlsManager;
		/// <summary>
		/// DfL ControlManager
		/// </summary>
		[Import("ControlsManager", typeof(IControlsManager))]
		internal IControlsManager ControlsManager
		{
			// Falls back to the service registered in the root work item and caches it there, so
			// this needs rootWorkItem to be set.
			get { return controlsManager ?? (controlsManager = rootWorkItem.Services.Get<IControlsManager>()); }
			set { controlsManager = value; }
		}
		#endregion

		#region ViewerExtension
		/// <summary>
		/// OCR-Erweiterung im Viewer einklinken
		/// </summary>
		private WpfViewerExtensionManager extensionManager;
		#endregion

		private WorkItem rootWorkItem;
		private LogFile logFile;

		private Container components = null;
		/// <summary>
		/// True once the viewer plug-in is known to be active; CreateViewer tries to load the
		/// plug-in only while this is false.
		/// </summary>
		private bool TorderelDocumentViewerPlugInLoaded { get; set; }

		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="mainRootWorkItem">RootWorkItem der Hauptkomponente der Vorgangsmappe</param>
		/// <param name="mainLogFile">Logfile</param>
		/// <param name="isDocumentViewerLoaded">Der DocumentViewer ist am Anfang des Haupt-Programmes schon initialisiert worden.
		/// Darum muss dieser Vorgang in der Vorschau nicht noch einmal Ablaufen.
		/// Der Parameter entscheidet. Ist er false ersetzt der Preview.CreateViewer() diese Stelle.</param>
		public FrmPreview(WorkItem mainRootWorkItem, LogFile mainLogFile, bool isDocumentViewerLoaded)
		{
			// A null work item leaves the field unset instead of overwriting it.
			if (mainRootWorkItem != null)
				rootWorkItem = mainRootWorkItem;

			logFile = mainLogFile;
			InitializeComponent();

			// The flag is read only later, when the Load event runs CreateViewer.
			TorderelDocumentViewerPlugInLoaded = isDocumentViewerLoaded;
		}
		/// <summary>
		/// Passes the file to the viewer control, which the DocUserControl getter creates if it
		/// does not exist yet.
		/// </summary>
		public void ShowFile(string strFile)
		{
			WPFViewer.ShowFile(ControlsManager, this.DocUserControl, strFile);
		}
		public void HideViewer()
		{
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// panPreview is added before panHintPreview, so the banner has the higher index, docks
		/// first and takes the top 24 pixels; the fill panel then gets the remaining 542 of the
		/// 566-pixel client height.
		/// </summary>
		private void InitializeComponent()
		{
			this.panHintPreview = new System.Windows.Forms.Panel();
			this.labHintPreview = new System.Windows.Forms.Label();
			this.panPreview = new System.Windows.Forms.Panel();
			this.panHintPreview.SuspendLayout();
			this.SuspendLayout();
			// 
			// panHintPreview
			// 
			this.panHintPreview.BackColor = System.Drawing.SystemColors.Control;
			this.panHintPreview.Controls.Add(this.labHintPreview);
			this.panHintPreview.Dock = System.Windows.Forms.DockStyle.Top;
			this.panHintPreview.Location = new System.Drawing.Point(0, 0);
			this.panHintPreview.Name = "panHintPreview";
			this.panHintPreview.Size = new System.Drawing.Size(576, 24);
			this.panHintPreview.TabIndex = 17;
			// 
			// labHintPreview
			// 
			this.labHintPreview.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(200)))));
			this.labHintPreview.Dock = System.Windows.Forms.DockStyle.Fill;
			this.labHintPreview.ForeColor = System.Drawing.SystemColors.ControlText;
			this.labHintPreview.Location = new System.Drawing.Point(0, 0);
			this.labHintPreview.Name = "labHintPreview";
			this.labHintPreview.Size = new System.Drawing.Size(576, 24);
			this.labHintPreview.TabIndex = 0;
			this.labHintPreview.Text = "Achtung: Änderungen in der Vorschau werden nicht gespeichert.";
			this.labHintPreview.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// panPreview
			// 
			this.panPreview.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panPreview.Location = new System.Drawing.Point(0, 24);
			this.panPreview.Name = "panPreview";
			this.panPreview.Size = new System.Drawing.Size(576, 542);
			this.panPreview.TabIndex = 18;
			// 
			// FrmPreview
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(576, 566);
			this.Controls.Add(this.panPreview);
			this.Controls.Add(this.panHintPreview);
			this.Name = "FrmPreview";
			this.Text = "Vorschau";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FrmPreview_Closing);
			this.Load += new System.EventHandler(this.FrmPreview_Load);
			this.panHintPreview.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#region Methoden


		/// <summary>
		/// The viewer is built when the form is first loaded, not in the constructor.
		/// </summary>
		private void FrmPreview_Load(object sender, EventArgs e)
		{
			CreateViewer();
		}

		/// <summary>
		/// Erstellt den Viewer im Preview-Fenster
		/// </summary>
		private void CreateViewer()
		{
			try
			{
				/// gesondert zu liefernde Plugins werden erst dann nachgeladen,
				/// wenn diese auch übrhaupt installiert sind
				if (!this.TorderelDocumentViewerPlugInLoaded)
					LoadTorderelDocumentViewerPlugin();

				// The load attempt can leave the flag false; throwing here sends control to the
				// outer handler before DocUserControl is touched, so no viewer is created.
				if (!this.TorderelDocumentViewerPlugInLoaded)
					throw new Exception("Viewer Plugin could not be loaded");

				HostViewer();
			}
			catch (Exception ex)
			{
				// Any failure in plug-in loading or viewer setup ends here; the panel stays empty
				// and the form still opens.
				MessageBox.Show("Die Vollbildvorschau kann nicht angezeigt werden, da ein Ausnahmefehler aufgetreten ist.");
				WriteLogLine("FrmPreview_CreateViewer: Beim Erzeugen des Viewers ist ein Ausnahmefehler aufgetreten\n" + ex.ToString());
			}
		}

		/// <summary>
		/// Configures the viewer and docks it into the preview panel. Kept apart from CreateViewer
		/// because it names WPF types: where WPF is missing, the call fails and CreateViewer reports
		/// the preview as unavailable.
		/// </summary>
		private void HostViewer()
		{
			// The OCR and Rechnung tabs go to the bottom and the status bar is collapsed for
			// every document shown later.
			this.DocUserControl.OcrTabPlacement = TabPlacement.Bottom;
			this.DocUserControl.RechnungTabPlacement = TabPlacement.Bottom;
			this.DocUserControl.StatusBarVisibility = System.Windows.Visibility.Collapsed;

			// ElementHost is the Windows Forms control that can host a WPF element, here the
			// viewer's UserControl.
			ElementHost ehost = new ElementHost();

			ehost.Child = DocUserControl.UserControl;

			// Own try block, so a failing OCR extension is only logged while the viewer is
			// still docked and shown.
			try
			{
				/// Event für die Ocr-Erweiterung anmelden
				WpfViewerExtensionManager extensionManager = new WpfViewerExtensionManager(this.DocUserControl, rootWorkItem, logFile);

				// The context menu is extended only after the extension plug-in has been
				// loaded, and neither step runs unless the OCR extension is installed.
				if (extensionManager.IsOcrViewerExtensionInstalled)
				{
					extensionManager.LoadViewerExtensionPlugin();
					extensionManager.ExtendContextMenu();
				}
				

			}
			catch (Exception exp)
			{
				WriteLogLine("FrmMain_FrmMain: LiveOCR-Komponente konnte nicht vom DFL-Grundsystem ermittelt oder " +
								 "instanziert werden\n" + exp.ToString());
			}
			ehost.Dock = DockStyle.Fill;

			this.panPreview.Controls.Add(ehost);
		}

		/// <summary>
		/// Load TorderelDocumentViewer
		/// </summary>
		private void LoadTorderelDocumentViewerPlugin()
		{
			// Any exception, from a missing service to a failing activation, resets the flag to
			// false, which CreateViewer then turns into its error message.
			try
			{
				//Hilfsobjekt um alle installierten Komponenten bezeichnen zu können
				Torderel.Framework.Environment.IEnvironmentManager iEManager =
					rootWorkItem.Services.Get<Torderel.Framework.Environment.IEnvironmentManager>();

				IPlugInManager pIM = rootWorkItem.Services.Get<IPlugInManager>();

				Torderel.Framework.Environment.IComponent docViewerUserComponent =
					iEManager.GetComponent("R0000091");

				// If the component is missing or not installed, nothing is loaded and the flag
				// keeps its value, so CreateViewer reports the failure.
				if (docViewerUserComponent != null && docViewerUserComponent.IsSuccessfullyInstalled() == true)
				{
					string strPath = docViewerUserComponent.ProgPath;
					#region log4net Plugin initialisieren + einbinden

					IPlugInInfo log4netPlugin =
						new Torderel.Framework.PlugInModel.AssemblyPlugIn("log4net", "log4net", strPath);

					// Registering only when the name is not present yet keeps repeated loads from
					// adding the same assembly twice.
					if (!pIM.PlugIns.Contains("log4net"))
						pIM.PlugIns.Add(log4netPlugin, new PolicyList[0]);

					#endregion

					#region Torderel.DocumentViewerPlugIn->Images dll laden

					IPlugInInfo docViewerUIModulePlugin =
						new Torderel.Framework.PlugInModel.AssemblyPlugIn("Torderel.DocumentViewer.Images",
																		  "Torderel.DocumentViewer.Images", strPath);

					if (!pIM.PlugIns.Contains("Torderel.DocumentViewer.Images"))
						pIM.PlugIns.Add(docViewerUIModulePlugin, new PolicyList[0]);

					#endregion

					#region Torderel.DocumentViewerPlugIn laden
					pIM.LoadPlugIn(null, "Torderel.DocumentViewer.Plugin", false);
					#endregion

					pIM.ActivatePlugIns();

					// Set only after activation has returned without an exception.
					TorderelDocumentViewerPlugInLoaded = true;
				}
			}
			catch (Exception)
			{
				TorderelDocumentViewerPlugInLoaded = false;
			}
		}

		#endregion

		/// <summary>
		/// dient u.a. dem aufräumen...
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void FrmPreview_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Emptying the active document and the document list clears the viewer, if one was
			// made, before the form is hidden.
			if (docUserControl != null)
			{
				DocUserControl.ActiveDocument = null;
				DocUserControl.Documents = null;
			}
			this.Hide();
			// Cancelling the close keeps the form and its viewer alive for reuse; closing the
			// window only hides it.
			e.Cancel = true;
		}

		private void WriteLogLine(string message)
		{
			// Without a log file, messages are dropped silently.
			if (logFile != null)
			{
				logFile.WriteLine(message);
			}
		}
	}
}
