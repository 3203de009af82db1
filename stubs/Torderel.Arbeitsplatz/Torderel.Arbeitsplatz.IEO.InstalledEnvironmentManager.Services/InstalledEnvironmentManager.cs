// Stand-in for Torderel.Arbeitsplatz (installed environment): the editions come from the
// environment variable TORDEREL_EDITIONS, a comma-separated list of TaxConsulting, Company,
// Association, EOComfort, EOComfortPro, PhantasyPro (default: TaxConsulting).
using System;
using System.Linq;

namespace Torderel.Arbeitsplatz.IEO.InstalledEnvironmentManager.Services
{
    public class InstalledEnvironmentManager : IInstalledEnvironmentManager
    {
        private sealed class InstalledEnvironment : IInstalledEnvironment
        {
            private readonly string[] editions;

            public InstalledEnvironment(string[] editions)
            {
                this.editions = editions;
            }

            private bool Has(string edition)
            {
                return editions.Contains(edition, StringComparer.OrdinalIgnoreCase);
            }

            public bool IsTaxConsultingBusiness { get { return Has("TaxConsulting"); } }

            public bool IsCompanyBusiness { get { return Has("Company"); } }

            public bool IsKammernUndVerbaende { get { return Has("Association"); } }

            public bool IsEOComfort { get { return Has("EOComfort"); } }

            public bool IsEOComfortPro { get { return Has("EOComfortPro"); } }

            public bool IsPhantasyPro { get { return Has("PhantasyPro"); } }
        }

        public IInstalledEnvironment GetInstalledEnvironment()
        {
            var editions = Environment.GetEnvironmentVariable("TORDEREL_EDITIONS") ?? "TaxConsulting";
            return new InstalledEnvironment(editions.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries).Select(e => e.Trim()).ToArray());
        }
    }
}
