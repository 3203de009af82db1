/*
 * Reads and writes the DTOs of one data-model table. Read selects the table's rows, builds a DTO
 * of each and keeps those that satisfy every filter; as in SQL, a filter that meets a null value
 * on its way does not match. Insert and Update write the DTO's mapped columns as parameters and
 * stamp the row with a new row id, the time and the user.
 */
namespace Torderel.PeldeRel.Shared.Base.Data
{
    using System;
    using System.Collections.Generic;
    using System.Data.Common;
    using System.Globalization;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Reflection;
    using System.Xml.Linq;
    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Interfaces.Services.Data;

    public class DmsDataModelAccess<TDto> : IDmsDataModelAccess<TDto>, IDmsDataModelExtendedAccess<TDto> where TDto : class
    {
        public const string RowIdColumn = "SYSROWID";

        private readonly Type _dtoClass;

        public DmsDataModelAccess()
        {
            _dtoClass = DmsDataModelMapping.GetDtoClass(typeof(TDto));
            TableName = DmsDataModelMapping.GetTableName(typeof(TDto));
        }

        public string TableName { get; private set; }

        public IEnumerable<TDto> Read(params Expression<Func<TDto, bool>>[] filters)
        {
            return ReadWhere(null, null, filters);
        }

        public TDto ReadSingle(params Expression<Func<TDto, bool>>[] filters)
        {
            return Read(filters).FirstOrDefault();
        }

        public IEnumerable<TDto> QueryOperator(params Expression<Func<TDto, bool>>[] filters)
        {
            return Read(filters);
        }

