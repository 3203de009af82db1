/*
 * Unwraps a SecureString into a plain string by handing it to a NetworkCredential and reading back
 * its Password property.
 */
using System.Net;
using System.Security;

namespace Torderel.PeldeRel.Shared.Saperion.Interfaces.Extensions
{
    public static class SecureStringExtensions
    {
        public static string ConvertToString(this SecureString secureInput)
        {
            var nc = new NetworkCredential(string.Empty, secureInput);

            return nc.Password;
        }
    }
}
