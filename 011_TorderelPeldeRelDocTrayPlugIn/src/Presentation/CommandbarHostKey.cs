/*
 * Keys for the two command-bar hosts: the shell and the tray content.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation
{
    public static class CommandbarHostKey
    {
        public const string Shell = "PeldeRel.Dokumentekorb.CommandbarHost.Shell";
        public const string TrayContent = "PeldeRel.Dokumentekorb.CommandbarHost.TrayContent";
    }
}
