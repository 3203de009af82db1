/*
 * Starts the tool: Main takes an optional file from the first command-line argument, sets the
 * configuration profile and runs the application. Start overrides the base application's start
 * method. It checks the settings file, logs in to the DMS through a COM class named in the
 * settings, builds the binder document for the given file or an empty new one, and runs the main
 * form. Any exception in Start is written to a fresh log file and reported in a final message box.
 */
using System;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.WorkItemModel;
using Torderel.Framework.ConfigurationModel;
using Torderel.Framework.ApplicationModel;
using System.IO;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.Environment;
using System.Windows.Forms;
using System.Reflection;
using Torderel.PeldeRel.Shared.Interfaces.Utilities;

namespace PeldeRel.Custom.Vorgangsmappe
{
	/// <summary>
	/// Summary description for Program.
	/// </summary>
	class Program : Torderel.Framework.ApplicationModel.Application<WorkItem>
	{
		/// <summary>
		/// Stays empty when no usable argument is given, which Start treats as a new, unnamed
		/// binder.
		/// </summary>
		internal static string FileNameToOpen = string.Empty;

		/// <summary>
		/// parst die von der Shell übergebenen Argumente
		/// </summary>
		/// <param name="args"></param>
		static void GetFileNameToOpenFromArgs(string[] args)
		{
			// Download mit Shellinformation
			if (args.Length > 0 && args[0].IndexOf('=') > 0)
			{
				// Text nach dem ersten Gleichheitszeichen
				string strargs = args[0].Substring(args[0].IndexOf('=') + 1);

				// Example: "x=docs\a.bnd" becomes the full path of docs\a.bnd relative to the
				// current directory; an argument without '=' or with '=' at position 0 is ignored.
				var fileInfo = new FileInfo(strargs);

				FileNameToOpen = fileInfo.FullName;
			}
		}

		/// <summary>
		/// Windows Forms and COM activation need the single-threaded apartment.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			//Set FileNameToOpen aus den Kommandoparametren heraus
			GetFileNameToOpenFromArgs(args);

			Program pro = new Program();

			#region DSharp Profil Setzung
			pro.ConfigurationProfile = new Torderel.Framework.ConfigurationModel.AppConfigProfile();
			#endregion

			pro.Run();
		}

		protected override void Start()
		{
			try
			{
				if (!SettingsVorgangsmappe.VerifySettingsFile())
				{
					Messages.ShowErrorMessage(8, SettingsVorgangsmappe._strFilename);
					return;
				}
				//Anmelden am DMS
				Type DmsLogin;
				// With throwOnError true, an unregistered ProgID throws and sends control to the
				// catch block below.
				DmsLogin = ProgIdActivator.GetTypeFromProgID(SettingsVorgangsmappe.GetSourceComponent("bnd"), true);
				if (DmsLogin != null)
				{
					object dlgClass = Activator.CreateInstance(DmsLogin);
					// Login is called late-bound through reflection; a false result only warns,
					// and the main form still opens.
					var bCompLogin = (bool)DmsLogin.InvokeMember("Login", BindingFlags.InvokeMethod, null, dlgClass, new object[] { });
					if (bCompLogin == false)
						MessageBox.Show(
							"Bei der Anmeldung an TORDEREL DMS ist ein Fehler aufgetreten.\nNähere Details finden Sie in der Log-Datei.",
							"TORDEREL DMS", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}

				BinderDocument binderDocument = new BinderDocument();

				if (FileNameToOpen != string.Empty)
				{
					binderDocument.FileName = Path.Combine(FileOps.GetDirectory(FileNameToOpen), FileOps.GetFilename(FileNameToOpen));
					binderDocument.FileExt = FileOps.GetFileExtension(FileNameToOpen);
				}
				else
				{
					binderDocument.FileName = string.Empty;
					// Without a file, the document gets an empty name and the "bnd" extension.
					binderDocument.FileExt = "bnd";
				}

				//Create mainform
				FrmMain frmM = new FrmMain(binderDocument, this.RootWorkItem);
				// Visual styles are enabled before Application.Run shows the form.
				Application.EnableVisualStyles();
				Application.Run(frmM);
			}
			catch (Exception ex)
			{
				// If no directory can be taken from the log file name, the message names a generic
				// location instead.
				string strPath = Path.GetDirectoryName(LogFile.DefaultFilename) ?? "für nutzerspezifische Protokollierungen";

				// Logging has its own try block, so a failing log file does not prevent the
				// message box.
				try
				{
					using (LogFile lFile = new LogFile(LogFile.DefaultFilename))
					{
						lFile.WriteLine("PROGRAMM_START: Schwerwiegender Ausnahmefehler\n\n" + ex);
					}
				}
				catch (Exception)
				{
				}

				MessageBox.Show("In dem Programm Vorgangsmappe ist ein schwerwiegender Ausnahmefehler aufgetreten " +
									 "und musste beendet werden.\n\nDas Fehlerprotokoll hierzu wurde im Verzeichnis " +
									 strPath + " gesichert" , "Vorgangsmappe", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
	}
}
