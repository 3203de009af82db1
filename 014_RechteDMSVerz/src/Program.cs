/*
 * Grants the NetworkService account inheritable folder rights for a DMS Core Server and checks
 * that the built-in Users group has an entry on each archive media drive's root, logging every
 * step through Trace into RechteDMSVerz.log in the server's log folder. Main picks a mode from the
 * first argument and reads install paths and the version from DmsConfigDb. It gathers media
 * folders from the Archive.Server100000n.Config sections of ARCHIEF.INI and reduces them to
 * top-level folders, then to drive roots. Per mode it calls the three SetDirectorySecurity
 * helpers, which each add one allow rule, and GetDirectorySecurityForRootDir, which only reads.
 * Main must set and trim m_dataPath before those calls, and every helper logs and rethrows, so any
 * failure ends in Main's catch with exit code 1.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using System.Threading;
using Torderel.PeldeRel.Shared.Interfaces;
using Microsoft.Win32;

namespace RechteDMSVerz
{
	/// <summary>
	/// Every member is static; the only state the methods share is m_dataPath and the Trace
	/// listener list, to which Main adds the log file before any helper runs.
	/// </summary>
	internal class Program
	{
		/// <summary>
		/// Holds the Core Server data folder, uppercased and cut back before its first \DATA\
		/// segment by Main. SetDirectorySecurityForDataPath compares its argument with this field
		/// to decide whether a failure also goes to the console, so only the main data folder shows
		/// a console message, while a failing media folder is reported only in the log.
		/// </summary>
		private static string m_dataPath = string.Empty;

		/// <summary>
		/// Returns 0 when the grants finish, 1 when the system is unsuitable or anything throws,
		/// and in ROOTRIGHTS mode 3 when every media root passes or 2 when one fails. Known modes
		/// are INSTALL, INSTALLNEW (derived from INSTALL when ARCHIEF.INI is missing), MULTILWDIR
		/// and ROOTRIGHTS; any other word runs the full maintenance branch at the end.
		/// </summary>
		static int Main(string[] args)
		{
			// Stays empty until the log folder is known; the catch below prints it, so an
			// exception before that point shows an empty log path on the console.
			var logFile = string.Empty;
			var regPath = string.Empty;
			var regPathInstall = string.Empty;
			// Counts only the media folders that get their own grant because they lie outside both
			// the data and the program folder; it feeds the summary log lines.
			var mediaDirCount = 0;
			// Receives the uppercased parent folder of each media drive directory, without
			// duplicates, and is later reduced so that no entry lies beneath another.
			var listofMedienDir = new List<string>();
			var mediaPathsFromProgramInternConfigList = new List<string>();
			// Receives the distinct drive roots of the media folders, for example "E:\" for
			// "E:\ARCHIV"; these are the folders the Users check inspects.
			var rootDirOfMediaPaths = new List<string>();
			var callMode = string.Empty;
			var returnCode = 0;
			try
			{
				// Each assignment overwrites the one before it, so a call without arguments runs
				// in WARTUNG mode, which matches none of the named branches and ends in the full
				// maintenance branch.
				if (args.Length == 0)
				{
					callMode = "MULTILWDIR";
					callMode = "INSTALL";
					callMode = "ROOTRIGHTS";
					callMode = "WARTUNG";
				}
				else
				{
					// Uppercasing makes the mode case-insensitive, so "install" and "Install" both
					// select INSTALL; any extra arguments are ignored.
					callMode = args[0].ToUpper();
				}

				// A non-null key marks a 64-bit registry; regPath is used only to choose between
				// the 32-bit and 64-bit log lines further down.
				if (Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\") != null)
				{
					regPath = @"Wow6432Node\";
				}

				var programDirGes = string.Empty;
				// Starts as true so that INSTALL, which skips the installation check below, is
				// treated as a Core Server and uses K0000128 for its log folder.
				var isCoreServer = true;

				if (callMode != "INSTALL")
				{
					// Outside INSTALL the component K0000128 must be installed; otherwise the log
					// folder may still come from K0000127, but the run ends with code 1 once the
					// log is open.
					isCoreServer = DmsConfigDb.IsComponentInstalled(DmsComponentId.K0000128);
				}

				if (isCoreServer)
				{
					// The log folder is uppercased like every other path here, so it and the later
					// string comparisons use one case.
					programDirGes = DmsConfigDb.GetComponentUserLogPath(DmsComponentId.K0000128.ToString()).ToUpper();
				}
				else if (DmsConfigDb.IsComponentInstalled(DmsComponentId.K0000127))
				{
					programDirGes = DmsConfigDb.GetComponentUserLogPath(DmsComponentId.K0000127.ToString()).ToUpper();
				}
				else if (string.IsNullOrEmpty(programDirGes))
				{
					returnCode = 1;
					Trace.WriteLine(string.Format("{0}: ------------------------------- Fehler -------------------------------", DateTime.Now));
					Trace.WriteLine(string.Format("{0}: Sie müssen dieses Programm auf einem System laufen lassen,", DateTime.Now));
					Trace.WriteLine(string.Format("{0}: welches einen PELDEREL Core Server beinhaltet! (NoLogVerz)", DateTime.Now));
					Trace.WriteLine(string.Format("{0}: ", DateTime.Now));
					Trace.WriteLine(string.Format("{0}: ------------------------------- Fehler -------------------------------", DateTime.Now));

					Console.Title = @"Explizite Rechtevergabe für PELDEREL CoreServer-Betreiber 'Netzwerkdienst'";
					Console.Beep();
					Console.WriteLine(@"------------------------------- Fehler -------------------------------");
					Console.WriteLine(@" ");
					Console.WriteLine(@"Sie müssen dieses Programm auf einem System laufen lassen,");
					Console.WriteLine(@"welches einen PELDEREL Core Server beinhaltet (NoLogVerz)!");
					Console.WriteLine(@" ");
					Console.WriteLine(@"Diese Anwendung wird in wenigen Sekunden geschlossen.");
					Console.WriteLine(@" ");
					Console.WriteLine(@"------------------------------- Fehler -------------------------------");
					// The 15-second pause keeps the message readable before the console closes, as
					// its own last line announces; the same pause follows every error block in
					// this file.
					Thread.Sleep(15000);
					return returnCode;
				}

				// The log sits next to the server's own logs. With AutoFlush set each Trace line
				// is written at once, so the file stays complete even when a later step throws or
				// the process ends early.
				logFile = programDirGes + @"\RechteDMSVerz.log";
				var debugLog = new TextWriterTraceListener(logFile);
				Trace.Listeners.Add(debugLog);
				Trace.AutoFlush = true;

				Trace.WriteLine(string.Format("{0}: --------------------------------------------------------------------------", DateTime.Now));
				Trace.WriteLine(string.Format("{0}: RechteDMSVerz.exe (V. 8.12 Build 03) -> Start(Aufrufparameter: {1})", DateTime.Now, callMode));

				// Reached when only K0000127 supplied the log folder: the reason is written to the
				// log, which is now open, and the run ends with code 1.
				if (!isCoreServer)
				{
					returnCode = 1;
					Trace.WriteLine(string.Format("{0}: ------------------------------- Fehler -------------------------------", DateTime.Now));
					Trace.WriteLine(string.Format("{0}: Sie müssen dieses Programm auf einem System laufen lassen,", DateTime.Now));
					Trace.WriteLine(string.Format("{0}: welches einen PELDEREL Core Server beinhaltet!", DateTime.Now));
					Trace.WriteLine(string.Format("{0}: ", DateTime.Now));
					Trace.WriteLine(string.Format("{0}: ------------------------------- Fehler -------------------------------", DateTime.Now));

					Console.Title = @"Explizite Rechtevergabe für PELDEREL CoreServer-Betreiber 'Netzwerkdienst'";
					Console.Beep();
					Console.WriteLine(@"------------------------------- Fehler -------------------------------");
					Console.WriteLine(@" ");
					Console.WriteLine(@"Sie müssen dieses Programm auf einem System laufen lassen,");
					Console.WriteLine(@"welches einen PELDEREL Core Server beinhaltet!");
					Console.WriteLine(@" ");
					Console.WriteLine(@"Diese Anwendung wird in wenigen Sekunden geschlossen.");
					Console.WriteLine(@" ");
					Console.WriteLine(@"------------------------------- Fehler -------------------------------");
					Thread.Sleep(15000);
					Trace.Close();
					return returnCode;
				}

				// The component record supplies the version and the install time; without it none
				// of the later steps can run, so a null record also ends the run with code 1.
				var dmsComponent = DmsConfigDb.GetConfigDbComponent(DmsComponentId.K0000128.ToString());
				string dMSVersion;
				string dMSVersionPro;
				if (dmsComponent != null)
				{
					Trace.WriteLine(string.Format("{0}: DmsConfigDb.GetConfigDbComponent(K0000128) erfolgreich", DateTime.Now));
					dMSVersion = dmsComponent.ComponentVersion;

					// A leading '3' becomes '1' for display, for example "3.5A" gives "1.5A" and
					// "3.38" gives "1.38"; "7.1" or "8.12" stay as they are. Only log and console
					// text use dMSVersionPro, while every switch below matches on dMSVersion.
					if (!string.IsNullOrEmpty(dMSVersion) && dMSVersion[0] == '3')
					{
						var tempVersion = dMSVersion;
						tempVersion = tempVersion.Remove(0, 1);
						tempVersion = tempVersion.Insert(0, "1");
						dMSVersionPro = tempVersion;
					}
					else
					{
						dMSVersionPro = dMSVersion;
					}
				}
				else
				{
					Trace.WriteLine(string.Format("{0}: DmsConfigDb.GetConfigDbComponent(K0000128) nicht erfolgreich!", DateTime.Now));
					returnCode = 1;
					Trace.WriteLine(string.Format("{0}: ------------------------------- Fehler -------------------------------", DateTime.Now));
					Trace.WriteLine(string.Format("{0}: Sie müssen dieses Programm auf einem System laufen lassen,", DateTime.Now));
					Trace.WriteLine(string.Format("{0}: welches einen PELDEREL Core Server beinhaltet!", DateTime.Now));
					Trace.WriteLine(string.Format("{0}: ------------------------------- Fehler -------------------------------", DateTime.Now));

					Console.Title = @"Explizite Rechtevergabe für PELDEREL CoreServer-Betreiber 'Netzwerkdienst'";
					Console.Beep();
					Console.WriteLine(@"------------------------------- Fehler -------------------------------");
					Console.WriteLine(@" ");
					Console.WriteLine(@"Sie müssen dieses Programm auf einem System laufen lassen,");
					Console.WriteLine(@"welches einen PELDEREL Core Server beinhaltet!");
					Console.WriteLine(@" ");
					Console.WriteLine(@"------------------------------- Fehler -------------------------------");
					Thread.Sleep(15000);
					Trace.Close();
					return returnCode;
				}

				// Install time is only written to the log and shown in notices; no decision
				// depends on it.
				var dMSInstallTime = dmsComponent.InstallTime;

				// Program and data paths are uppercased so the later Contains, StartsWith and
				// IndexOf checks match the uppercased media paths regardless of how the
				// configuration spelled them.
				var progPath = DmsConfigDb.GetComponentProgPath(DmsComponentId.K0000128.ToString()).ToUpper();                                            
				m_dataPath = DmsConfigDb.GetComponentDataPath(DmsComponentId.K0000128.ToString(), null, "DATA").ToUpper();
				// The ProgramData path always ends in \PELDEREL and is never empty; ARCHIEF.INI is
				// expected directly inside it.
				var dMSProgramData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData).ToUpper() + @"\PELDEREL";
				var archief = dMSProgramData + @"\ARCHIEF.INI";

				// All four values are needed for the grants and the version switches; if any is
				// empty the run stops with code 1 before any folder is changed.
				if (string.IsNullOrEmpty(progPath) || string.IsNullOrEmpty(m_dataPath) || string.IsNullOrEmpty(dMSProgramData) || string.IsNullOrEmpty(dMSVersion))
				{
					returnCode = 1;
					Trace.WriteLine(string.Format("{0}: ------------------------------- Fehler -------------------------------", DateTime.Now));
					Trace.WriteLine(string.Format("{0}: Sie müssen dieses Programm auf einem System laufen lassen,", DateTime.Now));
					Trace.WriteLine(string.Format("{0}: welches einen PELDEREL Core Server beinhaltet!", DateTime.Now));
					Trace.WriteLine(string.Format("{0}: Es konnte einer der folgenden Informationen nicht ermittelt werden:", DateTime.Now));
					Trace.WriteLine(string.Format("{0}: - ProgrammPfad, DatenPfad oder ProgramData-Pfad", DateTime.Now));
					Trace.WriteLine(string.Format("{0}: - DMS-Version", DateTime.Now));
					Trace.WriteLine(string.Format("{0}: ", DateTime.Now));
					Trace.WriteLine(string.Format("{0}: ------------------------------- Fehler -------------------------------", DateTime.Now));

					Console.Title = @"Explizite Rechtevergabe für PELDEREL CoreServer-Betreiber 'Netzwerkdienst'";
					Console.Beep();
					Console.WriteLine(@"------------------------------- Fehler -------------------------------");
					Console.WriteLine(@" ");
					Console.WriteLine(@"Sie müssen dieses Programm auf einem System laufen lassen,");
					Console.WriteLine(@"welches einen PELDEREL Core Server beinhaltet!");
					Console.WriteLine(@" ");
					Console.WriteLine(@"Es konnte einer der folgenden Informationen nicht ermittelt werden: ");
					Console.WriteLine(@"- ProgrammPfad, DatenPfad oder ProgramData-Pfad");
					Console.WriteLine(@"- DMS-Version");
					Console.WriteLine(@" ");
					Console.WriteLine(@"Diese Anwendung wird in wenigen Sekunden geschlossen.");
					Console.WriteLine(@" ");
					Console.WriteLine(@"------------------------------- Fehler -------------------------------");
					Thread.Sleep(15000);
					Trace.Close();
					return returnCode;
				}

				// Without ARCHIEF.INI no media folders can be found. INSTALL then turns into
				// INSTALLNEW, which skips the INI checks and grants only data, ProgramData and
				// program folders; other modes just log the gap and continue with an empty media
				// list.
				if (!File.Exists(archief))
				{
					if (callMode == "INSTALL")
					{
						callMode = "INSTALLNEW";
						Trace.WriteLine(string.Format("{0}: {1}", DateTime.Now, string.Format("callMode: {0}", callMode)));
					}
					else
					{
						Trace.WriteLine(string.Format("{0}:   Archief.ini -> nicht gefunden; kein Feststellen der MedienVerz möglich!", DateTime.Now));
					}
				}
				else
				{
					// Nine fixed section names are probed; a section missing from the file returns
					// the default text for DriveCount and is skipped by the check below.
					mediaPathsFromProgramInternConfigList.Add("Archive.Server1000001.Config");
					mediaPathsFromProgramInternConfigList.Add("Archive.Server1000002.Config");
					mediaPathsFromProgramInternConfigList.Add("Archive.Server1000003.Config");
					mediaPathsFromProgramInternConfigList.Add("Archive.Server1000004.Config");
					mediaPathsFromProgramInternConfigList.Add("Archive.Server1000005.Config");
					mediaPathsFromProgramInternConfigList.Add("Archive.Server1000006.Config");
					mediaPathsFromProgramInternConfigList.Add("Archive.Server1000007.Config");
					mediaPathsFromProgramInternConfigList.Add("Archive.Server1000008.Config");
					mediaPathsFromProgramInternConfigList.Add("Archive.Server1000009.Config");

					foreach (var configValue in mediaPathsFromProgramInternConfigList)
					{
						// ReadValue hands back the default text when section or key is absent, so
						// comparing with that exact string separates "not configured" from a real
						// count.
						var driveCount1 = ReadValue(configValue, "DriveCount", archief);
						if (driveCount1 == "<Zugriff schief gegangen>")
						{
							continue;
						}

						driveCount1 = driveCount1.Trim();
						// The count must parse as an integer after trimming, so " 2 " works; a
						// non-numeric value skips the section without a log line, and 0 or a
						// negative number runs no iteration.
						if (int.TryParse(driveCount1, out var driveCount2))
						{
							Trace.WriteLine(string.Format("{0}: LaufwerksVerz feststellen:", DateTime.Now));
							for (var driveInt = 1; driveInt <= driveCount2; driveInt++)
							{
								// Keys are Directory1 up to Directory{count}; with DriveCount 2
								// the loop reads Directory1 and Directory2 from the same section.
								var dataPath = ReadValue(configValue, "Directory" + driveInt, archief);
								var lastPos = dataPath.LastIndexOf(@"\", StringComparison.Ordinal);
								// Cutting at the last backslash keeps the parent folder, so
								// "E:\ARCHIV\LW1" becomes "E:\ARCHIV". A value without a
								// backslash, including the default text of a missing key, gives -1
								// and is skipped; a leading backslash gives 0 and is skipped too.
								if (lastPos > 0)
								{
									var rootDataPath = dataPath.Remove(lastPos);
									Trace.WriteLine(string.Format("{0}:  Pfad von LW{1}: {2}", DateTime.Now, driveInt, rootDataPath));
									// Entries are compared uppercased, so "e:\archiv" and
									// "E:\ARCHIV" from different sections end up as one entry.
									if (!listofMedienDir.Contains(rootDataPath.ToUpper()))
									{
										listofMedienDir.Add(rootDataPath.ToUpper());
									}
								}
							}
						}
					}

					Trace.WriteLine(string.Format("{0}: Anzahl MedienDir -> {1}", DateTime.Now, listofMedienDir.Count));
					var temp0 = string.Join(",", listofMedienDir);
					Trace.WriteLine(string.Format("{0}: Medien Pfade vor  Sortierung -> {1}", DateTime.Now, temp0));

					// Sorting by length puts every folder ahead of any longer path that starts
					// with it, which the loop below needs so that a parent removes its children
					// and not the reverse.
					listofMedienDir = listofMedienDir.OrderBy(medienDir => medienDir.Length).ToList();
					Trace.WriteLine(string.Format("{0}: Anzahl MedienDir -> {1}", DateTime.Now, listofMedienDir.Count));
					var temp1 = string.Join(",", listofMedienDir);
					Trace.WriteLine(string.Format("{0}: Medien Pfade nach Sortierung -> {1}", DateTime.Now, temp1));

					// Each pass keeps the entry at the current index and drops every later entry
					// that starts with it. Example: "D:\A", "E:\C", "D:\A\B" sorted by length
					// gives "D:\A", "E:\C", "D:\A\B"; the first pass leaves "D:\A", "E:\C", and
					// the loop stops because index 1 is no longer below Count - 1.
					var inxiDir = 0;
					while (inxiDir < listofMedienDir.Count -1 )
					{
						// The entry is saved first because the filter also removes it, as every
						// string starts with itself; Insert then puts it back at the same index,
						// so earlier entries keep their positions.
						var zgd = listofMedienDir[inxiDir];
						// ToList runs the filter before the assignment, so the lambda still reads
						// the old list when it looks up the entry at inxiDir.
						listofMedienDir = listofMedienDir.Where(medienDir => !(medienDir + @"\").StartsWith(listofMedienDir[inxiDir] + @"\")).ToList();
						listofMedienDir.Insert(inxiDir, zgd);
						
						var temp2 = string.Join(",", listofMedienDir);
						Trace.WriteLine(string.Format("{0}: Medien Pfade nach Vergleich -> {1}", DateTime.Now, temp2));
						inxiDir = inxiDir +1;
					}
				}

				// Every remaining media folder is mapped to its drive root, for example
				// "E:\ARCHIV" to "E:\"; several folders on one drive yield a single root entry.
				for (var ii1 = 0; ii1 <= listofMedienDir.Count - 1; ii1++)
				{
					var rootRootMedien = new DirectoryInfo(listofMedienDir[ii1]);
					if (!rootDirOfMediaPaths.Contains(rootRootMedien.Root.FullName.ToUpper()))
					{
						Trace.WriteLine(string.Format("{0}: RootDir von Medium {1}: '{2}'", DateTime.Now, ii1, rootRootMedien.Root.FullName.ToUpper()));
						rootDirOfMediaPaths.Add(rootRootMedien.Root.FullName.ToUpper());
					}
				}

				var temp = string.Join(",", rootDirOfMediaPaths);
				Trace.WriteLine(string.Format("{0}: RootDir's der Medien: '{1}'", DateTime.Now, temp));

				// This bitness line is the only place regPath is used.
				if (string.IsNullOrEmpty(regPath))
				{
					Trace.WriteLine(string.Format("{0}: Es handelt sich um ein 32-Bit System.", DateTime.Now));
				}
				else
				{
					Trace.WriteLine(string.Format("{0}: Es handelt sich um ein 64-Bit System.", DateTime.Now));
				}

				Trace.WriteLine(string.Format("{0}: DMS-Version in Registry -> 'V {1}'", DateTime.Now, dMSVersion));
				Trace.WriteLine(string.Format("{0}: DMS-Version -> {1}", DateTime.Now, dMSVersionPro));

				// The version switch only writes a descriptive log line; unknown versions land in
				// the default case and change nothing about the run.
				switch (dMSVersion)
				{
					case "2.8":
					case "3.2":
					case "3.3":
						Trace.WriteLine(string.Format("{0}: DMS pro {1} der DVD 5.0/DVD 6.1 --> alte Ablage der CoreServer-INI's im Program-Verz",
							DateTime.Now, dMSVersionPro));
						break;
					case "3.35":
						Trace.WriteLine(string.Format("{0}: DMS pro 1.35a-1.35c der DVD 14.0P, 14.1P, 14.2P oder 15.0P  --> 'aktuelle Ablage' der CoreServer-INI's unter %programdata%\\PELDEREL\\*.*",
							DateTime.Now));
						break;
					case "3.37":
						Trace.WriteLine(string.Format("{0}: DMS-Version gefunden: DMS pro 1.37 der DVD 7.0  --> 'aktuelle Ablage' der CoreServer-INI's unter %programdata%\\PELDEREL\\*.*",
							DateTime.Now));
						break;
					case "3.38":
						Trace.WriteLine(string.Format("{0}: DMS Pro 1.38 der DVD 8.0  --> 'aktuelle Ablage' der CoreServer-INI's unter %programdata%\\PELDEREL\\*.*",
							DateTime.Now));
						break;
					case "3.4A":
						Trace.WriteLine(string.Format("{0}: DMS Pro 1.4A der DVD 8.2a  --> 'aktuelle Ablage' der CoreServer-INI's unter %programdata%\\PELDEREL\\*.*",
							DateTime.Now));
						break;
					case "3.5A":
					case "3.5B":
					case "3.5C":
					case "3.5D":
					case "3.5E":
					case "3.5F":
					case "3.5G":
						Trace.WriteLine(string.Format("{0}: DMS Pro {1} der DVD 8.2x  --> 'aktuelle Ablage' der CoreServer-INI's unter %programdata%\\PELDEREL\\*.*",
							DateTime.Now, dMSVersionPro));
						break;
					case "3.5":
						Trace.WriteLine(string.Format("{0}: DMS Pro 1.5 der DVD 8.2  --> 'aktuelle Ablage' der CoreServer-INI's unter %programdata%\\PELDEREL\\*.*",
							DateTime.Now));
						break;
					case "3.51":
					case "3.53":
						Trace.WriteLine(string.Format("{0}: DMS Pro  {1} SR für DMS 1.5 --> 'aktuelle Ablage' der CoreServer-INI's unter %programdata%\\PELDEREL\\*.*",
							DateTime.Now, dMSVersionPro));
						break;
					case "3.6B":
						Trace.WriteLine(string.Format("{0}: DMS Pro  {1} Pilotversion  --> 'aktuelle Ablage' der CoreServer-INI's unter %programdata%\\PELDEREL\\*.*",
							DateTime.Now, dMSVersionPro));
						break;
					case "3.6":
						Trace.WriteLine(string.Format("{0}: DMS Pro 1.6 der DVD 9.0  --> 'aktuelle Ablage' der CoreServer-INI's unter %programdata%\\PELDEREL\\*.*",
							DateTime.Now));
						break;
					case "3.61":
						Trace.WriteLine(string.Format("{0}: DMS Pro 1.61 SR (Patchday 26.06.2016) --> 'aktuelle Ablage' der CoreServer-INI's unter %programdata%\\PELDEREL\\*.*",
							DateTime.Now));
						break;
					case "3.7":
						Trace.WriteLine(string.Format("{0}: DMS Pro 1.7 (07.2015) der DVD 9.0 --> 'aktuelle Ablage' der CoreServer-INI's unter %programdata%\\PELDEREL\\*.*",
							DateTime.Now));
						break;
					case "3.71":
						Trace.WriteLine(string.Format("{0}: DMS Pro 1.71 - Patch (28.08.2015) für DVD 9.0 --> 'aktuelle Ablage' der CoreServer-INI's unter %programdata%\\PELDEREL\\*.*",
							DateTime.Now));
						break;
					case "3.72":
						Trace.WriteLine(string.Format("{0}: DMS Pro 1.72 - Patch (30.10.2015) für DVD 9.0 --> 'aktuelle Ablage' der CoreServer-INI's unter %programdata%\\PELDEREL\\*.*",
							DateTime.Now));
						break;
					case "3.73":
						Trace.WriteLine(string.Format("{0}: DMS Pro 1.73 - Patch (11.12.2015) für DVD 9.0 --> 'aktuelle Ablage' der CoreServer-INI's unter %programdata%\\PELDEREL\\*.*",
							DateTime.Now));
						break;
					case "7.0E":
						Trace.WriteLine(string.Format("{0}: DMS Pro 7.0E (04.2016) Pilotversion für DVD 10.0B --> 'aktuelle Ablage' der CoreServer-INI's unter %programdata%\\PELDEREL\\*.*",
							DateTime.Now));
						break;
					case "7.0F":
						Trace.WriteLine(string.Format("{0}: DMS Pro 7.0F (Patchday 29.04.04.2016) SR für DVD 10.0B --> 'aktuelle Ablage' der CoreServer-INI's unter %programdata%\\PELDEREL\\*.*",
							DateTime.Now));
						break;
					case "7.0G":
						Trace.WriteLine(string.Format("{0}: DMS Pro 7.0G (Patchday 13.05.2016) SR für DVD 10.0B --> 'aktuelle Ablage' der CoreServer-INI's unter %programdata%\\PELDEREL\\*.*",
							DateTime.Now));
						break;
					case "7.0":
						Trace.WriteLine(string.Format("{0}: DMS Pro 7.0 (19.05.2016) Stabi-Version für DVD 10.0C --> 'aktuelle Ablage' der CoreServer-INI's unter %programdata%\\PELDEREL\\*.*",
							DateTime.Now));
						break;
					case "7.01":
						Trace.WriteLine(string.Format("{0}: DMS Pro 7.01 / Patch für DVD 10.0C (24.06.2016) --> 'aktuelle Ablage' der CoreServer-INI's unter %programdata%\\PELDEREL\\*.*",
							DateTime.Now));
						break;
					case "7.02":
						Trace.WriteLine(string.Format("{0}: DMS Pro 7.02 / Patch für DVD 10.0C (01.07.2016) --> 'aktuelle Ablage' der CoreServer-INI's unter %programdata%\\PELDEREL\\*.*",
							DateTime.Now));
						break;
					case "7.1":
						Trace.WriteLine(string.Format("{0}: DMS Pro 7.1 (07.2016) für DVD 10.0 --> 'aktuelle Ablage' der CoreServer-INI's unter %programdata%\\PELDEREL\\*.*",
							DateTime.Now));
						break;
					case "7.11":
						Trace.WriteLine(string.Format("{0}: DMS Pro 7.11 - Patch (28.10.2016) für DVD 10.0 --> 'aktuelle Ablage' der CoreServer-INI's unter %programdata%\\PELDEREL\\*.*",
							DateTime.Now));
						break;
					case "8.0E":
						Trace.WriteLine(string.Format("{0}: DMS Pro 8.0E für DVD 11.0B --> 'aktuelle Ablage' der CoreServer-INI's unter %programdata%\\PELDEREL\\*.*",
							DateTime.Now));
						break;
					case "8.0":
						Trace.WriteLine(string.Format("{0}: DMS Pro 8.0 für DVD 11.0C --> 'aktuelle Ablage' der CoreServer-INI's unter %programdata%\\PELDEREL\\*.*",
							DateTime.Now));
						break;
					case "8.01":
						Trace.WriteLine(string.Format("{0}: DMS Pro 8.01 für DVD 11.0C SR --> 'aktuelle Ablage' der CoreServer-INI's unter %programdata%\\PELDEREL\\*.*",
							DateTime.Now));
						break;
					case "8.1":
						Trace.WriteLine(string.Format("{0}: DMS Pro 8.1 für DVD 11.0 --> 'aktuelle Ablage' der CoreServer-INI's unter %programdata%\\PELDEREL\\*.*",
							DateTime.Now));
						break;
					case "8.11":
						Trace.WriteLine(string.Format("{0}: DMS Pro 8.11 für DVD 11.0 SR 09/2017 --> 'aktuelle Ablage' der CoreServer-INI's unter %programdata%\\PELDEREL\\*.*",
							DateTime.Now));
						break;
					case "8.12":
						Trace.WriteLine(string.Format("{0}: DMS Pro 8.12 für DVD 11.0 SR 11/2017 --> 'aktuelle Ablage' der CoreServer-INI's unter %programdata%\\PELDEREL\\*.*",
							DateTime.Now));
						break;

					default:
						Trace.WriteLine(string.Format("{0}: DMS pro ??? --> Version kennt dieser Stand der Rechtevergabe nicht --> 'aktuelle Ablage' der CoreServer-INI's unter %programdata%\\PELDEREL\\*.*",
							DateTime.Now));
						break;
				}

				Trace.WriteLine(string.Format("{0}: DMS-Logpfad -> {1}", DateTime.Now, programDirGes));
				Trace.WriteLine(string.Format("{0}: DMS-Programmpfad -> {1}", DateTime.Now, progPath));

				Trace.WriteLine(string.Format("{0}:  Datenpfad vor abschneiden -> {1}", DateTime.Now, m_dataPath));
				// The data path is cut before its first \DATA\ segment, so "D:\DMS\DATA\ARCHIV"
				// becomes "D:\DMS" and the later grant covers the whole server folder. A path
				// ending in "\DATA" without a following backslash, or starting with \DATA\, stays
				// as it is.
				var indexOfDataSubDir = m_dataPath.IndexOf(@"\DATA\", StringComparison.Ordinal);
				if (indexOfDataSubDir > 0)
				{
					var temp2 = m_dataPath.Remove(indexOfDataSubDir);
					Trace.WriteLine(string.Format("{0}:  Datenpfad nach abschneiden -> {1}", DateTime.Now, temp2));
					m_dataPath = temp2;
					Trace.WriteLine(string.Format("{0}: DMS-Datenpfad -> {1}", DateTime.Now, m_dataPath));
				}

				Trace.WriteLine(string.Format("{0}: DMS-ProgramData-Pfad -> {1}", DateTime.Now, dMSProgramData));
				Trace.WriteLine(string.Format("{0}: Anzahl MedienDir -> {1}", DateTime.Now, listofMedienDir.Count));
				var temp3 = string.Join(",", listofMedienDir);
				Trace.WriteLine(string.Format("{0}: Medien Pfade -> {1}", DateTime.Now, temp3));
				Trace.WriteLine(string.Format("{0}: Medien Dir -> {1}", DateTime.Now, temp));
				Trace.WriteLine(string.Format("{0}: InstallTime:        {1}", DateTime.Now, dMSInstallTime));

				// INSTALLNEW needs no INI files and skips this block. INSTALL, MULTILWDIR and
				// ROOTRIGHTS look up the INI files without checking the version; every other mode
				// first rejects the old versions listed in the inner switch.
				switch (callMode)
				{
					case "INSTALLNEW":
						break;
					default:
					{
						if (callMode == "INSTALL" || callMode == "MULTILWDIR" || callMode == "ROOTRIGHTS")
						{
							Trace.WriteLine(string.Format("{0}: Es liegt die 'aktuelle Ablage' der CoreServer-INI's im %programdata%\\PELDEREL-Verz vor", DateTime.Now));
							var programDataDir = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

							// If ARCHIEF.INI is absent the PELDEREL folder is created when
							// missing, so the later ProgramData grant in INSTALL mode finds an
							// existing folder instead of throwing.
							var programDataDirPeldeRel = programDataDir + @"\PELDEREL\";
							if (File.Exists(programDataDirPeldeRel + "ARCHIEF.INI"))
							{
								archief = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\PELDEREL\ARCHIEF.INI";
								Trace.WriteLine(string.Format("{0}:   Archief.ini -> gefunden -> {1}", DateTime.Now, archief));
							}
							else
							{
								Trace.WriteLine(string.Format("{0}:   Archief.ini -> nicht gefunden", DateTime.Now));
								if (!Directory.Exists(programDataDirPeldeRel))
								{
									Trace.WriteLine(string.Format("{0}:   Verz. %programdata%\\PELDEREL nicht gefunden, wird jetzt angelegt!", DateTime.Now));
									var di = Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\PELDEREL");
									Trace.WriteLine(string.Format("{0}:   Verz. %programdata%\\PELDEREL wurde angelegt!", DateTime.Now));
								}
								else
								{
									Trace.WriteLine(string.Format("{0}:   Verz. %programdata%\\PELDEREL gefunden", DateTime.Now));
								}
							}
							
							// regPathInstall is set only when PROGRAM.INI exists; if it stays
							// empty, the check after this switch ends the run with code 1.
							if (File.Exists(programDataDirPeldeRel + "PROGRAM.INI"))
							{
								regPathInstall = programDataDir + @"\PELDEREL\PROGRAM.INI";
								Trace.WriteLine(string.Format("{0}:   program.ini -> gefunden -> {1}", DateTime.Now, regPathInstall));
							}
							else
							{
								Trace.WriteLine(string.Format("{0}:   program.ini -> nicht gefunden", DateTime.Now));
							}
						}
						else
						{
							// Versions 2.8, 3.2 and 3.3 end the run with code 1 and a console
							// message. The two text cases match only when the component reports
							// exactly that text, since dMSVersion is compared as it is.
							switch (dMSVersion)
							{
								case "2.8":
								case "3.2":
								case "3.3":
								case "falsche DMSVersion":
									returnCode = 1;
									Trace.WriteLine(string.Format("{0}: ------------------------------- Fehler -------------------------------", DateTime.Now));
									Trace.WriteLine(string.Format("{0}: Folgende DMS-Version wurde gefunden: V {1} ({2})", DateTime.Now, dMSVersionPro, dMSVersion));
									Trace.WriteLine(string.Format("{0}:   InstallTime:        {1}", DateTime.Now, dMSInstallTime));
									Trace.WriteLine(string.Format("{0}: Diese Version verwendet nicht den 'Netzwerkdienst' zum Betreiben", DateTime.Now));
									Trace.WriteLine(string.Format("{0}: des DMS CoreServers!", DateTime.Now));
									Trace.WriteLine(string.Format("{0}: ------------------------------- Fehler -------------------------------", DateTime.Now));

									Console.Title = @"Explizite Rechtevergabe für PELDEREL CoreServer-Betreiber 'Netzwerkdienst'";
									Console.Beep();
									Console.WriteLine(@"------------------------------- Fehler -------------------------------");
									Console.WriteLine(@" ");
									Console.WriteLine(@"Folgende DMS-Version wurde gefunden: V " + dMSVersionPro + " (" + dMSVersion + ")");
									Console.WriteLine(@"  InstallTime:        " + dMSInstallTime);
									Console.WriteLine(@" ");
									Console.WriteLine(@"Diese Version verwendet nicht den 'Netzwerkdienst' zum Betreiben");
									Console.WriteLine(@"des DMS CoreServers!");
									Console.WriteLine(@"Somit können auch keine expliziten Rechte für den 'Netzwerkdienst'");
									Console.WriteLine(@"vergeben werden.");
									Console.WriteLine(@" ");
									Console.WriteLine(@"Details zum Fehlverhalten, siehe " + logFile);
									Console.WriteLine(@" ");
									Console.WriteLine(@"------------------------------- Fehler -------------------------------");
									Thread.Sleep(15000);
									Trace.Close();
									return returnCode;

								case "neueINI-Ablage":
									Trace.WriteLine(string.Format("{0}:   InstallTime:        {1}", DateTime.Now, dMSInstallTime));
									Trace.WriteLine(string.Format("{0}: Es liegt die 'aktuelle Ablage' der CoreServer-INI's im %programdata%\\PELDEREL-Verz vor", DateTime.Now));
									var programDataDir = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
									if (File.Exists(programDataDir + @"\PELDEREL\ARCHIEF.INI"))
									{
										archief = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\PELDEREL\ARCHIEF.INI";
										Trace.WriteLine(string.Format("{0}:   Archief.ini -> gefunden -> {1}", DateTime.Now, archief));
									}
									else
									{
										Trace.WriteLine(string.Format("{0}:   Archief.ini -> nicht gefunden", DateTime.Now));
									}
									
									if (File.Exists(programDataDir + @"\PELDEREL\PROGRAM.INI"))
									{
										regPathInstall = programDataDir + @"\PELDEREL\PROGRAM.INI";
										Trace.WriteLine(string.Format("{0}:   program.ini -> gefunden -> {1}", DateTime.Now, regPathInstall));
									}
									else
									{
										Trace.WriteLine(string.Format("{0}:   program.ini -> nicht gefunden", DateTime.Now));
									}
									break;

								// Any other version takes the same INI lookup as the named modes,
								// after logging the version and install time.
								default:
									Trace.WriteLine(string.Format("{0}: DMS-Version gefunden: DMS pro V {1} ({2}) --> 'aktuelle Ablage' der CoreServer-INI's unter %programdata%\\PELDEREL\\*.*",
										DateTime.Now, dMSVersionPro, dMSVersion));
									Trace.WriteLine(string.Format("{0}:   InstallTime:        {1}", DateTime.Now, dMSInstallTime));
									Trace.WriteLine(string.Format("{0}: Es liegt die 'aktuelle Ablage' der CoreServer-INI's im %programdata%\\PELDEREL-Verz vor", DateTime.Now));
									programDataDir = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

									if (File.Exists(programDataDir + @"\PELDEREL\ARCHIEF.INI"))
									{
										archief = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\PELDEREL\ARCHIEF.INI";
										Trace.WriteLine(string.Format("{0}:   Archief.ini -> gefunden -> {1}", DateTime.Now, archief));
									}
									else
									{
										Trace.WriteLine(string.Format("{0}:   Archief.ini -> nicht gefunden", DateTime.Now));
									}

									if (File.Exists(programDataDir + @"\PELDEREL\PROGRAM.INI"))
									{
										regPathInstall = programDataDir + @"\PELDEREL\PROGRAM.INI";
										Trace.WriteLine(string.Format("{0}:   program.ini -> gefunden -> {1}", DateTime.Now, regPathInstall));
									}
									else
									{
										Trace.WriteLine(string.Format("{0}:   program.ini -> nicht gefunden", DateTime.Now));
									}
									break;
							}
						}

						break;

						}
					}


				// archief still holds the path built from ProgramData, so in practice this exit
				// depends on PROGRAM.INI being found; it writes to the log only, without a console
				// message or pause.
				if (callMode != "INSTALLNEW")
				{
					if (string.IsNullOrEmpty(regPathInstall) || string.IsNullOrEmpty(archief))
					{
						returnCode = 1;
						Trace.WriteLine(string.Format("{0}:   program.ini und/oder archief.ini -> nicht gefunden", DateTime.Now));
						Trace.WriteLine(string.Format("{0}:   RechteDMSVerz.exe -> Fehler!", DateTime.Now));
						Trace.Close();
						return returnCode;
					}
				}

				// The serial number from the System section of PROGRAM.INI is only logged; when it
				// is missing an error line is written, but returnCode is not changed and the run
				// goes on.
				if (callMode != "INSTALLNEW" && callMode != "ROOTRIGHTS")
				{
					var sbslnr = new StringBuilder(255);
					NativeMethods.GetPrivateProfileString("System", "SerNr", "", sbslnr, 255, regPathInstall);
					if (string.IsNullOrEmpty(sbslnr.ToString()))
					{
						Trace.WriteLine(string.Format("{0}: Fehler -> Seriennummer nicht vorhanden!", DateTime.Now));
						Trace.WriteLine(string.Format("{0}: RechteDMSVerz.exe -> Fehler!", DateTime.Now));
					}
					else
					{
						Trace.WriteLine(string.Format("{0}: Seriennummer -> {1}", DateTime.Now, sbslnr));
					}
				}

				// Only the absence of the Broker PW entry is logged; the value read is never
				// written anywhere.
				if (callMode != "INSTALLNEW" && callMode != "ROOTRIGHTS")
				{
					var sbmmcpww = new StringBuilder(255);
					NativeMethods.GetPrivateProfileString("Broker", "PW", "", sbmmcpww, 255, archief);
					if (string.IsNullOrEmpty(sbmmcpww.ToString()))
					{
						Trace.WriteLine(string.Format("{0}: Eintrag 'PW für mmc' nicht vorhanden!", DateTime.Now));
					}
				}

				// ROOTRIGHTS grants nothing and only reports: returnCode starts at 3 and drops to
				// 2 as soon as one root fails, so no media roots at all also yields 3. It returns
				// before any of the grant branches below.
				if (callMode == "ROOTRIGHTS")
				{
					Trace.WriteLine(string.Format("{0}: Überprüfung der RootRechte der MedienVerz für das ServiceTool", DateTime.Now));
					returnCode = 3;
					foreach (var medium in rootDirOfMediaPaths)
					{
						Trace.WriteLine(string.Format("{0}:  Notwendige Rechte für Root-Verzeichnis: '{1}' des vorhandenen Medien-Verzeichnisses für SystemUser 'Netzwerkdienst' vorhanden?", DateTime.Now, medium));
						var hasRightsOk = GetDirectorySecurityForRootDir(medium, logFile);
						if (hasRightsOk == false)
						{
							Trace.WriteLine(string.Format("{0}: Notwendige Rechte für Root-Verzeichnis: '{1}' des vorhandenen Medien-Verzeichnisses NICHT VORHANDEN! --> ReturnCode: 2 für Rote Lampe", DateTime.Now, medium));
							returnCode = 2;
						}
						else
						{
							Trace.WriteLine(string.Format("{0}: Notwendige Rechte für Root-Verzeichnis: '{1}' des vorhandenen Medien-Verzeichnisses sind vorhanden!", DateTime.Now, medium));
						}
					}
					// This summary line is written whatever the loop found; the return code on the
					// next line carries the actual result.
					Trace.WriteLine(string.Format("{0}: Notwendige Rechte für Root-Verzeichnisse der vorhandenen Medien-Verzeichnisse sind vorhanden!", DateTime.Now));
					Trace.WriteLine(string.Format("{0}: RechteDMSVerz.exe -> Ende --> RC: {1} (1 = Fehler; 2 = Rote  Lampe; 3 = Grüne Lampe)", DateTime.Now, returnCode));
					Trace.WriteLine(string.Format("{0}: --------------------------------------------------------------------------", DateTime.Now));
					Trace.Close();
					return returnCode;
				}

				// In INSTALLNEW the media list is empty because ARCHIEF.INI was missing, so no
				// media folder is granted and the root loop below has nothing to check.
				if (callMode == "INSTALLNEW")
				{
					Trace.WriteLine(string.Format("{0}: BEG explizite Rechtevergabe für unsere PELDEREL classic Verzeichnisse im InstallNew-Modus:", DateTime.Now));
					Trace.WriteLine(string.Format("{0}: 1. Explizite Rechte unter Daten-Verzeichnis und deren Unterverzeichnisse für SystemUser 'Netzwerkdienst' setzen:", DateTime.Now));
					SetDirectorySecurityForDataPath(m_dataPath, logFile);

					Trace.WriteLine(string.Format("{0}: 2. Explizite Rechte unter %programdata%\\PELDEREL für SystemUser 'Netzwerkdienst' setzen:", DateTime.Now));
					Trace.WriteLine(string.Format("{0}:    Dieses Verzeichnis beinhaltet die 3 INI's program.ini, archief.ini und odbcprof.ini", DateTime.Now));
					SetDirectorySecurityForProgramDataPath(dMSProgramData, logFile);

					Trace.WriteLine(string.Format("{0}: 3. Explizite Rechte unter Programm-Verzeichnis für SystemUser 'Netzwerkdienst' setzen:", DateTime.Now));
					SetDirectorySecurityForProgramPath(progPath, logFile);

					// A failing root only prints a notice and waits 60 seconds per root;
					// returnCode stays 0, so the caller learns of it only from the log or the
					// console.
					foreach (var medium in rootDirOfMediaPaths)
					{
						Trace.WriteLine(string.Format("{0}: 4. Notwendige Rechte für Root-Verzeichnis: '{1}' des vorhandenen Medien-Verzeichnisses für SystemUser 'Netzwerkdienst' vorhanden?", DateTime.Now, medium));
						var hasRightsOk = GetDirectorySecurityForRootDir(medium, logFile);
						if (hasRightsOk == false)
						{
							Trace.WriteLine(string.Format("{0}: Notwendige Rechte für Root-Verzeichnis: '{1}' des vorhandenen Medien-Verzeichnisses NICHT VORHANDEN!", DateTime.Now, medium));

							Console.Title = @"Explizite Rechtevergabe für PELDEREL CoreServer-Betreiber 'Netzwerkdienst'";
							Console.WriteLine(@"------------------------------- Fehler -------------------------------");
							Console.WriteLine(@" ");
							Console.WriteLine(@"Für das Medien-Verzeichnis von PELDEREL classic '" + medium + "' sind nicht alle");
							Console.WriteLine(@"notwendigen Rechte vergeben.");
							Console.WriteLine(@"Fehlende oder fehlerhafte Rechte führen zu Problemen beim Arbeiten");
							Console.WriteLine(@"mit PELDEREL classic.");
							Console.WriteLine(@"Korrigieren Sie die fehlerhafte Rechtevergabe für das Verzeichnis '" + medium + "'");
							Console.WriteLine(@"gemäß Info-Db Dok.-Nr. 1000805.");
							Console.WriteLine(@" ");
							Console.WriteLine(@"------------------------------- Fehler -------------------------------");
							Thread.Sleep(60000);
						}
					}
					Trace.WriteLine(string.Format("{0}: 4. Notwendige Rechte für {1} Root-Verzeichniss(e) der Medien wurden überprüft!", DateTime.Now, rootDirOfMediaPaths.Count));
					Trace.WriteLine(string.Format("{0}: END explizite Rechtevergabe für unsere PELDEREL classic Verzeichnisse", DateTime.Now));
				}
				else if (callMode == "INSTALL")
				{
					// Order in INSTALL: data folder, media folders outside data and program
					// folders, ProgramData, program folder, then the read-only root check.
					Trace.WriteLine(string.Format("{0}: BEG explizite Rechtevergabe für unsere PELDEREL classic Verzeichnisse im Install-Modus:", DateTime.Now));
					Trace.WriteLine(string.Format("{0}: 1. Explizite Rechte unter Daten-Verzeichnis und deren Unterverzeichnisse für SystemUser 'Netzwerkdienst' setzen:", DateTime.Now));
					SetDirectorySecurityForDataPath(m_dataPath, logFile);

					// A media folder is skipped when it contains or lies within the data or
					// program path, compared as uppercased substrings: with data path "D:\DMS",
					// "D:\DMS\MEDIEN" is skipped because the data grant is inheritable and already
					// reaches it.
					foreach (var medPath in listofMedienDir)
					{
						if (medPath.Contains(m_dataPath))
						{
							continue;
						}
						if (m_dataPath.Contains(medPath))
						{
							continue;
						}
						if (progPath.Contains(medPath))
						{
							continue;
						}
						if (medPath.Contains(progPath))
						{
							continue;
						}
						mediaDirCount = mediaDirCount + 1;
						Trace.WriteLine(string.Format("{0}: 2. Explizite Rechte für Medien-Verzeichnis: '{1}' und deren Unterverzeichnisse für SystemUser 'Netzwerkdienst' setzen, welches außerhalb vom Daten-Verzeichnis liegt", DateTime.Now, medPath));
						SetDirectorySecurityForDataPath(medPath, logFile);
					}
					Trace.WriteLine(string.Format("{0}: 2. Explizite Rechte für zusätzliche Medien-Verzeichnisse wurden ggf. vergeben. Dies war für {1} Verzeichnisse notwendig!", DateTime.Now, mediaDirCount));

					Trace.WriteLine(string.Format("{0}: 3. Explizite Rechte unter %programdata%\\PELDEREL für SystemUser 'Netzwerkdienst' setzen:", DateTime.Now));
					Trace.WriteLine(string.Format("{0}:    Dieses Verzeichnis beinhaltet die 3 INI's program.ini, archief.ini und odbcprof.ini", DateTime.Now));
					SetDirectorySecurityForProgramDataPath(dMSProgramData, logFile);

					Trace.WriteLine(string.Format("{0}: 4. Explizite Rechte unter Programm-Verzeichnis für SystemUser 'Netzwerkdienst' setzen:", DateTime.Now));
					SetDirectorySecurityForProgramPath(progPath, logFile);
					Trace.WriteLine(string.Format("{0}: END explizite Rechtevergabe für unsere PELDEREL classic Verzeichnisse", DateTime.Now));

					foreach (var medium in rootDirOfMediaPaths)
					{
						Trace.WriteLine(string.Format("{0}: 5. Notwendige Rechte für Root-Verzeichnis: '{1}' des vorhandenen Medien-Verzeichnisses für SystemUser 'Netzwerkdienst' vorhanden?", DateTime.Now, medium));
						var hasRightsOk = GetDirectorySecurityForRootDir(medium, logFile);
						if (hasRightsOk == false)
						{
							Trace.WriteLine(string.Format("{0}: Notwendige Rechte für Root-Verzeichnis: '{1}' des vorhandenen Medien-Verzeichnisses NICHT VORHANDEN!", DateTime.Now, medium));

							Console.Title = @"Explizite Rechtevergabe für PELDEREL CoreServer-Betreiber 'Netzwerkdienst'";
							Console.WriteLine(@"------------------------------- Fehler -------------------------------");
							Console.WriteLine(@" ");
							Console.WriteLine(@"Für das Medien-Verzeichnis von PELDEREL classic '" + medium + "' sind nicht alle");
							Console.WriteLine(@"notwendigen Rechte vergeben.");
							Console.WriteLine(@"Fehlende oder fehlerhafte Rechte führen zu Problemen beim Arbeiten");
							Console.WriteLine(@"mit PELDEREL classic.");
							Console.WriteLine(@"Korrigieren Sie die fehlerhafte Rechtevergabe für das Verzeichnis '" + medium + "'");
							Console.WriteLine(@"gemäß Info-Db Dok.-Nr. 1000805.");
							Console.WriteLine(@" ");
							Console.WriteLine(@"------------------------------- Fehler -------------------------------");
							Thread.Sleep(60000);
						}
					}
					Trace.WriteLine(string.Format("{0}: 5. Notwendige Rechte für {1} Root-Verzeichniss(e) der Medien wurden überprüft!", DateTime.Now, rootDirOfMediaPaths.Count));
				}
				else if (callMode == "MULTILWDIR")
				{
					// MULTILWDIR grants only media folders outside the data and program folders
					// and then checks the roots; data, ProgramData and program folders are left
					// untouched.
					Trace.WriteLine(string.Format("{0}: BEG explizite Rechtevergabe für SR mit Zielrichtung ausschließlich Medienverzeichnisse außerhalb des Daten- ProgramVerz. mit Rechte zu bestücken:", DateTime.Now));

					foreach (var medPath in listofMedienDir)
					{
						// The folder is granted only if none of the four containment tests hits;
						// the same tests as in INSTALL, but each hit is logged.
						var neueRechte = true;
						Trace.WriteLine(string.Format("{0}: Von den nachfolgenden Aussagen bzgl. '--> nothing todo' ist nur die erste die korrekte:", DateTime.Now));
						if (medPath.Contains(m_dataPath))
						{
							Trace.WriteLine(string.Format("{0}:  DatenVerz. im MedienVerz enthalten --> nothing todo", DateTime.Now));
							neueRechte = false;
						}
						// Once one test hits, the "!neueRechte ||" prefix makes every later test
						// true too, so all following lines are logged; the log line above tells
						// the reader that only the first one applies.
						if (!neueRechte || m_dataPath.Contains(medPath))
						{
							Trace.WriteLine(string.Format("{0}:  MedienVerz im DatenVerz. enthalten --> nothing todo", DateTime.Now));
							neueRechte = false;
						}
						if (!neueRechte || progPath.Contains(medPath))
						{
							Trace.WriteLine(string.Format("{0}:  MedienVerz im ProgrammVerzeichnis im MedienVerz enthalten --> nothing todo", DateTime.Now));
							neueRechte = false;
						}
						if (!neueRechte || medPath.Contains(progPath))
						{
							Trace.WriteLine(string.Format("{0}:  ProgrammVerzeichnis im MedienVerz enthalten --> nothing todo", DateTime.Now));
							neueRechte = false;
						}

						if (neueRechte)
						{
							mediaDirCount = mediaDirCount + 1;
							Trace.WriteLine(string.Format("{0}: 1. Explizite Rechte für Medien-Verzeichnis jetzt setzen: '{1}' und deren Unterverzeichnisse für SystemUser 'Netzwerkdienst' setzen, welches außerhalb vom Daten-Verzeichnis liegt", DateTime.Now, medPath));
							SetDirectorySecurityForDataPath(medPath, logFile);
						}
					}
					Trace.WriteLine(string.Format("{0}: 2. Explizite Rechte für Medien-Verzeichnis wurden vergeben. Dies war für {1} Verzeichnisse notwendig!", DateTime.Now, mediaDirCount));

					foreach (var medium in rootDirOfMediaPaths)
					{
						Trace.WriteLine(string.Format("{0}: 2. Notwendige Rechte für Root-Verzeichnis: '{1}' des vorhandenen Medien-Verzeichnisses für SystemUser 'Netzwerkdienst' vorhanden?", DateTime.Now, medium));
						var hasRightsOk = GetDirectorySecurityForRootDir(medium, logFile);
						if (hasRightsOk == false)
						{
							Trace.WriteLine(string.Format("{0}: Notwendige Rechte für Root-Verzeichnis: '{1}' des vorhandenen Medien-Verzeichnisses NICHT VORHANDEN!", DateTime.Now, medium));

							Console.Title = @"Explizite Rechtevergabe für PELDEREL CoreServer-Betreiber 'Netzwerkdienst'";
							Console.WriteLine(@"------------------------------- Fehler -------------------------------");
							Console.WriteLine(@" ");
							Console.WriteLine(@"Für das Medien-Verzeichnis von PELDEREL classic '" + medium + "' sind nicht alle");
							Console.WriteLine(@"notwendigen Rechte vergeben.");
							Console.WriteLine(@"Fehlende oder fehlerhafte Rechte führen zu Problemen beim Arbeiten");
							Console.WriteLine(@"mit PELDEREL classic.");
							Console.WriteLine(@"Korrigieren Sie die fehlerhafte Rechtevergabe für das Verzeichnis '" + medium + "'");
							Console.WriteLine(@"gemäß Info-Db Dok.-Nr. 1000805.");
							Console.WriteLine(@" ");
							Console.WriteLine(@"------------------------------- Fehler -------------------------------");
							Thread.Sleep(60000);
						}
					}
					Trace.WriteLine(string.Format("{0}: 2. Notwendige Rechte für {1} Root-Verzeichniss(e) der Medien wurden überprüft!", DateTime.Now, rootDirOfMediaPaths.Count));
				}
				else
				{
					// Maintenance branch: checks the account the Core Server service runs under,
					// then performs the same grants as INSTALL plus the root check.
					Trace.WriteLine(string.Format("{0}: Feststellen, welcher BetriebsystemUser für den CoreServer verwendet wird...", DateTime.Now));
					// The service is looked up by its registry key name; the returned account name
					// is uppercased, or empty when the key is absent.
					var winUserName = GetWinUserForService("PELDEREL classic Core Server", out var displName);
					Trace.WriteLine(string.Format("{0}: Folgender Betriebsystem-Benutzer wird für den CoreServer verwendet: '{1}'", DateTime.Now, winUserName));

					// The test is a suffix match on the uppercased account, so only a name ending
					// in NETWORKSERVICE counts as correct; an empty name from a missing service
					// key also takes the notice branch.
					if (!winUserName.EndsWith("NETWORKSERVICE"))
					{
						Trace.WriteLine(string.Format("{0}: CoreServer verwendet fälschlicherweise den Betriebsystem-User: {1}", DateTime.Now, winUserName));
						Trace.WriteLine(string.Format("{0}: ------------------------------- Hinweis -------------------------------", DateTime.Now));
						Trace.WriteLine(string.Format("{0}: Folgende DMS-Version wurde gefunden: V {1}", DateTime.Now, dMSVersion));
						Trace.WriteLine(string.Format("{0}:   InstallTime:        {1}", DateTime.Now, dMSInstallTime));
						Trace.WriteLine(string.Format("{0}: Bei dieser DMS-Version wird aber nicht der per Installation konfigurierte", DateTime.Now));
						Trace.WriteLine(string.Format("{0}: Betriebsystem-Benutzer 'Netzwerkdienst' verwendet, sondern stattdessen", DateTime.Now));
						Trace.WriteLine(string.Format("{0}: der Betriebsystem-Benutzer '{1}'!", DateTime.Now, winUserName));
						Trace.WriteLine(string.Format("{0}: Es wird jetzt wieder der Betriebsystem-Benutzer 'Netzwerkdienst' konfiguriert!", DateTime.Now));
						Trace.WriteLine(string.Format("{0}: ------------------------------- Hinweis -------------------------------", DateTime.Now));

						Console.Title = @"Explizite Rechtevergabe für PELDEREL CoreServer-Betreiber 'Netzwerkdienst'";
						Console.Beep();
						Console.WriteLine(@"------------------------------- Hinweis -------------------------------");
						Console.WriteLine(@" ");
						Console.WriteLine(@"Folgende DMS-Version wurde gefunden: V " + dMSVersionPro);
						Console.WriteLine(@"  InstallTime:        " + dMSInstallTime);
						Console.WriteLine(@" ");
						Console.WriteLine(@"Bei dieser DMS-Version wird aber nicht der per Installation konfigurierte");
						Console.WriteLine(@"Betriebsystem-Benutzer 'Netzwerkdienst' verwendet, sondern stattdessen");
						Console.WriteLine(@"der Betriebsystem-Benutzer '" + winUserName + "'!");
						Console.WriteLine(@" ");
						Console.WriteLine(@"Es wird jetzt wieder der Betriebsystem-Benutzer 'Netzwerkdienst' konfiguriert!");
						Console.WriteLine(@"Bitte PELDEREL Core Server-Dienst anschließend neu durchstarten!");
						Console.WriteLine(@" ");
						Console.WriteLine(@"Details, siehe " + logFile);
						Console.WriteLine(@" ");
						Console.WriteLine(@"------------------------------- Hinweis -------------------------------");
						// The notice waits 20 seconds; afterwards the run continues with the same
						// grants as for a correct account.
						Thread.Sleep(20000);
					}
					else
					{
						Trace.WriteLine(string.Format("{0}: CoreServer verwendet den korrekten Betriebsystem-User: {1}", DateTime.Now, winUserName));
					}
					Trace.WriteLine(string.Format("{0}: BEG explizite Rechtevergabe für unsere PELDEREL classic Verzeichnisse:", DateTime.Now));

					// The order of steps matches INSTALL; the numbering in the log lines skips 4
					// here.
					Trace.WriteLine(string.Format("{0}: 1. Explizite Rechte unter Daten-Verzeichnis und deren Unterverzeichnisse für SystemUser 'Netzwerkdienst' setzen:", DateTime.Now));
					SetDirectorySecurityForDataPath(m_dataPath, logFile);

					foreach (var medPath in listofMedienDir)
					{
						if (medPath.Contains(m_dataPath))
						{
							continue;
						}
						if (m_dataPath.Contains(medPath))
						{
							continue;
						}
						if (progPath.Contains(medPath))
						{
							continue;
						}
						if (medPath.Contains(progPath))
						{
							continue;
						}
						mediaDirCount = mediaDirCount + 1;
						Trace.WriteLine(string.Format("{0}: 2. Explizite Rechte für Medien-Verzeichnis: '{1}' und deren Unterverzeichnisse für SystemUser 'Netzwerkdienst' setzen, welches außerhalb vom Daten-Verzeichnis liegt", DateTime.Now, medPath));
						// Same skip rules as in INSTALL; only media folders that neither contain
						// nor lie within the data or program path get their own inheritable grant.
						SetDirectorySecurityForDataPath(medPath, logFile);
					}

					Trace.WriteLine(string.Format("{0}: 2. Explizite Rechte für Medien-Verzeichnis wurden vergeben. Dies war für {1} Verzeichnisse notwendig!", DateTime.Now, mediaDirCount));

					Trace.WriteLine(string.Format("{0}: 3. Explizite Rechte unter %programdata%\\PELDEREL für SystemUser 'Netzwerkdienst' setzen:", DateTime.Now));
					Trace.WriteLine(string.Format("{0}:    Dieses Verzeichnis beinhaltet die 3 INI's program.ini, archief.ini und odbcprof.ini", DateTime.Now));
					SetDirectorySecurityForProgramDataPath(dMSProgramData, logFile);

					Trace.WriteLine(string.Format("{0}: 5. Explizite Rechte unter Programm-Verzeichnis für SystemUser 'Netzwerkdienst' setzen:", DateTime.Now));
					SetDirectorySecurityForProgramPath(progPath, logFile);

					foreach (var medium in rootDirOfMediaPaths)
					{
						Trace.WriteLine(string.Format("{0}: 6. Notwendige Rechte für Root-Verzeichnis: '{1}' des vorhandenen Medien-Verzeichnisses für SystemUser 'Netzwerkdienst' vorhanden?", DateTime.Now, medium));
						var hasRightsOk = GetDirectorySecurityForRootDir(medium, logFile);
						if (hasRightsOk == false)
						{
							Trace.WriteLine(string.Format("{0}: Notwendige Rechte für Root-Verzeichnis: '{1}' des vorhandenen Medien-Verzeichnisses NICHT VORHANDEN!", DateTime.Now, medium));

							Console.Title = @"Explizite Rechtevergabe für PELDEREL CoreServer-Betreiber 'Netzwerkdienst'";
							Console.WriteLine(@"------------------------------- Fehler -------------------------------");
							Console.WriteLine(@" ");
							Console.WriteLine(@"Für das Medien-Verzeichnis von PELDEREL classic '" + medium + "' sind nicht alle");
							Console.WriteLine(@"notwendigen Rechte vergeben.");
							Console.WriteLine(@"Fehlende oder fehlerhafte Rechte führen zu Problemen beim Arbeiten");
							Console.WriteLine(@"mit PELDEREL classic.");
							Console.WriteLine(@"Korrigieren Sie die fehlerhafte Rechtevergabe für das Verzeichnis '" + medium + "'");
							Console.WriteLine(@"gemäß Info-Db Dok.-Nr. 1000805.");
							Console.WriteLine(@" ");
							Console.WriteLine(@"------------------------------- Fehler -------------------------------");
							Thread.Sleep(60000);
						}
					}
					Trace.WriteLine(string.Format("{0}: 6. Notwendige Rechte für {1} Root-Verzeichniss(e) der Medien wurden überprüft!", DateTime.Now, rootDirOfMediaPaths.Count));
					Trace.WriteLine(string.Format("{0}: END explizite Rechtevergabe für unsere PELDEREL classic Verzeichnisse", DateTime.Now));
				}

				Trace.WriteLine(string.Format("{0}: RechteDMSVerz.exe -> Ende --> RC: {1} (0 = ok; 1 = Fehler)", DateTime.Now, returnCode));
				Trace.WriteLine(string.Format("{0}: --------------------------------------------------------------------------", DateTime.Now));
				Trace.Close();
				return returnCode;
			}
			catch (Exception ex)
			{
				returnCode = 1;
				Trace.WriteLine(string.Format("{0}: ------------------------------- Fehler -------------------------------", DateTime.Now));
				Trace.WriteLine(string.Format("{0}: Beim Setzen der Verzeichnisrechte für PELDEREL ist ein", DateTime.Now));
				Trace.WriteLine(string.Format("{0}:  Fehler aufgetreten!", DateTime.Now));
				Trace.WriteLine(string.Format("{0}: ", DateTime.Now));
				Trace.WriteLine(string.Format("{0}:  Exception: {1}", DateTime.Now, ex));
				Trace.WriteLine(string.Format("{0}: ------------------------------- Fehler -------------------------------", DateTime.Now));
				if (callMode != "MULTILWDIR")
				{
					Console.Title = @"Explizite Rechtevergabe für PELDEREL CoreServer-Betreiber 'Netzwerkdienst'";
					Console.Beep();
					Console.WriteLine(@"------------------------------- Fehler -------------------------------");
					Console.WriteLine(@" ");
					Console.WriteLine(@"Beim Setzen der Verzeichnisrechte für PELDEREL ist ein");
					Console.WriteLine(@"Fehler aufgetreten!");
					Console.WriteLine(@" ");
					Console.WriteLine(@"Exception: ");
					Console.WriteLine(ex);
					Console.WriteLine(@" ");
					Console.WriteLine(@"Details zum Fehlverhalten, siehe " + logFile);
					Console.WriteLine(@" ");
					Console.WriteLine(@"------------------------------- Fehler -------------------------------");
					Thread.Sleep(15000);
				}

				Trace.Close();
				return returnCode;
			}
			finally
			{
				// The finally block also runs after every early return inside the try or catch, so
				// the lists are cleared on all exit paths.
				listofMedienDir.Clear();
				mediaPathsFromProgramInternConfigList.Clear();
				rootDirOfMediaPaths.Clear();
			}
		}

		/// <summary>
		/// Reads the service's registry key under CurrentControlSet and returns the uppercased
		/// ObjectName, the account the service runs as, with DisplayName passed out. Returns an
		/// empty string for an empty name or a missing key; any exception is logged and rethrown to
		/// Main.
		/// </summary>
		private static string GetWinUserForService(string servicename, out string displayName)
		{
			var reg = Registry.LocalMachine;
			displayName = string.Empty;

			try
			{
				Trace.WriteLine(string.Format("{0}:  BEG GetWinUserForService({1})", DateTime.Now, servicename));
				if (!string.IsNullOrEmpty(servicename))
				{
					// Registry key names are case-insensitive, so the lowercase "services" still
					// finds the Services key.
					var key = reg.OpenSubKey(@"SYSTEM\CurrentControlSet\services\" + servicename);
					Trace.WriteLine(string.Format("{0}:  GetWinUserForService() - RegKey-Infos auslesen von: HKEY_LOCAL_MACHINE\\SYSTEM\\CurrentControlSet\\services\\{1}", DateTime.Now, servicename));
					if (key != null)
					{
						Trace.WriteLine(string.Format("{0}:  GetWinUserForService() - Service vorhanden", DateTime.Now));
						// If DisplayName or ObjectName is missing, GetValue yields null and
						// ToString throws; the catch below logs that and rethrows it, which ends
						// Main with code 1.
						displayName = key.GetValue("DisplayName").ToString();
						var objectName = key.GetValue("ObjectName").ToString();
						Trace.WriteLine(string.Format("{0}:  END GetWinUserForService(return --> {1})", DateTime.Now, objectName.ToUpper()));
						return objectName.ToUpper();
					}
					Trace.WriteLine(string.Format("{0}:  GetWinUserForService() - Service nicht vorhanden!", DateTime.Now));
				}
				return string.Empty;
			}
			catch (Exception ex)
			{
				Trace.WriteLine(string.Format("{0}: ------------------------------- Fehler -------------------------------", DateTime.Now));
				Trace.WriteLine(string.Format("{0}: Beim feststellen des verwendeten Betriebsystem-Users des Dienstes", DateTime.Now));
				Trace.WriteLine(string.Format("{0}:  PELDEREL classic Core Server ist ein Fehler aufgetreten!", DateTime.Now));
				Trace.WriteLine(string.Format("{0}: ", DateTime.Now));
				Trace.WriteLine(string.Format("{0}:  Exception: {1}", DateTime.Now, ex));
				Trace.WriteLine(string.Format("{0}: ------------------------------- Fehler -------------------------------", DateTime.Now));
				throw;
			}
		}

		/// <summary>
		/// Adds one inheritable allow rule for NetworkService to the given folder. An empty path
		/// only logs and returns; a missing folder or a denied read or write throws, is logged, and
		/// is rethrown to Main. Main uses this method both for the data folder and for media
		/// folders outside it.
		/// </summary>
		private static void SetDirectorySecurityForDataPath(string path, string logFile)
		{
			try
			{
				Trace.WriteLine(string.Format("{0}:  SetDirectorySecurityForDataPath({1})", DateTime.Now, path));
				if (!string.IsNullOrEmpty(path))
				{
					// Despite its variable name, the SID built here is the NetworkService account,
					// not the Everyone group.
					IdentityReference everyoneRef = new SecurityIdentifier(WellKnownSidType.NetworkServiceSid, null);

					// Create a new DirectoryInfo object.
					Trace.WriteLine(string.Format("{0}:  SetDirectorySecurityForDataPath() - Create a new DirectoryInfo object:", DateTime.Now));
					var dInfo = new DirectoryInfo(path);

					// Get a DirectorySecurity object that represents the 
					// current security settings.
					Trace.WriteLine(string.Format("{0}:  SetDirectorySecurityForDataPath() - Get a DirectorySecurity object that represents the current security settings:", DateTime.Now));

					try
					{
						// GetAccessControl throws for a folder that does not exist; that exception
						// bypasses the UnauthorizedAccessException handler and is reported by the
						// outer catch.
						var dSecurity = dInfo.GetAccessControl();

						// Add the FileSystemAccessRule to the security settings. 
						Trace.WriteLine(string.Format("{0}:  SetDirectorySecurityForDataPath() - Add the FileSystemAccessRule to the security settings:", DateTime.Now));
						// Grants read, write and append data, read and write attributes and
						// extended attributes, delete and delete child entries, read permissions
						// and synchronize, without execute, change permissions or take ownership.
						// ContainerInherit with ObjectInherit and no propagation flags applies it
						// to the folder, its subfolders and its files.
						dSecurity.AddAccessRule(new FileSystemAccessRule(everyoneRef,
							FileSystemRights.ReadData | FileSystemRights.WriteData | FileSystemRights.AppendData |
							FileSystemRights.ReadExtendedAttributes | FileSystemRights.WriteExtendedAttributes |
							FileSystemRights.DeleteSubdirectoriesAndFiles | FileSystemRights.ReadAttributes |
							FileSystemRights.WriteAttributes | FileSystemRights.Delete | FileSystemRights.ReadPermissions |
							FileSystemRights.Synchronize, InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
							PropagationFlags.None, AccessControlType.Allow));

						// Set the new access settings.
						Trace.WriteLine(string.Format("{0}:  SetDirectorySecurityForDataPath() - Set the new access settings:", DateTime.Now));
						Trace.WriteLine(string.Format("{0}:  vor  dInfo.SetAccessControl(dSecurity);", DateTime.Now));
						// SetAccessControl writes the modified ACL back to disk; existing entries
						// stay, because the rule was only added to the list read above.
						dInfo.SetAccessControl(dSecurity);
						Trace.WriteLine(string.Format("{0}:  nach dInfo.SetAccessControl(dSecurity);", DateTime.Now));
					}
					catch (UnauthorizedAccessException ex)
					{
						Trace.WriteLine(string.Format("{0}: ------------------------------- Fehler -------------------------------", DateTime.Now));
						Trace.WriteLine(string.Format("{0}: Sie verfügen nicht über ausreichende Benutzerrechte um die ", DateTime.Now));
						Trace.WriteLine(string.Format("{0}: Verzeichnisrechte für Daten- und/oder MedienVerz. zu erweitern!", DateTime.Now));
						Trace.WriteLine(string.Format("{0}: ", DateTime.Now));
						Trace.WriteLine(string.Format("{0}:  Programm bitte im Administrator-Kontext ausführen!", DateTime.Now));
						Trace.WriteLine(string.Format("{0}: ", DateTime.Now));
						Trace.WriteLine(string.Format("{0}:  Exception: {1}", DateTime.Now, ex));
						Trace.WriteLine(string.Format("{0}: ------------------------------- Fehler -------------------------------", DateTime.Now));
						// The console message appears only when the path is the main data folder;
						// for a media folder the failure is logged and rethrown without console
						// output.
						if (path == m_dataPath)
						{
							Console.Title = @"Explizite Rechtevergabe für PELDEREL CoreServer-Betreiber 'Netzwerkdienst'";
							Console.Beep();
							Console.WriteLine(@"------------------------------- Fehler -------------------------------");
							Console.WriteLine(@" ");
							Console.WriteLine(@"Sie verfügen nicht über ausreichende Benutzerrechte um die");
							Console.WriteLine(@"Verzeichnisrechte der PELDEREL Verzeichnisse zu erweitern.");
							Console.WriteLine(@" ");
							Console.WriteLine(@"Programm bitte im Administrator-Kontext ausführen!");
							Console.WriteLine(@" ");
							Console.WriteLine(@"Details zum Fehlverhalten, siehe " + logFile);
							Console.WriteLine(@" ");
							Console.WriteLine(@"------------------------------- Fehler -------------------------------");
							Thread.Sleep(15000);
						}
						// The rethrown exception is caught again by the outer handler of this
						// method, so it is logged twice, and for the main data folder two console
						// blocks with two 15-second pauses appear.
						throw;
					}
					Trace.WriteLine(string.Format("{0}:  SetDirectorySecurityForDataPath() - Fertig!", DateTime.Now));
				}
				else
				{
					Trace.WriteLine(string.Format("{0}:  SetDirectorySecurityForDataPath() - keinen Datenpfad gefunden, deshalb konnten keine Rechte gesetzt werden!", DateTime.Now));
				}
			}
			catch (Exception ex)
			{
				Trace.WriteLine(string.Format("{0}: ------------------------------- Fehler -------------------------------", DateTime.Now));
				Trace.WriteLine(string.Format("{0}: Beim Setzen der Verzeichnisrechte für {1} ist ein", DateTime.Now, path));
				Trace.WriteLine(string.Format("{0}:  Fehler aufgetreten! ({1})", DateTime.Now, path));
				Trace.WriteLine(string.Format("{0}: ", DateTime.Now));
				Trace.WriteLine(string.Format("{0}:  Exception: {1}", DateTime.Now, ex));
				Trace.WriteLine(string.Format("{0}: ------------------------------- Fehler -------------------------------", DateTime.Now));
				if (path == m_dataPath)
				{
					Console.Title = @"Explizite Rechtevergabe für PELDEREL CoreServer-Betreiber 'Netzwerkdienst'";
					Console.Beep();
					Console.WriteLine(@"------------------------------- Fehler -------------------------------");
					Console.WriteLine(@" ");
					Console.WriteLine(@"Beim Setzen der Verzeichnisrechte für " + path + " ist ein Fehler aufgetreten!");
					Console.WriteLine(@" ");
					Console.WriteLine(@"Details zum Fehlverhalten, siehe " + logFile);
					Console.WriteLine(@" ");
					Console.WriteLine(@"------------------------------- Fehler -------------------------------");
					Thread.Sleep(15000);
				}
				throw;
			}
		}

		/// <summary>
		/// Adds the same inheritable NetworkService allow rule as for the data folder to the
		/// ProgramData folder that holds the INI files. Unlike the data-path helper it always shows
		/// console messages, and an empty path only logs and returns.
		/// </summary>
		private static void SetDirectorySecurityForProgramDataPath(string path, string logFile)
		{
			try
			{
				Trace.WriteLine(string.Format("{0}:  SetDirectorySecurityForProgramDataPath({1})", DateTime.Now, path));
				if (!string.IsNullOrEmpty(path))
				{
					IdentityReference everyoneRef = new SecurityIdentifier(WellKnownSidType.NetworkServiceSid, null);

					// Create a new DirectoryInfo object.
					Trace.WriteLine(string.Format("{0}:  SetDirectorySecurityForProgramDataPath() - Create a new DirectoryInfo object:", DateTime.Now));
					var dInfo = new DirectoryInfo(path);

					// Get a DirectorySecurity object that represents the 
					// current security settings.
					Trace.WriteLine(string.Format("{0}:  SetDirectorySecurityForProgramDataPath() - Get a DirectorySecurity object that represents the current security settings:", DateTime.Now));
					// The current ACL is read outside the inner try, so a missing folder or a
					// denied read goes straight to the outer catch.
					var dSecurity = dInfo.GetAccessControl();

					// Add the FileSystemAccessRule to the security settings. 
					Trace.WriteLine(string.Format("{0}:  SetDirectorySecurityForProgramDataPath() - Add the FileSystemAccessRule to the security settings:", DateTime.Now));
					dSecurity.AddAccessRule(new FileSystemAccessRule(everyoneRef,
						FileSystemRights.ReadData | FileSystemRights.WriteData | FileSystemRights.AppendData |
						FileSystemRights.ReadExtendedAttributes | FileSystemRights.WriteExtendedAttributes |
						FileSystemRights.DeleteSubdirectoriesAndFiles | FileSystemRights.ReadAttributes |
						FileSystemRights.WriteAttributes | FileSystemRights.Delete | FileSystemRights.ReadPermissions |
						FileSystemRights.Synchronize, InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
						PropagationFlags.None, AccessControlType.Allow));

					// Set the new access settings.
					Trace.WriteLine(string.Format("{0}:  SetDirectorySecurityForProgramDataPath() - Set the new access settings:", DateTime.Now));
					try
					{
						Trace.WriteLine(string.Format("{0}:  vor   dInfo.SetAccessControl(dSecurity);", DateTime.Now));
						// Writing the ACL back is the only step the UnauthorizedAccessException
						// handler covers.
						dInfo.SetAccessControl(dSecurity);
						Trace.WriteLine(string.Format("{0}:  nach  dInfo.SetAccessControl(dSecurity);", DateTime.Now));
					}
					catch (UnauthorizedAccessException ex)
					{
						Trace.WriteLine(string.Format("{0}: ------------------------------- Fehler -------------------------------", DateTime.Now));
						Trace.WriteLine(string.Format("{0}: Sie verfügen nicht über ausreichende Benutzerrechte um die ", DateTime.Now));
						Trace.WriteLine(string.Format("{0}: Verzeichnisrechte der PELDEREL Verzeichnisse (%programdata%\\PELDEREL) zu erweitern!", DateTime.Now));
						Trace.WriteLine(string.Format("{0}: ", DateTime.Now));
						Trace.WriteLine(string.Format("{0}:  Programm bitte im Administrator-Kontext ausführen!", DateTime.Now));
						Trace.WriteLine(string.Format("{0}: ", DateTime.Now));
						Trace.WriteLine(string.Format("{0}:  Exception: {1}", DateTime.Now, ex));
						Trace.WriteLine(string.Format("{0}: ------------------------------- Fehler -------------------------------", DateTime.Now));

						Console.Title = @"Explizite Rechtevergabe für PELDEREL CoreServer-Betreiber 'Netzwerkdienst'";
						Console.Beep();
						Console.WriteLine(@"------------------------------- Fehler -------------------------------");
						Console.WriteLine(@" ");
						Console.WriteLine(@"Sie verfügen nicht über ausreichende Benutzerrechte um die");
						Console.WriteLine(@"Verzeichnisrechte der PELDEREL Verzeichnisse zu erweitern!");
						Console.WriteLine(@" ");
						Console.WriteLine(@"Programm bitte im Administrator-Kontext ausführen!");
						Console.WriteLine(@" ");
						Console.WriteLine(@"Details zum Fehlverhalten, siehe " + logFile);
						Console.WriteLine(@" ");
						Console.WriteLine(@"------------------------------- Fehler -------------------------------");
						Thread.Sleep(15000);
						// The rethrow passes through the outer catch of this method, which logs
						// again, shows a second console block and pauses another 15 seconds before
						// rethrowing to Main.
						throw;
					}
					Trace.WriteLine(string.Format("{0}:  SetDirectorySecurityForProgramDataPath() - Fertig!", DateTime.Now));
				}
				else
				{
					Trace.WriteLine(string.Format("{0}:  SetDirectorySecurityForProgramDataPath() - keinen Datenpfad gefunden, deshalb konnten keine Rechte gesetzt werden!", DateTime.Now));
				}
			}
			catch (Exception ex)
			{
				Trace.WriteLine(string.Format("{0}: ------------------------------- Fehler -------------------------------", DateTime.Now));
				Trace.WriteLine(string.Format("{0}: Beim Setzen der Verzeichnisrechte für %programdata%\\PELDEREL ist ein", DateTime.Now));
				Trace.WriteLine(string.Format("{0}:  Fehler aufgetreten! ({1})", DateTime.Now, path));
				Trace.WriteLine(string.Format("{0}: ", DateTime.Now));
				Trace.WriteLine(string.Format("{0}:  Exception: {1}", DateTime.Now, ex));
				Trace.WriteLine(string.Format("{0}: ------------------------------- Fehler -------------------------------", DateTime.Now));

				Console.Title = @"Explizite Rechtevergabe für PELDEREL CoreServer-Betreiber 'Netzwerkdienst'";
				Console.Beep();
				Console.WriteLine(@"------------------------------- Fehler -------------------------------");
				Console.WriteLine(@" ");
				Console.WriteLine("Beim Setzen der Verzeichnisrechte für %programdata%\\PELDEREL ist ein Fehler aufgetreten!");
				Console.WriteLine(@" ");
				Console.WriteLine(@"Details zum Fehlverhalten, siehe " + logFile);
				Console.WriteLine(@" ");
				Console.WriteLine(@"------------------------------- Fehler -------------------------------");
				Thread.Sleep(15000);
				throw;
			}
		}

		/// <summary>
		/// Grants NetworkService read and execute on the program folder, inherited by its
		/// subfolders and files, so programs there can be listed and run but not changed; error
		/// handling matches the ProgramData helper.
		/// </summary>
		private static void SetDirectorySecurityForProgramPath(string path, string logFile)
		{
			try
			{
				Trace.WriteLine(string.Format("{0}:  SetDirectorySecurityForProgramPath({1})", DateTime.Now, path));
				if (!string.IsNullOrEmpty(path))
				{
					IdentityReference everyoneRef = new SecurityIdentifier(WellKnownSidType.NetworkServiceSid, null);

					// Create a new DirectoryInfo object.
					Trace.WriteLine(string.Format("{0}:  SetDirectorySecurityForProgramPath() - Create a new DirectoryInfo object:", DateTime.Now));
					var dInfo = new DirectoryInfo(path);

					// Get a DirectorySecurity object that represents the 
					// current security settings.
					Trace.WriteLine(string.Format("{0}:  SetDirectorySecurityForProgramPath() - Get a DirectorySecurity object that represents the current security settings:", DateTime.Now));
					var dSecurity = dInfo.GetAccessControl();

					// Add the FileSystemAccessRule to the security settings. 
					Trace.WriteLine(string.Format("{0}:  SetDirectorySecurityForProgramPath() - Add the FileSystemAccessRule to the security settings:", DateTime.Now));
					// ReadAndExecute is the only right granted, so this rule never allows writes
					// below the program folder.
					dSecurity.AddAccessRule(new FileSystemAccessRule(everyoneRef,
						FileSystemRights.ReadAndExecute, InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
						PropagationFlags.None, AccessControlType.Allow));

					// Set the new access settings.
					Trace.WriteLine(string.Format("{0}:  SetDirectorySecurityForProgramPath() - Set the new access settings:", DateTime.Now));
					try
					{
						Trace.WriteLine(string.Format("{0}:  vor  dInfo.SetAccessControl(dSecurity);", DateTime.Now));
						dInfo.SetAccessControl(dSecurity);
						Trace.WriteLine(string.Format("{0}:  nach dInfo.SetAccessControl(dSecurity);", DateTime.Now));
					}
					catch (UnauthorizedAccessException ex)
					{
						Trace.WriteLine(string.Format("{0}: ------------------------------- Fehler -------------------------------", DateTime.Now));
						Trace.WriteLine(string.Format("{0}: Sie verfügen nicht über ausreichende Benutzerrechte um die ", DateTime.Now));
						Trace.WriteLine(string.Format("{0}: {1}", DateTime.Now, string.Format("Verzeichnisrechte der PELDEREL Verzeichnisse ({0}) zu erweitern!", path)));
						Trace.WriteLine(string.Format("{0}: ", DateTime.Now));
						Trace.WriteLine(string.Format("{0}:  Programm bitte im Administrator-Kontext ausführen!", DateTime.Now));
						Trace.WriteLine(string.Format("{0}: ", DateTime.Now));
						Trace.WriteLine(string.Format("{0}:  Exception: {1}", DateTime.Now, ex));
						Trace.WriteLine(string.Format("{0}: ------------------------------- Fehler -------------------------------", DateTime.Now));

						Console.Title = @"Explizite Rechtevergabe für PELDEREL CoreServer-Betreiber 'Netzwerkdienst'";
						Console.Beep();
						Console.WriteLine(@"------------------------------- Fehler -------------------------------");
						Console.WriteLine(@" ");
						Console.WriteLine(@"Sie verfügen nicht über ausreichende Benutzerrechte um die");
						Console.WriteLine(@"Verzeichnisrechte der PELDEREL Verzeichnisse zu erweitern!");
						Console.WriteLine(@" ");
						Console.WriteLine(@"Programm bitte im Administrator-Kontext ausführen!");
						Console.WriteLine(@" ");
						Console.WriteLine(@"Details zum Fehlverhalten, siehe " + logFile);
						Console.WriteLine(@" ");
						Console.WriteLine(@"------------------------------- Fehler -------------------------------");
						Thread.Sleep(15000);
						throw;
					}
					Trace.WriteLine(string.Format("{0}:  SetDirectorySecurityForProgramPath() - Fertig!", DateTime.Now));
				}
				else
				{
					Trace.WriteLine(string.Format("{0}:  SetDirectorySecurityForProgramPath() - keinen Datenpfad gefunden, deshalb konnten keine Rechte gesetzt werden!", DateTime.Now));
				}
			}
			catch (Exception ex)
			{
				Trace.WriteLine(string.Format("{0}: ------------------------------- Fehler -------------------------------", DateTime.Now));
				Trace.WriteLine(string.Format("{0}: {1}", DateTime.Now, string.Format("Beim Setzen der Verzeichnisrechte für {0} ist ein", path)));
				Trace.WriteLine(string.Format("{0}:  Fehler aufgetreten! ({1})", DateTime.Now, path));
				Trace.WriteLine(string.Format("{0}: ", DateTime.Now));
				Trace.WriteLine(string.Format("{0}:  Exception: {1}", DateTime.Now, ex));
				Trace.WriteLine(string.Format("{0}: ------------------------------- Fehler -------------------------------", DateTime.Now));

				Console.Title = @"Explizite Rechtevergabe für PELDEREL CoreServer-Betreiber 'Netzwerkdienst'";
				Console.Beep();
				Console.WriteLine(@"------------------------------- Fehler -------------------------------");
				Console.WriteLine(@" ");
				Console.WriteLine(string.Format("Beim Setzen der Verzeichnisrechte für {0} ist ein Fehler aufgetreten!", path));
				Console.WriteLine(@" ");
				Console.WriteLine(@"Details zum Fehlverhalten, siehe " + logFile);
				Console.WriteLine(@" ");
				Console.WriteLine(@"------------------------------- Fehler -------------------------------");
				Thread.Sleep(15000);
				throw;
			}
		}

		/// <summary>
		/// Returns true when the folder's ACL has at least one rule for the built-in Users group;
		/// false for an empty path, a folder that does not exist, or an ACL without such a rule. It
		/// never changes the ACL, and an exception while reading is logged, shown and rethrown.
		/// </summary>
		private static bool GetDirectorySecurityForRootDir(string path, string logFile)
		{
			try
			{
				Trace.WriteLine(string.Format("{0}:   GetDirectorySecurityForRootDir({1})", DateTime.Now, path));
				// The result stays false unless a matching rule is found, so both the empty path
				// and the missing folder report a failed check.
				var retVal = false;
				if (!string.IsNullOrEmpty(path))
				{
					var dirInfo = new DirectoryInfo(path);
					// A root that does not exist, for example an unplugged drive, is reported as
					// lacking rights instead of throwing.
					if (dirInfo.Exists)
					{
						// The SID compared against is the built-in Users group, whatever the
						// variable name suggests.
						IdentityReference everyoneRef = new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null);
						// Explicit and inherited rules are both included and returned as SIDs, so
						// the comparison below works on SIDs rather than localized group names.
						foreach (FileSystemAccessRule f in dirInfo.GetAccessControl().GetAccessRules(true, true, typeof(SecurityIdentifier)))
						{
							// Any rule for Users counts, whatever its rights or type; the rights
							// are only written to the log, and the loop stops at the first match.
							if (f.IdentityReference.Equals(everyoneRef))
							{
								Trace.WriteLine(string.Format("{0}:    lokale Gruppe Benutzer wurde gefunden mit folgenden Rechten: {1}", DateTime.Now, f.FileSystemRights));
								retVal = true;
								break;
							}
							else
							{
								// Every other account or group seen before the match is logged by
								// its SID string, which helps tell from the log which entries the
								// root holds.
								Trace.WriteLine(string.Format("{0}:     folgende Gruppe/User wurde gefunden: {1}", DateTime.Now, f.IdentityReference.Value));
							}
						}
					}
					Trace.WriteLine(string.Format("{0}:  GetDirectorySecurityForRootDir() - Fertig!", DateTime.Now));
				}
				else
				{
					Trace.WriteLine(string.Format("{0}:  SetDirectorySecurityForRootDir() - kein RootVerzeichnis gefunden, deshalb konnten keine Rechte gesetzt werden!", DateTime.Now));
				}

				return retVal;
			}
			catch (Exception ex)
			{
				Trace.WriteLine(string.Format("{0}: ------------------------------- Fehler -------------------------------", DateTime.Now));
				Trace.WriteLine(string.Format("{0}: Beim Feststellen der RootVerzeichnisrechte für {1} ist ein", DateTime.Now, path));
				Trace.WriteLine(string.Format("{0}:  Fehler aufgetreten! ({1})", DateTime.Now, path));
				Trace.WriteLine(string.Format("{0}: ", DateTime.Now));
				Trace.WriteLine(string.Format("{0}:  Exception: {1}", DateTime.Now, ex));
				Trace.WriteLine(string.Format("{0}: ------------------------------- Fehler -------------------------------", DateTime.Now));

				Console.Title = @"Explizite Rechtevergabe für PELDEREL CoreServer-Betreiber 'Netzwerkdienst'";
				Console.Beep();
				Console.WriteLine(@"------------------------------- Fehler -------------------------------");
				Console.WriteLine(@" ");
				Console.WriteLine(@"Beim Feststellen der Verzeichnisrechte für " + path + " ist ein Fehler aufgetreten!");
				Console.WriteLine(@" ");
				Console.WriteLine(@"Details zum Fehlverhalten, siehe " + logFile);
				Console.WriteLine(@" ");
				Console.WriteLine(@"------------------------------- Fehler -------------------------------");
				Thread.Sleep(15000);
				throw;
			}
		}

		/// <summary>
		/// Reads one INI value through GetPrivateProfileString into a 500-character buffer and
		/// returns it. When the section or key is absent the default text comes back, which Main
		/// compares against to skip unconfigured sections; a thrown exception is logged, shown and
		/// rethrown.
		/// </summary>
		private static string ReadValue(string sectionName, string keyName, string file)
		{
			try
			{
				var temp = new StringBuilder(500);
				// The capacity passed is the buffer's own size, so the call writes no more
				// characters than the buffer holds.
				NativeMethods.GetPrivateProfileString(sectionName, keyName, "<Zugriff schief gegangen>", temp, temp.Capacity,
					file);
				return temp.ToString();
			}
			catch (Exception ex)
			{
				Trace.WriteLine(string.Format("{0}: ------------------------------- Fehler -------------------------------", DateTime.Now));
				Trace.WriteLine(string.Format("{0}: {1}", DateTime.Now,
					string.Format("Beim Lesen eines INI-Wertes: file={0}, sectionName={1}, keyName={2} ist ein Fehler aufgetreten!",
						file,
						sectionName, keyName)));
				Trace.WriteLine(string.Format("{0}: ", DateTime.Now));
				Trace.WriteLine(DateTime.Now + string.Format(":  Exception: {0}", ex));
				Trace.WriteLine(string.Format("{0}: ------------------------------- Fehler -------------------------------", DateTime.Now));

				Console.Title = @"Explizite Rechtevergabe für PELDEREL CoreServer-Betreiber 'Netzwerkdienst'";
				Console.Beep();
				Console.WriteLine(@"------------------------------- Fehler -------------------------------");
				Console.WriteLine(@" ");
				Console.WriteLine(string.Format("Beim Lesen eines INI-Wertes: file={0},", file));
				Console.WriteLine(@" ");
				Console.WriteLine(string.Format("sectionName ={0}, keyName={1} ist ein Fehler aufgetreten!",
					sectionName, keyName));
				Console.WriteLine(@" ");
				Console.WriteLine(@"------------------------------- Fehler -------------------------------");
				Thread.Sleep(15000);
				throw;
			}
		}
	}
}