        /// <summary>
        /// Reads the rows whose column equals the value (all rows for a null column) and keeps the
        /// DTOs that satisfy every filter.
        /// </summary>
        public IList<TDto> ReadWhere(string column, object value, params Expression<Func<TDto, bool>>[] filters)
        {
            var predicates = (filters ?? new Expression<Func<TDto, bool>>[0]).Where(filter => filter != null).Select(filter => filter.Compile()).ToList();
            var result = new List<TDto>();
            string sql = "SELECT * FROM " + DmsDataModelMapping.Quote(TableName) + (column == null ? string.Empty : " WHERE " + DmsDataModelMapping.Quote(column) + " = @p0");

            using (var connectionHandler = new DmsDataModelConnectionHandler(DmsDataModelConnectionManager.ConnectionString))
            using (DbCommand command = column == null ? connectionHandler.CreateCommand(sql) : connectionHandler.CreateCommand(sql, value))
            using (DbDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    TDto dto = DmsDataModelMapping.CreateDto<TDto>(DmsDataModelMapping.ReadRow(reader));
                    if (predicates.All(predicate => Matches(predicate, dto)))
                    {
                        result.Add(dto);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// The DTO whose Guid property holds the given GUID, in whatever notation.
        /// </summary>
        public TDto ReadByGuid(Guid guid)
        {
            var property = DmsDataModelMapping.GetAccessProperty(_dtoClass, "Guid");
            return Read().FirstOrDefault(dto =>
            {
                Guid value;
                return Guid.TryParse(Convert.ToString(property.GetValue(dto, null), CultureInfo.InvariantCulture), out value) && value == guid;
            });
        }

        public void Insert(TDto dto)
        {
            Stamp(dto, true);
            var values = DmsDataModelMapping.GetValues(dto, _dtoClass);
            string sql = string.Format(CultureInfo.InvariantCulture, "INSERT INTO {0} ({1}) VALUES ({2})", DmsDataModelMapping.Quote(TableName),
                string.Join(", ", values.Keys.Select(DmsDataModelMapping.Quote)), string.Join(", ", values.Keys.Select((key, i) => "@p" + i)));
            Execute(sql, values.Values.ToArray());
            DmsDataModelMapping.MarkUnchanged(dto);
        }

        /// <summary>
        /// Writes every mapped column of the row whose key column holds the DTO's value of that
        /// column (of every row, without a key column), and gives the number of rows written.
        /// </summary>
        public int Update(TDto dto, string keyColumn = RowIdColumn)
        {
            Stamp(dto, false);
            var values = DmsDataModelMapping.GetValues(dto, _dtoClass);
            var columns = values.Keys.ToList();
            string sql = string.Format(CultureInfo.InvariantCulture, "UPDATE {0} SET {1}", DmsDataModelMapping.Quote(TableName),
                string.Join(", ", columns.Select((key, i) => DmsDataModelMapping.Quote(key) + " = @p" + i)));
            var parameterValues = values.Values.ToList();
            if (keyColumn != null)
            {
                sql += " WHERE " + DmsDataModelMapping.Quote(keyColumn) + " = @p" + columns.Count;
                parameterValues.Add(values[keyColumn]);
            }

            int count = Execute(sql, parameterValues.ToArray());
            DmsDataModelMapping.MarkUnchanged(dto);
            return count;
        }

        /// <summary>
        /// Updates the DTO's row, or inserts it where the table has none.
        /// </summary>
        public void Save(TDto dto)
        {
            if (Update(dto) == 0)
            {
                Insert(dto);
            }
        }

        public int DeleteAll()
        {
            return Execute("DELETE FROM " + DmsDataModelMapping.Quote(TableName));
        }

        /// <summary>
        /// Copies the related DTO's values into the columns that every row referring to it carries
        /// for the given property, found by the foreign key.
        /// </summary>
        public int RefreshRelation(string propertyName, object related)
        {
            string foreignKey;
            var values = DmsDataModelMapping.GetRelatedValues(_dtoClass, propertyName, related, out foreignKey);
            var columns = values.Keys.Where(column => !string.Equals(column, foreignKey, StringComparison.OrdinalIgnoreCase)).ToList();
            if (related == null || foreignKey == null || columns.Count == 0 || values[foreignKey] == DBNull.Value)
            {
                return 0;
            }

            string sql = string.Format(CultureInfo.InvariantCulture, "UPDATE {0} SET {1} WHERE {2} = @p{3}", DmsDataModelMapping.Quote(TableName),
                string.Join(", ", columns.Select((column, i) => DmsDataModelMapping.Quote(column) + " = @p" + i)), DmsDataModelMapping.Quote(foreignKey), columns.Count);
            return Execute(sql, columns.Select(column => values[column]).Concat(new[] { values[foreignKey] }).ToArray());
        }

        /// <summary>
        /// Saves the records of a serialized list: each record element's child elements are set on
        /// the DTO property of that name, on the related DTO whose property name prefixes it, or on
        /// a related DTO that has a property of that name (aliases rename an element first). A
        /// record whose key matches a row updates it; any other is inserted.
        /// </summary>
        public int SaveXml(string xml, string modifyUser, string keyProperty, IDictionary<string, string> aliases = null)
        {
            var keyPropertyInfo = DmsDataModelMapping.GetAccessProperty(_dtoClass, keyProperty);
            var existing = new Dictionary<string, TDto>(StringComparer.OrdinalIgnoreCase);
            foreach (TDto dto in Read())
            {
                string key = Convert.ToString(keyPropertyInfo.GetValue(dto, null), CultureInfo.InvariantCulture);
                if (!string.IsNullOrEmpty(key) && !existing.ContainsKey(key))
                {
                    existing.Add(key, dto);
                }
            }

            int count = 0;
            foreach (XElement record in XDocument.Parse(xml).Root.Elements())
            {
                XElement keyElement = record.Element(keyProperty);
                TDto dto = null;
                bool isNew = keyElement == null || !existing.TryGetValue(keyElement.Value, out dto);
                if (isNew)
                {
                    dto = (TDto)DmsServiceProvider.GetDto(typeof(TDto));
                }

                var names = record.Elements().Select(element => element.Name.LocalName).ToList();
                var relatedProperties = _dtoClass.GetProperties().Where(DmsDataModelMapping.IsRelated).ToList();
                var prefixed = relatedProperties.Where(related => names.Any(name => name.Length > related.Name.Length && name.StartsWith(related.Name, StringComparison.Ordinal))).ToList();
                foreach (XElement element in record.Elements())
                {
                    string name;
                    if (aliases == null || !aliases.TryGetValue(element.Name.LocalName, out name))
                    {
                        name = element.Name.LocalName;
                    }

                    SetXmlValue(dto, name, element, prefixed, relatedProperties.Except(prefixed).ToList());
                }

                SetIfPresent(dto, "SysModifyUser", modifyUser, true);
                if (isNew)
                {
                    Insert(dto);
                }
                else
                {
                    Update(dto);
                }

                count++;
            }

            return count;
        }

        private void SetXmlValue(TDto dto, string name, XElement element, IList<PropertyInfo> prefixed, IList<PropertyInfo> unprefixed)
        {
            if (string.Equals((string)element.Attribute(XName.Get("nil", "http://www.w3.org/2001/XMLSchema-instance")), "true", StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            var property = _dtoClass.GetProperty(name);
            Type targetClass = _dtoClass;
            object target = dto;
            if (property == null || DmsDataModelMapping.IsRelated(property))
            {
                var related = prefixed.FirstOrDefault(candidate => name.StartsWith(candidate.Name, StringComparison.Ordinal) && DmsDataModelMapping.GetDtoClass(candidate.PropertyType).GetProperty(name.Substring(candidate.Name.Length)) != null);
                string relatedName = related == null ? name : name.Substring(related.Name.Length);
                related = related ?? unprefixed.FirstOrDefault(candidate => DmsDataModelMapping.GetDtoClass(candidate.PropertyType).GetProperty(name) != null);
                targetClass = related == null ? null : DmsDataModelMapping.GetDtoClass(related.PropertyType);
                property = related == null ? null : targetClass.GetProperty(relatedName);
                target = related == null ? null : DmsDataModelMapping.GetAccessProperty(_dtoClass, related.Name).GetValue(dto, null);
            }

            if (property != null && property.CanWrite && target != null)
            {
                property = DmsDataModelMapping.GetAccessProperty(targetClass, property.Name);
                property.SetValue(target, DmsDataModelMapping.ConvertValue(element.Value, property.PropertyType), null);
            }
        }

        public int Execute(string sql, params object[] parameterValues)
        {
            using (var connectionHandler = new DmsDataModelConnectionHandler(DmsDataModelConnectionManager.ConnectionString))
            using (DbCommand command = connectionHandler.CreateCommand(sql, parameterValues))
            {
                return command.ExecuteNonQuery();
            }
        }

        public string Column(string propertyName)
        {
            return DmsDataModelMapping.GetColumn(typeof(TDto), propertyName);
        }

        private static bool Matches(Func<TDto, bool> predicate, TDto dto)
        {
            try
            {
                return predicate(dto);
            }
            catch (NullReferenceException)
            {
                return false;
            }
        }

        private void Stamp(TDto dto, bool isNew)
        {
            SetIfPresent(dto, "SysTimeStamp", DateTime.Now, true);
            SetIfPresent(dto, "SysModifyUser", Environment.UserName, false);
            if (isNew)
            {
                SetIfPresent(dto, "SysRowId", DmsServiceProvider.GetService<IIdServicesProvider>().GetNewSysRowId(), false);
            }
        }

        private void SetIfPresent(TDto dto, string propertyName, object value, bool overwrite)
        {
            var property = DmsDataModelMapping.GetAccessProperty(_dtoClass, propertyName);
            if (property != null && property.CanWrite && (overwrite || string.IsNullOrEmpty(Convert.ToString(property.GetValue(dto, null), CultureInfo.InvariantCulture))))
            {
                property.SetValue(dto, DmsDataModelMapping.ConvertValue(value, property.PropertyType), null);
            }
        }
    }
}
