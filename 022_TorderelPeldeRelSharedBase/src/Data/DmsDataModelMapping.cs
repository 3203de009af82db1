/*
 * Maps DTOs to rows of the DMS data-model table that their class names by DmsDataModelTableName.
 * A property with DmsDataModelMapping holds one column. A property with DmsDataModelMappings holds
 * a related DTO whose values this table carries in the listed columns: a column that the related
 * DTO maps itself goes to that property; a foreign key that it does not map goes to its identifying
 * (_ID) column, and any other such column to its name (_BEZ) column. Identifiers are written in
 * lower case and quoted, so given SQL without quotes finds the same tables.
 */
namespace Torderel.PeldeRel.Shared.Base.Data
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Data.Common;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
    using Torderel.PeldeRel.Shared.Interfaces;

    public static class DmsDataModelMapping
    {
        private static readonly ConcurrentDictionary<Type, Type> DtoClasses = new ConcurrentDictionary<Type, Type>();

        /// <summary>
        /// The DTO class that carries [DmsDto] for the given interface, or the type itself when it
        /// is a class.
        /// </summary>
        public static Type GetDtoClass(Type dtoType)
        {
            if (!dtoType.IsInterface)
            {
                return dtoType;
            }

            return DtoClasses.GetOrAdd(dtoType, type => typeof(DmsDataModelMapping).Assembly.GetTypes().FirstOrDefault(candidate =>
                candidate.GetCustomAttributes(typeof(DmsDtoAttribute), false).Cast<DmsDtoAttribute>().Any(attribute => attribute.DtoInterfaceType == type)));
        }

        /// <summary>
        /// The property of that name on the DTO's interface, or else on its class. DTOs are handed
        /// out as proxies, and a proxy is reached through the interface.
        /// </summary>
        public static PropertyInfo GetAccessProperty(Type dtoClass, string propertyName)
        {
            var dto = (DmsDtoAttribute)dtoClass.GetCustomAttributes(typeof(DmsDtoAttribute), false).FirstOrDefault();
            return (dto == null ? null : dto.DtoInterfaceType.GetProperty(propertyName)) ?? dtoClass.GetProperty(propertyName);
        }

        public static string GetTableName(Type dtoType)
        {
            Type dtoClass = GetDtoClass(dtoType);
            var attribute = dtoClass == null ? null : (DmsDataModelTableNameAttribute)dtoClass.GetCustomAttributes(typeof(DmsDataModelTableNameAttribute), false).FirstOrDefault();
            if (attribute == null)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "{0} is not mapped to a data-model table", dtoType.FullName));
            }

            return attribute.TableName;
        }

        public static string Quote(string identifier)
        {
            return "\"" + identifier.ToLowerInvariant().Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// The column that the given DTO property is mapped to, or null.
        /// </summary>
        public static string GetColumn(Type dtoType, string propertyName)
        {
            PropertyInfo property = GetDtoClass(dtoType).GetProperty(propertyName);
            var mapping = property == null ? null : (DmsDataModelMappingAttribute)property.GetCustomAttributes(typeof(DmsDataModelMappingAttribute), true).FirstOrDefault();
            return mapping == null ? null : mapping.ColumnName;
        }

        /// <summary>
        /// Creates a DTO for the interface through the service provider and fills it from the row,
        /// whose keys are the lower-case column names. The filled DTO counts as unchanged.
        /// </summary>
        public static TDto CreateDto<TDto>(IDictionary<string, object> row) where TDto : class
        {
            var dto = (TDto)DmsServiceProvider.GetDto(typeof(TDto));
            Fill(dto, GetDtoClass(typeof(TDto)), row);
            return dto;
        }

        public static void Fill(object dto, Type dtoClass, IDictionary<string, object> row)
        {
            foreach (var column in GetColumns(dtoClass))
            {
                object value;
                if (row.TryGetValue(column.Key.ToLowerInvariant(), out value) && value != null && value != DBNull.Value)
                {
                    column.Value.SetValue(dto, value);
                }
            }

            MarkUnchanged(dto);
        }

        /// <summary>
        /// The column values of a DTO, its related DTOs' columns included, in mapping order.
        /// </summary>
        public static IDictionary<string, object> GetValues(object dto, Type dtoClass)
        {
            var values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            foreach (var column in GetColumns(dtoClass))
            {
                if (!values.ContainsKey(column.Key))
                {
                    values.Add(column.Key, column.Value.GetValue(dto) ?? DBNull.Value);
                }
            }

            return values;
        }

        /// <summary>
        /// The columns that the DTO class carries for its related DTO property, with the values
        /// the given related DTO has for them, and the first of their foreign keys.
        /// </summary>
        public static IDictionary<string, object> GetRelatedValues(Type dtoClass, string propertyName, object related, out string foreignKey)
        {
            PropertyInfo property = dtoClass.GetProperty(propertyName);
            var mappings = (DmsDataModelMappingsAttribute)property.GetCustomAttributes(typeof(DmsDataModelMappingsAttribute), true).First();
            foreignKey = mappings.ForeignKeys.FirstOrDefault();
            var values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            foreach (var column in GetColumns(dtoClass).Where(column => column.Value.Owner != null && column.Value.Owner.Name == property.Name && !values.ContainsKey(column.Key)))
            {
                values.Add(column.Key, column.Value.GetRelatedValue(related) ?? DBNull.Value);
            }

            return values;
        }

        public static bool IsRelated(PropertyInfo property)
        {
            return property.GetCustomAttributes(typeof(DmsDataModelMappingsAttribute), true).Length > 0;
        }

        public static void MarkUnchanged(object dto)
        {
            var stateAlterable = dto as IStateAlterable;
            if (stateAlterable != null)
            {
                stateAlterable.RemoveState(AlterStates.Modified);
                stateAlterable.SetState(AlterStates.Unchanged);
            }
        }

        public static Dictionary<string, object> ReadRow(DbDataReader reader)
        {
            var row = new Dictionary<string, object>(reader.FieldCount);
            for (int i = 0; i < reader.FieldCount; i++)
            {
                row[reader.GetName(i).ToLowerInvariant()] = reader.GetValue(i);
            }

            return row;
        }

        public static object ToDatabaseValue(object value)
        {
            if (value == null)
            {
                return DBNull.Value;
            }

            return value.GetType().IsEnum ? Convert.ToInt32(value, CultureInfo.InvariantCulture) : value;
        }

        public static object ConvertValue(object value, Type targetType)
        {
            if (value == null || value == DBNull.Value)
            {
                return null;
            }

            Type type = Nullable.GetUnderlyingType(targetType) ?? targetType;
            if (value is string && ((string)value).Length == 0 && type != typeof(string))
            {
                return null;
            }

            if (type.IsInstanceOfType(value))
            {
                return value;
            }

            if (type.IsEnum)
            {
                return value is string ? Enum.Parse(type, (string)value, true) : Enum.ToObject(type, Convert.ToInt32(value, CultureInfo.InvariantCulture));
            }

            if (type == typeof(bool) && value is string)
            {
                int number;
                return int.TryParse((string)value, out number) ? number != 0 : bool.Parse((string)value);
            }

            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Column name to accessor, for the DTO's own columns and the columns it carries for its
        /// related DTOs.
        /// </summary>
        private static IEnumerable<KeyValuePair<string, ColumnAccessor>> GetColumns(Type dtoClass)
        {
            foreach (PropertyInfo property in dtoClass.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                var mapping = (DmsDataModelMappingAttribute)property.GetCustomAttributes(typeof(DmsDataModelMappingAttribute), true).FirstOrDefault();
                if (mapping != null && property.CanRead && property.CanWrite)
                {
                    yield return new KeyValuePair<string, ColumnAccessor>(mapping.ColumnName, new ColumnAccessor(null, GetAccessProperty(dtoClass, property.Name)));
                    continue;
                }

                var mappings = (DmsDataModelMappingsAttribute)property.GetCustomAttributes(typeof(DmsDataModelMappingsAttribute), true).FirstOrDefault();
                Type relatedClass = mappings == null ? null : GetDtoClass(property.PropertyType);
                if (relatedClass == null)
                {
                    continue;
                }

                var relatedColumns = relatedClass.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                    .Select(related => new { Property = related, Mapping = (DmsDataModelMappingAttribute)related.GetCustomAttributes(typeof(DmsDataModelMappingAttribute), true).FirstOrDefault() })
                    .Where(related => related.Mapping != null && related.Property.CanWrite)
                    .ToList();

                foreach (string column in mappings.ColumnNames)
                {
                    bool foreignKey = mappings.ForeignKeys.Contains(column, StringComparer.OrdinalIgnoreCase);
                    var target = relatedColumns.FirstOrDefault(related => string.Equals(related.Mapping.ColumnName, column, StringComparison.OrdinalIgnoreCase))
                        ?? relatedColumns.FirstOrDefault(related => related.Mapping.ColumnName.EndsWith(foreignKey ? "_ID" : "_BEZ", StringComparison.OrdinalIgnoreCase));
                    if (target != null)
                    {
                        yield return new KeyValuePair<string, ColumnAccessor>(column, new ColumnAccessor(GetAccessProperty(dtoClass, property.Name), GetAccessProperty(relatedClass, target.Property.Name)));
                    }
                }
            }
        }

        /// <summary>
        /// Reads and writes one column's value on a DTO, through its related DTO where there is one.
        /// </summary>
        private sealed class ColumnAccessor
        {
            private readonly PropertyInfo _owner;
            private readonly PropertyInfo _property;

            public ColumnAccessor(PropertyInfo owner, PropertyInfo property)
            {
                _owner = owner;
                _property = property;
            }

            public PropertyInfo Owner
            {
                get { return _owner; }
            }

            public object GetRelatedValue(object related)
            {
                return ToDatabaseValue(_property.GetValue(related, null));
            }

            public object GetValue(object dto)
            {
                object target = _owner == null ? dto : _owner.GetValue(dto, null);
                return target == null ? null : ToDatabaseValue(_property.GetValue(target, null));
            }

            public void SetValue(object dto, object value)
            {
                object target = _owner == null ? dto : _owner.GetValue(dto, null);
                if (target != null)
                {
                    _property.SetValue(target, ConvertValue(value, _property.PropertyType), null);
                    if (_owner != null)
                    {
                        MarkUnchanged(target);
                    }
                }
            }
        }
    }
}
