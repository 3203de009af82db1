/*
 * Ties a DTO property to one column of its table.
 */
namespace Torderel.PeldeRel.Shared.Base.PrivateInterfaces
{
    using System;

    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public sealed class DmsDataModelMappingAttribute : Attribute
    {
        public DmsDataModelMappingAttribute(string columnName)
        {
            ColumnName = columnName;
        }

        public string ColumnName { get; private set; }
    }
}
