/*
 * The host application's manager as the DFL environment manager reaches it: services by key,
 * plug-in loading and guards, and shutting the application down.
 */
namespace Torderel.PeldeRel.Shared.PrivateInterfaces
{
    using Torderel.PeldeRel.Shared.Interfaces;

    public interface IApplicationManager
    {
        object GetDflServiceFromKey(string key, out bool continueSearch);

        void LoadDflPlugIn(string plugInName, string plugInLocation, DflPlugInType plugInType);

        bool GuardSecurityPlugin();

        void GuardComponentPlugIn(string plugInName, string plugInLocation);

        void Terminate();
    }
}
