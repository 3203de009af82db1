// Stand-in for Torderel.Framework (help): the help manager service.
using System.Diagnostics;
using Torderel.Framework.Diagnostics;

namespace Torderel.Framework.PresentationModel.Help
{
    /// <summary>
    /// Hands out links to the pages of the help found under the address in TORDEREL_HELP_BASE (a
    /// folder or web address); a link opens that address with the help key appended.
    /// </summary>
    public class HelpManager : IHelpManager
    {
        public IHelpLink GetHelpLink(string helpKey)
        {
            return new HelpLink(helpKey);
        }

        private sealed class HelpLink : IHelpLink
        {
            private readonly string _helpKey;

            public HelpLink(string helpKey)
            {
                _helpKey = helpKey;
            }

            public void Execute(HelpObjectInfo helpObjectInfo)
            {
                var helpBase = System.Environment.GetEnvironmentVariable("TORDEREL_HELP_BASE");
                if (string.IsNullOrEmpty(helpBase))
                    Tracer.Warning("Help", "No help address (TORDEREL_HELP_BASE) for {0}.", _helpKey);
                else
                    Process.Start(helpBase.TrimEnd('/', '\\') + "/" + _helpKey);
            }
        }
    }
}
