// Stand-in for Torderel.Framework (environment): whether the process runs in a terminal-server session.
namespace Torderel.Framework.Environment
{
    public interface ITerminalServerInfo
    {
        bool IsWts { get; }
    }
}
