/*
 * Reads and writes the name/value properties of the data model (u_dms_eigenschaften). A numeric
 * property that is missing or not a number reads as the default, which is then stored when the
 * caller forces it.
 */
namespace Torderel.PeldeRel.Shared.Base.Data
{
    using System;
    using System.Globalization;
    using System.Linq;
    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
    using Torderel.PeldeRel.Shared.Interfaces.Services;

    /// <summary>
    /// Registered as the IPropertyPersistenceService over the u_dms_eigenschaften access. Writes go
    /// through SetProperty, which updates an existing row or inserts a new one.
    /// </summary>
    [DmsService(typeof(IPropertyPersistenceService))]
    public sealed class PropertyPersistenceService : IPropertyPersistenceService
    {
        private readonly DmsDataModelAccess<IProperty> _properties = new DmsDataModelAccess<IProperty>();

        public IProperty GetPropertyByName(string name)
        {
            return _properties.ReadWhere(_properties.Column("Name"), name).FirstOrDefault();
        }

        /// <summary>
        /// A stored "42" returns 42. A stored "4x", or no row at all, returns defaultValue, for
        /// example 10. With forceValue set, "10" is first written through SetProperty so the next
        /// read finds it. Parsing uses the invariant culture with NumberStyles.Integer, so " -7 "
        /// also reads as -7.
        /// </summary>
        public int GetProperty(string name, int defaultValue, bool forceValue)
        {
            IProperty property = GetPropertyByName(name);
            int value;
            if (property != null && int.TryParse(property.Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
            {
                return value;
            }

            if (forceValue)
            {
                SetProperty(name, defaultValue.ToString(CultureInfo.InvariantCulture));
            }

            return defaultValue;
        }

        /// <summary>
        /// The UPDATE runs first, and a new property is inserted only when it touched no row. An
        /// existing name is therefore changed in place rather than duplicated. If a name appears in
        /// several rows, all of them get the value.
        /// </summary>
        public void SetProperty(string name, string value)
        {
            string sql = string.Format("UPDATE {0} SET {1} = @p0 WHERE {2} = @p1", DmsDataModelMapping.Quote(_properties.TableName),
                DmsDataModelMapping.Quote(_properties.Column("Value")), DmsDataModelMapping.Quote(_properties.Column("Name")));
            if (_properties.Execute(sql, value, name) == 0)
            {
                IProperty property = DmsServiceProvider.GetDto<IProperty>();
                property.Name = name;
                property.Value = value;
                _properties.Insert(property);
            }
        }

        /// <summary>
        /// Stores local time as text in the pattern yyyy-MM-dd HH:mm:ss with a 24-hour clock and
        /// the invariant culture, so the text sorts in time order.
        /// </summary>
        public void SetPropertyDateTimeNow(string name)
        {
            SetProperty(name, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
        }
    }
}
