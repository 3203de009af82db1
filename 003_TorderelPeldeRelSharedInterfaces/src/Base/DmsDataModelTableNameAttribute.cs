/*
 * Names the data-model table whose rows a DTO class holds.
 */
namespace Torderel.PeldeRel.Shared.Base.PrivateInterfaces
{
    using System;

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class DmsDataModelTableNameAttribute : Attribute
    {
        public DmsDataModelTableNameAttribute(string tableName)
        {
            TableName = tableName;
        }

        public string TableName { get; private set; }
    }
}
