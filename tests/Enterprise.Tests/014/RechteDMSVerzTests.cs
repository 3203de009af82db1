/*
 * Runs RechteDMSVerz.exe under Mono in a temporary work folder and checks its exit code and the
 * log it writes there. The constructor builds the LOG, PROG and data folders and a ConfigDB.xml
 * naming them, and moves any existing ARCHIEF.INI and PROGRAM.INI in the shared ProgramData folder
 * aside; Dispose deletes the files a test wrote and writes the saved bytes back. Each test writes
 * its own INI files before calling Run.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Enterprise.Tests.P014
{
    /// <summary>
    /// Runs RechteDMSVerz.exe from its start, as the README does, on a configuration database file
    /// and INI files made here. Its Windows paths need MONO_IOMAP=all, and its ProgramData folder
    /// is Mono's fixed /usr/share, uppercased by the program (hence the /USR/SHARE link). Only runs
    /// that end without the program's 15-60 s pauses are used.
    /// </summary>
    public class RechteDMSVerzTests : IDisposable
    {
        private const string ProgramData = "/usr/share/PELDEREL/";
        /// <summary>
        /// A GUID keeps the folder unique; xUnit creates a new instance, and so a new folder, for
        /// each test.
        /// </summary>
        private readonly string _work = Path.Combine(Path.GetTempPath(), "p014-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Holds the bytes of the INI files found before the test, keyed by file name, so Dispose
        /// can restore them exactly.
        /// </summary>
        private readonly Dictionary<string, byte[]> _saved = new Dictionary<string, byte[]>();

        public RechteDMSVerzTests()
        {
            foreach (var folder in new[] { "LOG", "PROG", "DMS/DATA/ARCHIV" })
            {
                Directory.CreateDirectory(Path.Combine(_work, folder));
            }
            // progPath and logPath are relative to the work folder, which is the process's working
            // directory, so the log is later read from the LOG folder there.
            File.WriteAllText(Path.Combine(_work, "ConfigDB.xml"),
                "<ConfigDB><Component id=\"K0000128\" compVersion=\"8.12\" installDate=\"2026-12-01\" progPath=\"PROG\" logPath=\"LOG\">" +
                "<DataCategory name=\"DATA\" activePath=\"DMS\\DATA\\ARCHIV\"/></Component></ConfigDB>");
            Directory.CreateDirectory(ProgramData);
            Directory.CreateDirectory("/USR");
            // The link is made once and left in place; an existing /USR/SHARE is kept as it is.
            if (!Directory.Exists("/USR/SHARE"))
            {
                Process.Start("ln", "-s /usr/share /USR/SHARE").WaitForExit();
            }
            foreach (var ini in new[] { "ARCHIEF.INI", "PROGRAM.INI" })
            {
                if (File.Exists(ProgramData + ini))
                {
                    _saved[ini] = File.ReadAllBytes(ProgramData + ini);
                    // The original is deleted so a test that writes no such file, like the missing
                    // PROGRAM.INI case, really runs without it.
                    File.Delete(ProgramData + ini);
                }
            }
        }

        public void Dispose()
        {
            foreach (var ini in new[] { "ARCHIEF.INI", "PROGRAM.INI" })
            {
                // File.Delete does nothing when the file is absent, so this also covers a file the
                // test never wrote.
                File.Delete(ProgramData + ini);
                if (_saved.ContainsKey(ini))
                {
                    File.WriteAllBytes(ProgramData + ini, _saved[ini]);
                }
            }
            Directory.Delete(_work, true);
        }

        private static void WriteIni(string name, params string[] lines)
        {
            File.WriteAllLines(ProgramData + name, lines);
        }

        private int Run(string mode, out string log)
        {
            // The executable's path is quoted in case the output folder contains spaces; mode is
            // the program's only argument, such as ROOTRIGHTS or MULTILWDIR.
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RechteDMSVerz.exe") + "\" " + mode)
            {
                WorkingDirectory = _work,
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            start.EnvironmentVariables["PELDEREL_CONFIGDB"] = Path.Combine(_work, "ConfigDB.xml");
            using (var process = Process.Start(start))
            {
                // Standard output is drained so the child cannot block on a full pipe; the checks
                // read the log file instead.
                process.StandardOutput.ReadToEnd();
                // A run that takes more than 60 seconds fails the test instead of hanging it.
                Assert.True(process.WaitForExit(60000));
                log = File.ReadAllText(Path.Combine(_work, "LOG", "RechteDMSVerz.log"));
                return process.ExitCode;
            }
        }

        [Fact]
        public void RootRights_WithoutMediaFolders_ReportsGreenLamp()
        {
            WriteIni("ARCHIEF.INI", "[Broker]", "PW=x");
            WriteIni("PROGRAM.INI", "[System]", "SerNr=4711");

            var exitCode = Run("ROOTRIGHTS", out var log);

            // Exit code 3 is what the log calls the green lamp: with no media folder in
            // ARCHIEF.INI the check finds nothing to report.
            Assert.Equal(3, exitCode);
            Assert.Contains("Anzahl MedienDir -> 0", log);
            Assert.Contains("Überprüfung der RootRechte der MedienVerz für das ServiceTool", log);
            Assert.Contains("RC: 3 (1 = Fehler; 2 = Rote  Lampe; 3 = Grüne Lampe)", log);
        }

        [Fact]
        public void MultiLwDir_GrantsTheMediaFolderOutsideData_UntilTheAclCallFails()
        {
            // One drive under F:\MEDIEN\LW1; the log shows rights being set on F:\MEDIEN, and the
            // ACL call then throws PlatformNotSupportedException, ending the run with exit code 1.
            WriteIni("ARCHIEF.INI", "[Archive.Server1000002.Config]", "DriveCount=1", "Directory1=F:\\MEDIEN\\LW1");
            WriteIni("PROGRAM.INI", "[System]", "SerNr=4711");

            var exitCode = Run("MULTILWDIR", out var log);

            Assert.Equal(1, exitCode);
            Assert.Contains("DMS-Datenpfad -> DMS", log);
            Assert.Contains("Seriennummer -> 4711", log);
            // This ARCHIEF.INI has no PW entry, so the program logs it as missing and carries on
            // to the media folders.
            Assert.Contains("Eintrag 'PW für mmc' nicht vorhanden!", log);
            Assert.Contains("SetDirectorySecurityForDataPath(F:\\MEDIEN)", log);
            Assert.Contains("System.PlatformNotSupportedException", log);
        }

        [Fact]
        public void MediaFolders_AreReducedToDistinctTopFolders_AndBadEntriesSkipped()
        {
            // The expected list E:\ARCHIV,E:\ARCHIV2 shows each drive folder reduced to its top
            // folder, duplicates merged whatever their case, lowercase section and key names still
            // read, a padded DriveCount accepted, the entry without a folder part skipped, and the
            // section with DriveCount=zwei left out entirely.
            WriteIni("ARCHIEF.INI",
                "[Archive.Server1000001.Config]", "DriveCount= 3 ", "Directory1=E:\\ARCHIV\\LW1", "Directory2=E:\\ARCHIV\\SUB\\LW2", "Directory3=NOFOLDER",
                "[archive.server1000003.config]", "drivecount=2", "directory1=e:\\archiv\\LW3", "directory2=E:\\ARCHIV2\\LW1",
                "[Archive.Server1000004.Config]", "DriveCount=zwei", "Directory1=G:\\X\\LW1");
            WriteIni("PROGRAM.INI", "[System]", "SerNr=4711");

            var exitCode = Run("MULTILWDIR", out var log);

            Assert.Equal(1, exitCode);
            Assert.Contains("Medien Pfade -> E:\\ARCHIV,E:\\ARCHIV2", log);
            Assert.DoesNotContain("G:\\X", log);
        }

        [Fact]
        public void MissingProgramIni_EndsTheRunWithError()
        {
            // No PROGRAM.INI is written and the constructor removed any existing one, so the
            // program stops before the root-rights check and exits with 1.
            WriteIni("ARCHIEF.INI", "[Broker]", "PW=x");

            var exitCode = Run("ROOTRIGHTS", out var log);

            Assert.Equal(1, exitCode);
            Assert.Contains("program.ini und/oder archief.ini -> nicht gefunden", log);
            Assert.DoesNotContain("Überprüfung der RootRechte", log);
        }
    }
}
