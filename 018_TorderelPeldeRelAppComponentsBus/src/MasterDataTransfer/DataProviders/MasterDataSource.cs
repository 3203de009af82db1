/*
 * Reads records of the maker's master-data service (data contract "MasterData") and turns each
 * record into a DMS data object. A record's attributes and plain child elements set the object's
 * properties of the same name; a name that starts with the name of a referenced object's property
 * (CompanyGuid, OrderYearNumber, CaseFileReferenceNumber ...) sets that member of the referenced
 * object. Child records named like a collection's item type (Branch below Company) fill that
 * collection.
 */
namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using System.Xml.Linq;
    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.Sdd.Data.ClientInterfaces;

    /// <summary>
    /// Shared by all data providers. Each Records call reads the service again, and Dto and Fill
    /// build objects by reflection from the record's names.
    /// </summary>
    internal static class MasterDataSource
    {
        private const string DataContract = "MasterData";

        public static IList<XElement> Records(string element, string filter = null)
        {
            // An empty or null answer from DataFolder is taken to mean there are no records,
            // rather than being parsed.
            var xml = new DataFolder().Read(element, DataContract, null, filter);
            if (string.IsNullOrEmpty(xml))
            {
                return new List<XElement>();
            }

            // Every element with this local name, including the root itself, is returned wherever
            // it is nested. Namespaces are ignored.
            return XElement.Parse(xml).DescendantsAndSelf().Where(e => e.Name.LocalName == element).ToList();
        }

        public static string Filter(string field, object value)
        {
            // Values are formatted with the invariant culture and single quotes are doubled, so
            // Filter("Number", "O'N") gives WHERE Number='O''N'. An enum gives its name, for
            // example OrderType='Client'.
            return string.Format(CultureInfo.InvariantCulture, "WHERE {0}='{1}'", field, Convert.ToString(value, CultureInfo.InvariantCulture).Replace("'", "''"));
        }

        public static T Dto<T>(XElement record) where T : class
        {
            // DmsServiceProvider supplies the empty data object for the interface, and Fill then
            // copies the record onto it.
            return Fill((T)DmsServiceProvider.GetDto(typeof(T)), typeof(T), record);
        }

        public static T Fill<T>(T target, Type type, XElement record)
        {
            var properties = Properties(type);
            // Attribute names are matched to properties case-insensitively by Set. Names that
            // match nothing are skipped.
            foreach (var attribute in record.Attributes())
            {
                Set(target, properties, attribute.Name.LocalName, attribute.Value);
            }

            foreach (var child in record.Elements())
            {
                // An element with no attributes and no children counts as a plain value, the same
                // as an attribute. For example, <Name>X</Name> sets Name to X.
                if (!child.HasAttributes && !child.HasElements)
                {
                    Set(target, properties, child.Name.LocalName, child.Value);
                    continue;
                }

                var collection = properties.FirstOrDefault(p => p.PropertyType.IsGenericType && p.PropertyType.GetGenericArguments()[0].Name == "I" + child.Name.LocalName);
                if (collection != null)
                {
                    var itemType = collection.PropertyType.GetGenericArguments()[0];
                    var items = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(itemType));
                    // A new list is built for each child, starting from the items already in the
                    // property, so two Branch children end up as a list of two.
                    foreach (var list in (IEnumerable)collection.GetValue(target, null) ?? new object[0])
                    {
                        items.Add(list);
                    }

                    // The child record is filled recursively, so its own attributes, references
                    // and nested collections are handled the same way.
                    var item = Fill(DmsServiceProvider.GetDto(itemType), itemType, child);
                    // If the item has a writable property whose type is the parent's type, it is
                    // pointed back at the parent.
                    var back = Properties(itemType).FirstOrDefault(p => p.PropertyType == type && p.CanWrite);
                    if (back != null)
                    {
                        back.SetValue(item, target, null);
                    }

                    items.Add(item);
                    collection.SetValue(target, items, null);
                }
            }

            return target;
        }

        private static PropertyInfo[] Properties(Type type)
        {
            // Type.GetProperties on an interface leaves out the members of the interfaces it
            // extends, so those are added here. Indexers are excluded.
            return new[] { type }.Concat(type.GetInterfaces()).SelectMany(t => t.GetProperties()).Where(p => p.GetIndexParameters().Length == 0).ToArray();
        }

        private static bool IsValue(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            // These types, or their nullable forms, count as single values that ToValue can
            // convert. Any other type is treated as a reference or a collection.
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(DateTime) || type == typeof(decimal) || type == typeof(Guid);
        }

        private static void Set(object target, PropertyInfo[] properties, string name, string value)
        {
            // A direct, case-insensitive name match on a writable value property comes first. Only
            // when there is none is the name tried as a prefix path.
            var property = properties.FirstOrDefault(p => p.CanWrite && p.Name.Equals(name, StringComparison.OrdinalIgnoreCase) && IsValue(p.PropertyType));
            if (property != null)
            {
                property.SetValue(target, ToValue(value, property.PropertyType), null);
                return;
            }

            // When more than one property name is a prefix of the record name, the longest one
            // wins. For example, CaseFileReferenceNumber goes to CaseFileReference rather than to
            // a shorter property, and the rest, Number, is set on that object.
            var related = properties.Where(p => p.CanWrite && !IsValue(p.PropertyType) && p.PropertyType.IsInterface && !typeof(IEnumerable).IsAssignableFrom(p.PropertyType)
                && name.Length > p.Name.Length && name.StartsWith(p.Name, StringComparison.OrdinalIgnoreCase)).OrderByDescending(p => p.Name.Length).FirstOrDefault();
            if (related != null)
            {
                // An existing referenced object is reused, so several prefixed names such as
                // CompanyGuid and CompanyName fill the same object. Otherwise a new data object is
                // created for it.
                var relatedObject = related.GetValue(target, null) ?? DmsServiceProvider.GetDto(related.PropertyType);
                Set(relatedObject, Properties(related.PropertyType), name.Substring(related.Name.Length), value);
                // Assigning it back is needed because a newly created object would otherwise stay
                // detached from the target.
                related.SetValue(target, relatedObject, null);
            }
        }

        private static object ToValue(string value, Type type)
        {
            var underlying = Nullable.GetUnderlyingType(type);
            if (string.IsNullOrEmpty(value))
            {
                // An empty or null text keeps a string as it is, gives null for a nullable or
                // reference type, and gives the default for any other value type, such as 0 or
                // false.
                return type == typeof(string) ? value : (underlying != null || !type.IsValueType ? null : Activator.CreateInstance(type));
            }

            type = underlying ?? type;
            if (type == typeof(Guid))
            {
                return new Guid(value);
            }

            if (type.IsEnum)
            {
                // Enum names are matched case-insensitively, and Enum.Parse also accepts numeric
                // text.
                return Enum.Parse(type, value, true);
            }

            if (type == typeof(bool))
            {
                // Only "1" and any casing of "true" give true; every other text, such as "0" or
                // "yes", gives false.
                return value == "1" || value.Equals("true", StringComparison.OrdinalIgnoreCase);
            }

            // The remaining types use the invariant culture, so "3.5" becomes decimal 3.5 no
            // matter what the machine's culture is.
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }
}
