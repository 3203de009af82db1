// Stand-in for Torderel.Framework (environment): facts about the machine and session.
namespace Torderel.Framework.Environment
{
    public interface IEnvironmentManager
    {
        ITerminalServerInfo GetTerminalServerInfo();
        IComponent GetComponent(string componentId);
    }
}
