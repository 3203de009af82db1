/*
 * Casts an application to INativeObjectSupplier with as, so one that does not implement it, or
 * null, yields null.
 */
using Torderel.PeldeRel.Shared.Saperion.Interfaces.Infrastructure;

namespace Torderel.PeldeRel.Shared.Saperion.Interfaces.Extensions
{
    public static class ISaperionApplicationExtensions
    {
        public static INativeObjectSupplier AsNativeObjectSupplier(this ISaperionApplication application)
        {
            return application as INativeObjectSupplier;
        }
    }
}
