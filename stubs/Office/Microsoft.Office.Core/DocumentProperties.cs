// Stand-in for Office.Core (interop): a document's property collection, kept by DocumentStore.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Core
{
    public class DocumentProperties : IEnumerable
    {
        internal readonly List<DocumentProperty> Items = new List<DocumentProperty>();

        public int Count { get { return Items.Count; } }

        /// <summary>By name (string, case-insensitive), 1-based position or built-in property id.</summary>
        public DocumentProperty this[object index]
        {
            get
            {
                string name = index as string ?? BuiltInName(index);
                DocumentProperty found = name != null
                    ? Items.FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase))
                    : Items.ElementAtOrDefault(Convert.ToInt32(index) - 1);
                if (found == null)
                {
                    if (name != null && BuiltInName(index) != null)
                    {
                        return Set(name, null);
                    }
                    throw new ArgumentException("Invalid procedure call or argument: no property " + index);
                }
                return found;
            }
        }

        public DocumentProperty Add(string Name, bool LinkToContent, object Type = null, object Value = null, object LinkSource = null)
        {
            if (Items.Any(p => string.Equals(p.Name, Name, StringComparison.OrdinalIgnoreCase)))
            {
                throw new ArgumentException("A property named " + Name + " exists already");
            }
            var property = new DocumentProperty(this) { Name = Name, Type = Type is MsoDocProperties t ? t : MsoDocProperties.msoPropertyTypeString, Value = Value };
            Items.Add(property);
            return property;
        }

        public IEnumerator GetEnumerator() { return Items.ToList().GetEnumerator(); }

        internal DocumentProperty Set(string name, object value)
        {
            DocumentProperty property = Items.FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
            if (property == null)
            {
                property = new DocumentProperty(this) { Name = name, Type = MsoDocProperties.msoPropertyTypeString };
                Items.Add(property);
            }
            property.Value = value;
            return property;
        }

        /// <summary>Built-in property ids (WdBuiltInProperty, PpBuiltInProperty ...) share the Office numbering.</summary>
        private static string BuiltInName(object index)
        {
            if (index is string || index == null) { return null; }
            switch (Convert.ToInt32(index))
            {
                case 1: return "Title";
                case 2: return "Subject";
                case 3: return "Author";
                case 4: return "Keywords";
                case 5: return "Comments";
                case 8: return "Revision Number";
                case 11: return "Creation Date";
                case 12: return "Last Save Time";
                case 18: return "Category";
                case 21: return "Company";
                default: return "Property " + index;
            }
        }
    }
}
