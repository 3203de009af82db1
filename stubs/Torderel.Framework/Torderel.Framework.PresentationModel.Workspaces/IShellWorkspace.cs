// Stand-in for Torderel.Framework (workspaces): the workspace that is the application's main
// window.
namespace Torderel.Framework.PresentationModel.Workspaces
{
    public interface IShellWorkspace : IWorkspace
    {
        IShell MainWindow { get; }
    }
}
