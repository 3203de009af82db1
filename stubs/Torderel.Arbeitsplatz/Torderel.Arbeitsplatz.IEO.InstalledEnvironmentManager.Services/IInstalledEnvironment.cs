// Stand-in for Torderel.Arbeitsplatz (installed environment): which editions and products this workstation has.
namespace Torderel.Arbeitsplatz.IEO.InstalledEnvironmentManager.Services
{
    public interface IInstalledEnvironment
    {
        bool IsTaxConsultingBusiness { get; }

        bool IsCompanyBusiness { get; }

        bool IsKammernUndVerbaende { get; }

        bool IsEOComfort { get; }

        bool IsEOComfortPro { get; }

        bool IsPhantasyPro { get; }
    }
}
