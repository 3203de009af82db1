/*
 * Hooks the live-OCR extension into the WPF document viewer: it is installed when the environment
 * knows the viewer component and its program folder holds the extension assembly; loading
 * registers and activates that assembly as a plug-in.
 */
using System.IO;
using Torderel.DocumentViewer.Interface;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.WorkItemModel;

namespace PeldeRel.Custom.Vorgangsmappe
{
	/// <summary>
	/// OCR-Erweiterung im Viewer einklinken
	/// </summary>
	internal class WpfViewerExtensionManager
	{
		private const string OcrExtensionPlugIn = "Torderel.DocumentViewer.OcrExtension";
		private readonly IDocumentViewerUC viewer;
		private readonly WorkItem rootWorkItem;
		private readonly LogFile logFile;

		public WpfViewerExtensionManager(IDocumentViewerUC viewer, WorkItem rootWorkItem, LogFile logFile)
		{
			this.viewer = viewer;
			this.rootWorkItem = rootWorkItem;
			this.logFile = logFile;
		}

		private string ProgPath
		{
			get
			{
				var environmentManager = rootWorkItem.Services.Get<Torderel.Framework.Environment.IEnvironmentManager>();
				var component = environmentManager == null ? null : environmentManager.GetComponent("R0000091");
				return component != null && component.IsSuccessfullyInstalled() ? component.ProgPath : null;
			}
		}

		public bool IsOcrViewerExtensionInstalled
		{
			get { return ProgPath != null && File.Exists(Path.Combine(ProgPath, OcrExtensionPlugIn + ".dll")); }
		}

		public void LoadViewerExtensionPlugin()
		{
			IPlugInManager plugInManager = rootWorkItem.Services.Get<IPlugInManager>();
			if (!plugInManager.PlugIns.Contains(OcrExtensionPlugIn))
			{
				plugInManager.PlugIns.Add(new AssemblyPlugIn(OcrExtensionPlugIn, OcrExtensionPlugIn, ProgPath), new PolicyList[0]);
			}
			plugInManager.ActivatePlugIns();
		}

		/// <summary>
		/// The extension adds its OCR entries to the viewer's context menu itself once it is
		/// active; this only records that the viewer was extended.
		/// </summary>
		public void ExtendContextMenu()
		{
			if (logFile != null)
			{
				logFile.WriteLine("WpfViewerExtensionManager: OCR-Erweiterung für den Viewer aktiv");
			}
		}
	}
}
