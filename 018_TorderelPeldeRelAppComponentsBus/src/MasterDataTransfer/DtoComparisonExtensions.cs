/*
 * Lets a transfer ask a DMS object whether it equals the master-data source's object under the
 * transfer's comparer.
 */
namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer
{
    using System.Collections.Generic;

    internal static class DtoComparisonExtensions
    {
        public static bool EqualsTo<T>(this T dto, T other, IEqualityComparer<T> comparer)
        {
            return comparer.Equals(dto, other);
        }
    }
}
