// Stand-in for Torderel.Arbeitsplatz (installed environment): reports the installed environment.
namespace Torderel.Arbeitsplatz.IEO.InstalledEnvironmentManager.Services
{
    public interface IInstalledEnvironmentManager
    {
        IInstalledEnvironment GetInstalledEnvironment();
    }
}
