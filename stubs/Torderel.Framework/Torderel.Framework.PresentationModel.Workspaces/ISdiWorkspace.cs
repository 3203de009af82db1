// Stand-in for Torderel.Framework (workspaces): a workspace that shows each smart part in a window of its own.
namespace Torderel.Framework.PresentationModel.Workspaces
{
    public interface ISdiWorkspace : IShellWorkspace
    {
    }
}
