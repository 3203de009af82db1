// Stand-in for Torderel.Sdd (data service): serves the data a person supplies as XML files,
// <folder>/<data contract>/<element>.xml, the folder from TORDEREL_SDD_DATA (default: SddData
// beside the program). Each file is the full answer for its element; a read keeps the records that
// match the filter (a FilterExpression document, a "WHERE a='x' AND b='y'" text or an
// <idfilter>) and drops the others. Records are the elements named like the requested element
// that carry attributes, else the children of the root; a field is an attribute or child element.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Torderel.Sdd.Data.ClientInterfaces
{
    public class DataFolder : IDataObjectCollectionAccess, IRequestHandler
    {
        public DataFolder()
            : this(Environment.GetEnvironmentVariable("TORDEREL_SDD_DATA") ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SddData"))
        {
        }

        public DataFolder(string folder)
        {
            Folder = folder;
        }

        public string Folder { get; private set; }

        public string Read(string element, string dataContract, string dataEnvironment, string filterExpression)
        {
            var file = Path.Combine(Path.Combine(Folder, dataContract ?? string.Empty), element + ".xml");
            if (!File.Exists(file))
                return string.Empty;
            var document = XDocument.Load(file);
            var match = BuildFilter(filterExpression);
            var records = document.Root.Descendants().Where(e => e.Name.LocalName.Equals(element, StringComparison.OrdinalIgnoreCase) && e.HasAttributes).ToList();
            if (records.Count == 0)
                records = document.Root.Elements().ToList();
            foreach (var record in records.Where(r => !match(r)))
                record.Remove();
            Order(records.Where(r => r.Parent != null).ToList(), filterExpression);
            return document.Root.ToString(SaveOptions.DisableFormatting);
        }

        public Response Execute(Request request)
        {
            return new Response(Read(request.Element, request.DataContract, request.DataEnvironment, request.Filter));
        }

        private static string FieldValue(XElement record, string field)
        {
            field = field.TrimStart('@');
            var attribute = record.Attributes().FirstOrDefault(a => a.Name.LocalName.Equals(field, StringComparison.OrdinalIgnoreCase));
            if (attribute != null)
                return attribute.Value;
            var child = record.Elements().FirstOrDefault(c => c.Name.LocalName.Equals(field, StringComparison.OrdinalIgnoreCase));
            return child == null ? null : child.Value;
        }

        private static Func<XElement, bool> BuildFilter(string filter)
        {
            filter = (filter ?? string.Empty).Trim();
            if (filter.Length == 0)
                return r => true;
            if (filter.StartsWith("WHERE ", StringComparison.OrdinalIgnoreCase))
            {
                var pairs = Regex.Matches(filter, @"(\w+)\s*=\s*'((?:[^']|'')*)'").Cast<Match>()
                    .Select(m => new { Field = m.Groups[1].Value, Value = m.Groups[2].Value.Replace("''", "'") }).ToList();
                return r => pairs.All(p => string.Equals(FieldValue(r, p.Field), p.Value, StringComparison.OrdinalIgnoreCase));
            }
            var root = XElement.Parse(filter);
            if (root.Name.LocalName.Equals("idfilter", StringComparison.OrdinalIgnoreCase))
            {
                var id = root.Value.Trim();
                return r => string.Equals(FieldValue(r, "Id"), id, StringComparison.OrdinalIgnoreCase);
            }
            var expression = root.Elements().FirstOrDefault(e => e.Name.LocalName == "ComparisonExpression" || e.Name.LocalName == "BooleanExpression");
            return expression == null ? (Func<XElement, bool>)(r => true) : Evaluate(expression);
        }

        /// <summary>Sorts the kept records by the OrderField of a FilterExpression, if it has one.</summary>
        private static void Order(List<XElement> records, string filter)
        {
            if (records.Count < 2 || filter == null || !filter.TrimStart().StartsWith("<"))
                return;
            var orderField = XElement.Parse(filter).Descendants().FirstOrDefault(e => e.Name.LocalName == "OrderField");
            if (orderField == null)
                return;
            var name = (string)orderField.Attribute("name");
            var sorted = records.OrderBy(r => FieldValue(r, name), Comparer<string>.Create((a, b) => Compare(a, b))).ToList();
            if (string.Equals((string)orderField.Attribute("direction"), "DESCENDING", StringComparison.OrdinalIgnoreCase))
                sorted.Reverse();
            var parent = records[0].Parent;
            records.ForEach(r => r.Remove());
            sorted.ForEach(parent.Add);
        }

        private static Func<XElement, bool> Evaluate(XElement expression)
        {
            var op = ((string)expression.Attribute("operator") ?? string.Empty).ToUpperInvariant();
            if (expression.Name.LocalName == "BooleanExpression")
            {
                var parts = expression.Elements().Select(Evaluate).ToList();
                if (op == "OR")
                    return r => parts.Any(p => p(r));
                return r => parts.All(p => p(r));
            }
            var field = expression.Descendants().First(e => e.Name.LocalName == "Field");
            var literal = expression.Descendants().First(e => e.Name.LocalName == "Literal");
            var name = (string)field.Attribute("name");
            var expected = (string)literal.Attribute("value") ?? literal.Value;
            switch (op)
            {
                case "LIKE":
                    var pattern = "^" + Regex.Escape(expected).Replace("%", ".*").Replace("_", ".") + "$";
                    return r => FieldValue(r, name) != null && Regex.IsMatch(FieldValue(r, name), pattern, RegexOptions.IgnoreCase);
                case "LESS":
                    return r => Compare(FieldValue(r, name), expected) < 0;
                case "GREATER THAN":
                    return r => FieldValue(r, name) != null && Compare(FieldValue(r, name), expected) > 0;
                default:
                    return r => string.Equals(FieldValue(r, name), expected, StringComparison.OrdinalIgnoreCase);
            }
        }

        private static int Compare(string actual, string expected)
        {
            if (actual == null)
                return 1;
            decimal left, right;
            DateTime leftDate, rightDate;
            if (decimal.TryParse(actual, NumberStyles.Any, CultureInfo.InvariantCulture, out left) && decimal.TryParse(expected, NumberStyles.Any, CultureInfo.InvariantCulture, out right))
                return left.CompareTo(right);
            if (DateTime.TryParse(actual, CultureInfo.InvariantCulture, DateTimeStyles.None, out leftDate) && DateTime.TryParse(expected, CultureInfo.InvariantCulture, DateTimeStyles.None, out rightDate))
                return leftDate.CompareTo(rightDate);
            return string.Compare(actual, expected, StringComparison.OrdinalIgnoreCase);
        }
    }
}
