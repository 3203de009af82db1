// Stand-in for Torderel.Sdd (UI client interfaces): shows the master-data browse dialogs.
namespace Torderel.Sdd.UI.ClientInterfaces
{
    public interface IWindowPresentationService
    {
        bool ShowBrowsing(BrowsingInfo browsingInfo);

        bool ShowBrowsing(BrowsingInfo browsingInfo, object owner);
    }
}
