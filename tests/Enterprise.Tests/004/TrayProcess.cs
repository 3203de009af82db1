using System.Reflection;

namespace Enterprise.Tests.P004
{
    /// <summary>
    /// A tray process has one index-mask presentation (IndexMaskFactory), made with the work item
    /// of the first tray host; each test of the tax-consultancy mask starts as a new tray, so no
    /// earlier host's views follow its changes.
    /// </summary>
    internal static class TrayProcess
    {
        public static void Restart()
        {
            typeof(Torderel.PeldeRel.DocTrayPlugIn.Workflow.IndexMask.IndexMaskPresentation).Assembly.GetType("Torderel.PeldeRel.DocTrayPlugIn.Workflow.IndexMask.IndexMaskFactory")
                .GetField("indexMaskPresentation", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        }
    }
}
