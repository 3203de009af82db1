/*
 * Hands client master-data updates (VGS) to the data-acquisition program (DAP). The DAP is the
 * program named by the setting PELDEREL_DAP (its executable); it counts as installed when that
 * file exists and as started while a process of that name runs. A request is a line
 * "<change|later>;<client id>;<document id>;<geometry>" appended to vgs-requests.txt beside it.
 * Result 0 means the request was handed over, 1 that the DAP was not running.
 */
using System;
using System.Diagnostics;
using System.IO;
using Torderel.Framework.PlugInModel;

namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    [Service(typeof(IVgsManager))]
    public class VgsManager : IVgsManager
    {
        private static string DapPath
        {
            get { return Environment.GetEnvironmentVariable("PELDEREL_DAP"); }
        }

        public bool IsVgsInstalled
        {
            get { return !string.IsNullOrEmpty(DapPath) && File.Exists(DapPath); }
        }

        public bool DapStarted()
        {
            return IsVgsInstalled && Process.GetProcessesByName(Path.GetFileNameWithoutExtension(DapPath)).Length > 0;
        }

        public int ChangeTaxClient(Guid clientId, Guid documentId, string geometry)
        {
            return Send("change", clientId, documentId, geometry);
        }

        public int ChangeTaxClientLater(Guid clientId, Guid documentId, string geometry)
        {
            return Send("later", clientId, documentId, geometry);
        }

        public VgsStates VgsSuccessfullyCalled(int result)
        {
            return result == 0 ? VgsStates.Called : result == 1 ? VgsStates.DapNotStarted : VgsStates.Undefined;
        }

        public string GetResultMessageKey(int result)
        {
            return result == 0 ? "DKO10024" : "DKO10026";
        }

        private int Send(string kind, Guid clientId, Guid documentId, string geometry)
        {
            if (!DapStarted())
                return 1;
            File.AppendAllText(Path.Combine(Path.GetDirectoryName(DapPath), "vgs-requests.txt"),
                string.Join(";", kind, clientId, documentId, geometry) + Environment.NewLine);
            return 0;
        }
    }
}
