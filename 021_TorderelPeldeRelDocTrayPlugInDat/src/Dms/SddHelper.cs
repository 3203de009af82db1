/*
 * Static reflection and XML helpers for the data objects and their typed collections. A collection
 * registered under a key is found by climbing the parent chain and, from the root, by asking child
 * objects; property values are copied between objects of one type; objects are deep-copied or
 * re-rooted through cached XmlSerializer instances; an object's place in the tree becomes a dotted
 * path that can be resolved back from the root; and items with start date, end date and value
 * properties, named by string, are filtered by date or period or checked for gap-free ranges. Two
 * thread-static fields hold the state shared across calls.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;
    using System.Text;
    using System.Xml;
    using System.Xml.Serialization;
    using Torderel.Sdd.BusinessCore.Interfaces.DataObjects;

    /// <summary>
    /// All members are static; the only state is the two per-thread fields below.
    /// </summary>
    public class SddHelper
    {
        /// <summary>
        /// Set while a root object scans its own properties in GetCollection, so that child lookups
        /// climbing back to that root do not ask it again; each thread has its own flag.
        /// </summary>
        [ThreadStatic]
        private static bool rootAlreadyNavigated;
        /// <summary>
        /// Serializers keyed by the type's full name, used by Clone and SerializeObject. A
        /// thread-static field gets no per-thread initializer, so each method creates the
        /// dictionary on finding null and every thread builds its own serializers.
        /// </summary>
        [ThreadStatic]
        private static Dictionary<string, XmlSerializer> serializerCache;

        /// <summary>
        /// Helper method for IDataObject implementation by typed collection.
        /// </summary>
        /// <param name="source">The object.</param>
        /// <param name="collectionDictionary">The dictionary with collection than are registred.</param>
        /// <param name="key">The key for collection with is looking for.</param>
        /// <returns></returns>
        public static IList GetCollection(IDataObject source, Dictionary<string, IList> collectionDictionary, string key)
        {
            // First try the collections this object registered itself; a key stored with a null
            // value counts as not found and the search goes on.
            IList collection = null;
            if (collectionDictionary.ContainsKey(key))
            {
                collection = collectionDictionary[key];
            }

            // Nothing found locally: ask the parent, which repeats this search one level up. The
            // self-parent check keeps an object that is its own parent from recursing forever.
            if (collection == null &&
                source.Parent != null &&
                source != source.Parent)
            {
                // A parent that is the root is asked only when no root scan is running; during a
                // scan the root has already searched its own dictionary.
                if ((source.Parent.Parent != null) ||
                    (source.Parent.Parent == null && !rootAlreadyNavigated))
                {
                    collection = source.Parent.GetCollection(key);
                }
            }

            // Only a root that is not itself a list and found nothing scans downward. Example: a
            // collection assigned to child P registers on P under its element type's full name K;
            // sibling Q looking up K misses, climbs to the root, and the root's scan asks P, which
            // returns it.
            if (source.Parent == null && !rootAlreadyNavigated && source.GetType().GetInterface("System.Collections.IList") == null && collection == null)
            {
                // Raised before the scan so re-entering child lookups skip the root, and lowered
                // afterwards for the next lookup on this thread.
                rootAlreadyNavigated = true;
                PropertyInfo[] properties = source.GetType().GetProperties();
                foreach (PropertyInfo property in properties)
                {
                    MethodInfo methodInfo = property.PropertyType.GetMethod("GetCollection");
                    if (methodInfo != null)
                    {
                        object propValue = property.GetValue(source, null);
                        // Null values and list-valued properties are skipped; only single child
                        // objects are asked, and the first non-null result ends the scan.
                        if (propValue != null && !(propValue is IList))
                        {
                            object[] param = new object[] { key };
                            collection = (IList)methodInfo.Invoke(propValue, param);
                            if (collection != null)
                            {
                                break;
                            }

                        }
                    }
                }
                rootAlreadyNavigated = false;
            }

            return collection;
        }

        /// <summary>
        /// Copies all properties of <c>source</c> to <c>target</c> by reflection.
        /// </summary>
        /// <param name="target">The target object to copy into.</param>
        /// <param name="source">The source object.</param>
        public static void Copy(object source, object target)
        {
            // Nothing happens when either side is null, which also ends recursion into a missing
            // nested target. Properties come from the source's type and are then read on the
            // target, so the target must be of that type or derived from it.
            if (source != null && target != null)
            {
                PropertyInfo[] properties = source.GetType().GetProperties();
                foreach (var prop in properties)
                {
                    // Read-only and XmlIgnore properties are skipped, so a list exposed only
                    // through a getter is not copied and XmlIgnore members such as Parent keep the
                    // target's values.
                    if (prop.CanWrite && prop.GetCustomAttributes(typeof(XmlIgnoreAttribute), false).Length == 0)
                    {
                        // Lists are copied by content: the target keeps its own list instance,
                        // cleared and refilled with the same item objects. A null source or target
                        // list leaves the target unchanged.
                        if (prop.PropertyType.GetInterface("IList") != null)
                        {
                            object srcValue = prop.GetValue(source, null);
                            if (srcValue != null)
                            {
                                IList sourceList = srcValue as IList;
                                IList targetList = prop.GetValue(target, null) as IList;

                                if (sourceList != null && targetList != null)
                                {
                                    targetList.Clear();
                                    foreach (var item in sourceList)
                                    {
                                        targetList.Add(item);
                                    }
                                }
                            }
                        }
                        else if (prop.PropertyType.GetInterface("IDataObject") != null)
                        {
                            // Nested data objects are copied into the target's existing instance;
                            // when the source holds none, the target property is set to null.
                            object srcValue = prop.GetValue(source, null);
                            if (srcValue != null)
                            {
                                Copy(srcValue, prop.GetValue(target, null));
                            }
                            else
                            {
                                if(prop.GetCustomAttributes(typeof(XmlIgnoreAttribute), false).Length == 0)
                                    prop.SetValue(target, null, null);
                            }
                        }
                        else
                        {
                            // Other properties are assigned directly, unless the runtime value
                            // implements IDataObject behind a differently declared property type,
                            // in which case it is copied into the target's instance as above.
                            object val = prop.GetValue(source, null);
                            if (val != null && val.GetType().GetInterface("IDataObject") != null)
                            {
                                Copy(val, prop.GetValue(target, null));
                            }
                            else
                            {

                                prop.SetValue(target, val, null);
                            }

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Deep-copies an object by writing it to XML in memory and reading it back. Only what
        /// XmlSerializer writes is carried, so XmlIgnore members are not taken from the source.
        /// </summary>
        public static object Clone(object cloneObject)
        {
            if (serializerCache == null)
            {
                serializerCache = new Dictionary<string, XmlSerializer>(); ;
            }

            MemoryStream ms = new MemoryStream();

            StringBuilder sb = new StringBuilder();
            // The key is the type's full name, so all instances of one type share a single
            // serializer on this thread.
            sb.AppendFormat("{0}", cloneObject.GetType().ToString());
            string key = sb.ToString();

            XmlSerializer xs = null;
            if (!serializerCache.TryGetValue(sb.ToString(), out xs))
            {
                xs = new XmlSerializer(cloneObject.GetType());
                serializerCache[key] = xs;
            }

            xs.Serialize(ms, cloneObject);
            // Rewind so deserialization reads from the start of what was just written.
            ms.Seek(0, SeekOrigin.Begin);

            XmlTextReader xr = new XmlTextReader(ms);
            var result = xs.Deserialize(xr);

            xr.Close();

            return result;
        }

        /// <summary>
        /// Returns the value's XML under a new root named alternativeName in targetNamespace,
        /// keeping the original root's attributes, including namespace declarations the serializer
        /// wrote, and its child nodes; children keep the namespaces they were written with. The
        /// element belongs to a temporary XmlDocument, so callers must import it before adding it
        /// to another document.
        /// </summary>
        public static XmlElement SerializeObject(object value, string alternativeName, string targetNamespace)
        {
            if (serializerCache == null)
            {
                serializerCache = new Dictionary<string, XmlSerializer>(); ;
            }

            MemoryStream ms = new MemoryStream();

            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("{0}", value.GetType().ToString());
            string key = sb.ToString();

            XmlSerializer xs = null;
            if (!serializerCache.TryGetValue(sb.ToString(), out xs))
            {
                xs = new XmlSerializer(value.GetType());
                serializerCache[key] = xs;
            }

            xs.Serialize(ms, value);

            ms.Seek(0, SeekOrigin.Begin);

            XmlDocument doc = new XmlDocument();
            doc.Load(ms);
            var element = doc.CreateElement(alternativeName, targetNamespace);

            foreach(XmlAttribute attribute in doc.DocumentElement.Attributes)
            {
                element.Attributes.Append((XmlAttribute)attribute.Clone());
            }

            foreach (XmlNode node in doc.DocumentElement.ChildNodes)
            {
                element.AppendChild(node.Clone());
            }

            return element;
        }

        /// <summary>
        /// Builds a dotted path from the root down to value: in each owning object it finds the
        /// property that holds the current object, prefixes that name to chain and repeats with the
        /// owner until an object without parent. Start with an empty string; value must implement
        /// IDataObject, and any collection on the way must have its parent set.
        /// </summary>
        public static void ParentChain(ref string chain, object value)
        {
            var parent = (value as IDataObject).Parent;
            // Both start as the direct parent; parent moves up past a collection, while
            // possibleParent keeps the collection so its owning property can be recognised by
            // type.
            var possibleParent = (value as IDataObject).Parent;

            if (parent != null)
            {
                // A parent whose base type implements IList is a typed collection, so the name is
                // taken from the object that owns the collection.
                if (parent.GetType().BaseType.GetInterface("IList") != null)
                {
                    parent = parent.Parent;
                }

                foreach (var prop in parent.GetType().GetProperties())
                {
                    if (prop.GetCustomAttributes(typeof(XmlIgnoreAttribute), false).Length == 0)
                    {
                        if (prop.PropertyType.BaseType != null)
                        {
                            // Single-object property: it must be declared with exactly the value's
                            // type and hold this very instance by reference, otherwise the search
                            // goes on.
                            if (prop.PropertyType.BaseType.GetInterface("IList") == null && prop.PropertyType == value.GetType())
                            {
                                if (prop.GetValue(parent, null) != value)
                                {
                                    continue;
                                }
                                chain = chain.Length > 0 ? prop.Name + '.' + chain : prop.Name;
                                break;
                            }
                            else if (prop.PropertyType.BaseType.GetInterface("IList") != null && prop.PropertyType == possibleParent.GetType())
                            {
                                // Property holding the value's own collection: each XmlArrayItem
                                // element name becomes a segment, with the item's ID or
                                // KommunikationID in brackets. Example: owner property Items with
                                // XmlArrayItem("Item") and item ID g gives "Items.Item[g]" ahead
                                // of the deeper path.
                                var attributes = prop.GetCustomAttributes(typeof(System.Xml.Serialization.XmlArrayItemAttribute), false);
                                foreach (object attr in attributes)
                                {
                                    string name = (attr as System.Xml.Serialization.XmlArrayItemAttribute).ElementName;
                                    if (value is IDataObject && (value as IDataObject).Parent.GetType() == prop.PropertyType)
                                    {
                                        var idProperty = value.GetType().GetProperty("ID");
                                        if (idProperty == null)
                                        {
                                            idProperty = value.GetType().GetProperty("KommunikationID");
                                        }
                                        if (idProperty != null)
                                        {
                                            object idPropertyValue = idProperty.GetValue(value, null);
                                            // GetObject reads the bracket back as 36 characters
                                            // parsed into a Guid, so the round trip works for an
                                            // ID printed in Guid's default format.
                                            name = string.Format("{0}[{1}]", name, idPropertyValue);
                                        }
                                    }
                                    chain = chain.Length > 0 ? name + '.' + chain : name;
                                }
                                chain = chain.Length > 0 ? prop.Name + '.' + chain : prop.Name;
                                break;
                            }
                        }
                        else if(prop.GetCustomAttributes(typeof(XmlElementAttribute), false).Length > 0)
                        {
                            // Properties whose declared type has no base type, as with interfaces,
                            // are matched through XmlElement attributes whose Type equals the
                            // value's type, using the attribute's element name as segment.
                            var elementAttributes = prop.GetCustomAttributes(typeof(XmlElementAttribute), false);
                            foreach (object attr in elementAttributes)
                            {
                                XmlElementAttribute elementAttribute = attr as XmlElementAttribute;
                                if (elementAttribute != null)
                                {
                                    if (elementAttribute.Type == value.GetType())
                                    {
                                        if(prop.GetValue(parent, null) == value)
                                        {
                                            chain = chain.Length > 0 ? elementAttribute.ElementName + '.' + chain : elementAttribute.ElementName;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            // Continue with the owner even when no property matched at this level; recursion ends
            // at an object whose Parent is null.
            ParentChain(ref chain, parent);
            }
        }

        /// <summary>
        /// Resolves segment index on dataObject and recurses with the next. Only IDataObject
        /// results are returned, so a path ending in a plain value yields null.
        /// </summary>
        private static object GetObject(object dataObject, string[] chainedobjects, int index)
        {
            if (dataObject != null)
            {
                string attribute = chainedobjects[index];
                object res = null;
                // For a "[*]" segment the current object must itself be a collection; each element
                // is tried against the remaining segments and the first non-null result wins. The
                // text before the bracket is not used.
                if (attribute.Contains("[*]"))
                {
                    if (dataObject.GetType().BaseType.GetInterface("IList") == null)
                    {
                        return null;
                    }
                    else
                    {
                        if (chainedobjects.Length - 1 > index)
                        {
                            ++index;
                            foreach (object colObj in (dataObject as IList))
                            {
                                res = GetObject(colObj, chainedobjects, index);
                                if (res != null)
                                {
                                    return res;
                                }
                            }
                        }
                    }
                }
                else if (attribute.Contains("["))
                {
                    var prop = dataObject.GetType().GetProperty(attribute);
                    // A bracketed segment picks an element of the current collection: the 36
                    // characters after '[' become a Guid passed to GetByID, or to
                    // GetByKommunikationID when the first is absent; one of them must exist.
                    Guid id = new Guid(attribute.Substring(attribute.IndexOf('[') + 1, 36));
                    var method = dataObject.GetType().GetMethod("GetByID");
                    if (method == null)
                    {
                        method = dataObject.GetType().GetMethod("GetByKommunikationID");
                    }
                    object[] param = new object[] { id };
                    res = method.Invoke(dataObject, param);
                }
                else
                {
                    // Plain segment: the current object must have a public property of exactly
                    // that name, or one carrying an XmlElement attribute with that element name.
                    var plainProperty = dataObject.GetType().GetProperty(attribute);
                    if (plainProperty == null)
                    {
                        plainProperty = GetPropertyByElementName(dataObject.GetType(), attribute);
                    }
                    res = plainProperty.GetValue(dataObject, null);
                }

                if (res is IDataObject)
                {
                    if (chainedobjects.Length - 1 > index)
                    {
                        ++index;
                        return GetObject(res, chainedobjects, index);
                    }
                    else
                    {
                        return res;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Finds the first public property with an XmlElement attribute of the given element name.
        /// </summary>
        private static PropertyInfo GetPropertyByElementName(Type type, string elementName)
        {
            foreach (var candidate in type.GetProperties())
            {
                foreach (object attr in candidate.GetCustomAttributes(typeof(XmlElementAttribute), false))
                {
                    XmlElementAttribute elementAttribute = attr as XmlElementAttribute;
                    if (elementAttribute != null && elementAttribute.ElementName == elementName)
                    {
                        return candidate;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Reverses ParentChain from the root object. Example: "Items.Item[g]" reads property
        /// Items, then calls GetByID(g) on that collection and returns the element.
        /// </summary>
        public static object UnravelChain(string chain, object dataObject)
        {
            string[] chainedobjects = chain.Split('.');
            return GetObject(dataObject, chainedobjects, 0);
        }

        /// <summary>
        /// Returns the value property of the first item whose range contains requestedDate, both
        /// bounds included and a null bound open. Items lacking either date property are skipped; a
        /// bound that is not a DateTime counts as null.
        /// </summary>
        public static object GetValue(IList collection, DateTime? requestedDate, string propertyNameVon, string propertyNameBis, string propertyNameWert)
        {
            foreach (object item in collection)
            {
                PropertyInfo vonProperty = item.GetType().GetProperty(propertyNameVon);
                PropertyInfo bisProperty = item.GetType().GetProperty(propertyNameBis);

                if (vonProperty != null && bisProperty != null)
                {
                    DateTime? vonValue = vonProperty.GetValue(item, null) as DateTime?;
                    DateTime? bisValue = bisProperty.GetValue(item, null) as DateTime?;

                    // Any comparison with a null requestedDate is false, so a null date only
                    // matches an item with both bounds open. Example: for an item from day 1 to
                    // day 10, day 10 matches and day 11 is skipped.
                    if (vonValue.HasValue && !(vonValue <= requestedDate))
                    {
                        continue;
                    }

                    if (bisValue.HasValue && !(requestedDate <= bisValue))
                    {
                        continue;
                    }

                    PropertyInfo wertProperty = item.GetType().GetProperty(propertyNameWert);
                    if (wertProperty != null)
                    {
                        return wertProperty.GetValue(item, null);
                    }
                    else
                    {
                        // The first matching item decides: without a value property the result is
                        // null, later items are not tried.
                        break;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Collects the value of every item whose range passes CheckPeriod for the requested
        /// period, in collection order; items missing the date or value properties add nothing, and
        /// no match gives an empty list.
        /// </summary>
        public static IList<object> GetValues(IList collection, DateTime? beginPeriod, DateTime? endPeriod, string propertyNameVon, string propertyNameBis, string propertyNameWert)
        {
            IList<object> list = new List<object>();
            foreach (object item in collection)
            {
                PropertyInfo vonProperty = item.GetType().GetProperty(propertyNameVon);
                PropertyInfo bisProperty = item.GetType().GetProperty(propertyNameBis);

                if (vonProperty != null && bisProperty != null)
                {
                    DateTime? datumVon = vonProperty.GetValue(item, null) as DateTime?;
                    DateTime? datumBis = bisProperty.GetValue(item, null) as DateTime?;

                    if (SddHelper.CheckPeriod(beginPeriod, endPeriod, datumVon, datumBis))
                    {
                        PropertyInfo wertProperty = item.GetType().GetProperty(propertyNameWert);

                        if (wertProperty != null)
                        {
                            list.Add(wertProperty.GetValue(item, null));
                        }
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// True when the ranges, sorted by start, join without gap or overlap: each start exactly
        /// one day after the previous end, only the first start and the last end may be open.
        /// Example: day 1 to day 9 plus day 10 open-ended passes in either order; day 11 instead of
        /// day 10 fails. Needs at least one item, each with both properties.
        /// </summary>
        public static bool Consistent(IList collection, string propertyNameVon, string propertyNameBis)
        {
            bool result = true;

            DateTime? compareWith = new DateTime?(DateTime.MinValue);

            DateTime?[] vonValue = null;
            DateTime?[] bisValue = null;

            List<DateTime?> vonList = new List<DateTime?>();
            List<DateTime?> bisList = new List<DateTime?>();

            for (int i = 0; i < collection.Count; i++)
            {
                PropertyInfo vonProperty = collection[i].GetType().GetProperty(propertyNameVon);
                PropertyInfo bisProperty = collection[i].GetType().GetProperty(propertyNameBis);

                DateTime? vonVal = vonProperty.GetValue(collection[i], null) as DateTime?;
                vonList.Add(vonVal);
                DateTime? bisVal = bisProperty.GetValue(collection[i], null) as DateTime?;
                bisList.Add(bisVal);
            }
            var dictionary = new Dictionary<DateTime?, DateTime?>();

            vonValue = vonList.ToArray();
            bisValue = bisList.ToArray();

            for (int i = 0; i < vonValue.Length; i++)
            {
                // An open start becomes DateTime.MinValue so it can be a dictionary key; a
                // repeated start, or a second open start, makes the set inconsistent.
                if (!vonValue[i].HasValue)
                {
                    vonValue[i] = new DateTime?(DateTime.MinValue);
                }

                if (!dictionary.ContainsKey(vonValue[i]))
                {
                    dictionary.Add(vonValue[i], bisValue[i]);
                }
                else
                {
                    result = false;
                    return result;
                }
            }

            // Sorting the original list puts an open start first, since nulls sort before any
            // date; it is mapped to MinValue again to find its end.
            vonList.Sort();

            vonValue = vonList.ToArray();
            if (!vonValue[0].HasValue)
            {
                vonValue[0] = new DateTime?(DateTime.MinValue);
            }

            // Rebuild the end dates in sorted start order through the map, so index i of both
            // arrays describes one item again.
            for (int i = 0; i < vonValue.Length; i++)
            {
                DateTime? val = null;
                dictionary.TryGetValue(vonValue[i], out val);

                bisValue[i] = val;
            }

            // The open first start becomes null again; comparisons with null are false, so it
            // never fails the check below.
            if (vonValue[0] == new DateTime?(DateTime.MinValue))
            {
                vonValue[0] = new DateTime?();
            }

            // check if the firstDate is <= last date
            if (vonValue[0] > bisValue[0])
            {
                result = false;
                return result;
            }
            compareWith = bisValue[0];

            for (int i = 1; i < vonValue.Length; i++)
            {
                if (compareWith == null)
                {
                    result = false;
                    break;
                }

                if (vonValue[i] > bisValue[i])
                {
                    result = false;
                    break;
                }
                // Adjacency is exact to the tick: an end at midnight of day 9 requires the next
                // start at midnight of day 10.
                DateTime nextDayFromPrevious = compareWith.Value.AddDays(1);

                if (nextDayFromPrevious != vonValue[i])
                {
                    result = false;
                    break;
                }

                compareWith = bisValue[i];
            }

            return result;
        }

        /// <summary>
        /// Überprüft ob alle Daten die übergeben wurden innerhalb eines optional übergebenen Datums liegen.
        /// Es wird immer davon ausgegangen das bei beginPeriod oder endPeriod null ein offener Zeitraum zur Prüfung vorliegt. 
        /// </summary>
        public static bool CheckPeriod(DateTime? beginPeriod, DateTime? endPeriod, DateTime? datumVon, DateTime? datumBis)
        {
            bool isAfterBeginPeriod = false;
            bool isBeforeBeginPeriod = false;
            bool isBeforeEndPeriod = false;
            bool isAfterEndPeriod = false;
            bool endPeriodDrin = false;
            bool beginPeriodDrin = false;

            // These flags are true only when the item's own start, or end below, lies strictly
            // inside the open side of the period; the Drin flags keep those results before the
            // defaults further down change them.
            if (datumVon.HasValue)
            {
                isAfterBeginPeriod = !beginPeriod.HasValue || beginPeriod < datumVon;

                if(isAfterBeginPeriod)
                {
                    beginPeriodDrin = true;
                }
            }

            if (datumBis.HasValue)
            {
                isBeforeEndPeriod = !endPeriod.HasValue || endPeriod > datumBis;

                if(isBeforeEndPeriod)
                {
                    endPeriodDrin = true;
                }
            }

            // The item ends before the period begins; the next check marks an item starting after
            // the period ends.
            if (datumBis.HasValue && beginPeriod.HasValue)
            {
                if (beginPeriod > datumBis)
                {
                    isBeforeBeginPeriod = true;
                }
            }

            if (datumVon.HasValue && endPeriod.HasValue)
            {
                if (endPeriod < datumVon)
                {
                    isAfterEndPeriod = true;
                }
            }

            // An undecided side counts as passed, here and for the end side below. For a range
            // whose start is not after its end, the item is rejected only when it lies wholly
            // before or wholly after the period; touching a boundary passes.
            if (!isAfterBeginPeriod && !isBeforeBeginPeriod)
            {
                isAfterBeginPeriod = true;
            }

            if (!isBeforeEndPeriod && !isAfterEndPeriod)
            {
                isBeforeEndPeriod = true;
            }

            // Example: period day 10 to day 20; an item from day 15 to day 25 passes, while one
            // from day 1 to day 5 ends before day 10 and fails.
            if (isAfterBeginPeriod && isBeforeEndPeriod)
            {
                return true;
            }

            if (beginPeriodDrin && endPeriodDrin)
            {
                return true;
            }

            if (beginPeriodDrin && isBeforeEndPeriod)
            {
                return true;
            }
            else if (isAfterBeginPeriod && endPeriodDrin)
            {
                return true;
            }

            return false;
        }
    }
}
