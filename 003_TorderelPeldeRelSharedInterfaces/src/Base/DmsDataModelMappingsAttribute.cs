/*
 * Ties a DTO property that holds a related DTO to the columns of its own table that carry the
 * related object's values; ForeignKeys names those of them that hold its key.
 */
namespace Torderel.PeldeRel.Shared.Base.PrivateInterfaces
{
    using System;

    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public sealed class DmsDataModelMappingsAttribute : Attribute
    {
        public DmsDataModelMappingsAttribute(string[] columnNames)
        {
            ColumnNames = columnNames ?? new string[0];
            ForeignKeys = new string[0];
        }

        public string[] ColumnNames { get; private set; }

        public string[] ForeignKeys { get; set; }
    }
}
