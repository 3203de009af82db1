// Stand-in for Torderel.Framework (environment): an installed component of the suite.
namespace Torderel.Framework.Environment
{
    public interface IComponent
    {
        bool IsSuccessfullyInstalled();
        string ProgPath { get; }
        string LogPath { get; }
    }
}
