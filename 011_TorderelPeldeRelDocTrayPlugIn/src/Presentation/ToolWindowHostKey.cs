/*
 * Single key naming the shell as a host for tool windows.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation
{
    public static class ToolWindowHostKey
    {
        #region Constants

        public const string Shell = "PeldeRel.Dokumentekorb.ToolWindowHost.Shell";

        #endregion Constants
    }
}
