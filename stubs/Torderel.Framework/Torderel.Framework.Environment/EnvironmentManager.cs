// Stand-in for Torderel.Framework (environment): a session counts as a terminal-server session
// when the SESSIONNAME environment variable names a remote session (RDP-...).
using System;

namespace Torderel.Framework.Environment
{
    public class EnvironmentManager : IEnvironmentManager
    {
        public ITerminalServerInfo GetTerminalServerInfo()
        {
            var sessionName = global::System.Environment.GetEnvironmentVariable("SESSIONNAME");
            return new TerminalServerInfo(!string.IsNullOrEmpty(sessionName) && sessionName.StartsWith("RDP", StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// The component registered under this id in the configuration database, or null.
        /// </summary>
        public IComponent GetComponent(string componentId)
        {
            IComponent result = null;
            new Torderel.ConfigDB.ConfigDBApplication().Run(manager =>
            {
                var component = manager.ConfigDB.GetComponent(componentId);
                if (component != null)
                    result = new ConfigDBComponent(componentId, component);
            });
            return result;
        }

        private sealed class TerminalServerInfo : ITerminalServerInfo
        {
            public TerminalServerInfo(bool isWts) { IsWts = isWts; }
            public bool IsWts { get; }
        }
    }
}
