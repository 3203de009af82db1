/*
 * The use case that runs now, shared by all Office processes of the user: a small file in the
 * temporary folder holds "process id;application;use case". Callers hold the ProcessSyncLock.
 */
namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using AppComponents.Interfaces.OfficeIntegration;

    public static class OiSharedProcessInformation
    {
        private static string FileName
        {
            get { return Path.Combine(Path.GetTempPath(), "DMSclassicOiProcess_" + Environment.UserName + ".txt"); }
        }

        public static OiProcessInformation GetCurrentOiProcess()
        {
            if (!File.Exists(FileName))
            {
                return OiProcessInformation.Empty;
            }
            string[] parts = File.ReadAllText(FileName).Split(';');
            OiApplication application;
            OiUseCase useCase;
            int processId;
            if (parts.Length != 3 || !int.TryParse(parts[0], out processId)
                || !Enum.TryParse(parts[1], out application) || !Enum.TryParse(parts[2], out useCase))
            {
                return OiProcessInformation.Empty;
            }
            // A use case of a process that has ended no longer runs.
            try
            {
                Process.GetProcessById(processId).Dispose();
            }
            catch (ArgumentException)
            {
                return OiProcessInformation.Empty;
            }
            return new OiProcessInformation(processId, application, useCase);
        }

        public static void WriteCurrentOiProcess(OiApplication application, OiUseCase useCase)
        {
            File.WriteAllText(FileName, string.Format("{0};{1};{2}", Process.GetCurrentProcess().Id, application, useCase));
        }

        public static void ResetCurrentOiProcess()
        {
            File.Delete(FileName);
        }

        public static void TerminateOiProcessManagement()
        {
            if (GetCurrentOiProcess().ProcessId == Process.GetCurrentProcess().Id)
            {
                ResetCurrentOiProcess();
            }
        }
    }
}
