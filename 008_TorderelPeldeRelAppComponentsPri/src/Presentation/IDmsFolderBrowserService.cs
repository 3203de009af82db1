/*
 * Lets the user choose a folder, starting at a given one.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Presentation.Services
{
    public interface IDmsFolderBrowserService
    {
        string GetDestinationPath(string description, string startPath);
    }
}
