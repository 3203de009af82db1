/*
 * Compares two master-data objects by what a transfer copies: every readable property that the
 * object's interface declares (not the change tracking of the DMS data objects), except the DMS's own bookkeeping (its ids and the Sys* columns).
 * Texts compare case-insensitively with empty equal to null; a referenced master-data object
 * compares by its Guid. A transfer writes an object only when this comparison finds a difference.
 */
namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer.Comparer;

    public abstract class DtoEqualityComparer<T> : IEqualityComparer<T> where T : class
    {
        private static readonly PropertyInfo[] ComparedProperties = typeof(T).GetProperties()
            .Where(p => p.CanRead && p.GetIndexParameters().Length == 0 && p.Name != "Id" && p.Name != "Identifier" && !p.Name.StartsWith("Sys", StringComparison.Ordinal))
            .ToArray();

        public bool Equals(T x, T y)
        {
            if (ReferenceEquals(x, y))
                return true;
            if (x == null || y == null)
                return false;
            return ComparedProperties.All(p => ValuesEqual(p.GetValue(x, null), p.GetValue(y, null)));
        }

        public int GetHashCode(T obj)
        {
            return obj == null ? 0 : typeof(T).GetHashCode();
        }

        private static bool ValuesEqual(object a, object b)
        {
            if (a is string || b is string)
                return (a as string).EqualsEmptyAsNull(b as string);
            if (a == null || b == null)
                return a == null && b == null;
            var guidProperty = a.GetType().IsValueType ? null : a.GetType().GetProperty("Guid");
            if (guidProperty != null)
                return Convert.ToString(guidProperty.GetValue(a, null)).EqualsEmptyAsNull(Convert.ToString(guidProperty.GetValue(b, null)));
            return a.Equals(b);
        }
    }
}
