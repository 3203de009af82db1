// Stand-in for the ProDiag diagnostics shell: the names a plug-in uses with the shell: the
// workspace a plug-in work item shows its smart part in, and the event topic the shell fires when
// the person saves.
namespace Torderel.ProDiag.PlugInInterfaces
{
    public static class ProDiagShellNames
    {
        public const string MainWorkspace = "Torderel.ProDiag.MainWorkspace";
        public const string SaveTopic = "topic://Torderel.ProDiag/Save";
    }
}
