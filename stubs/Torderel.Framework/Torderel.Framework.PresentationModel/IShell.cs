// Stand-in for Torderel.Framework (presentation model): the application's main window.
namespace Torderel.Framework.PresentationModel
{
    public interface IShell
    {
        string Title { get; }

        object PlatformObject { get; }
        Torderel.Framework.PresentationModel.SmartParts.IWindow MainWindow { get; }
    }
}
