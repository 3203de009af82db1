// Stand-in for the document-tray host: verb
//   associationmask <file> [copy|link] [person id] [extra person ids...] [course:<id>...]
// The person and the extra persons and courses are put into the tray document's index data
// (<file>.index.xml), as the association mask stores them; the first course fills the mask's course,
// further ones are extra courses. Without them the person picks them with the mask's "..." buttons.
// The association mask then shows the document in a window; "Ablegen"
// files it into the archive, and the mask's multi-indexing section copies or links it to each extra
// person and course, once the person answers the plug-in's question in a message box with Yes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using PeldeRel.Dokumentekorb.Public;
using Torderel.Framework.Messages;
using Torderel.Framework.Windows.Forms;

namespace PeldeRel.Dokumentekorb.Host
{
    internal static class AssociationMask
    {
        public static int Run(TrayHost host, string[] args)
        {
            var rest = args.Skip(2).ToList();
            var archiveType = "Copy";
            if (rest.Count > 0 && (rest[0].Equals("copy", StringComparison.OrdinalIgnoreCase) || rest[0].Equals("link", StringComparison.OrdinalIgnoreCase)))
            {
                archiveType = rest[0].Equals("copy", StringComparison.OrdinalIgnoreCase) ? "Copy" : "Link";
                rest.RemoveAt(0);
            }
            if (args.Length < 2)
            {
                Console.Error.WriteLine("Usage: DocTrayHost associationmask <file> [copy|link] [person id] [extra person ids...] [course:<id>...]");
                return 2;
            }

            var courses = rest.Where(a => a.StartsWith("course:", StringComparison.Ordinal)).Select(a => a.Substring("course:".Length)).ToList();
            var persons = rest.Where(a => !a.StartsWith("course:", StringComparison.Ordinal)).ToList();
            var extraPersons = persons.Skip(1).ToList();
            var document = host.OpenDocument(args[1]);
            document.IndexData = WithItems(document.IndexData, new Dictionary<string, string>
            {
                { "IndexMask.Person", persons.FirstOrDefault() ?? string.Empty },
                { "IndexMask.CourseOfLecture", courses.FirstOrDefault() ?? string.Empty },
                { "MultiIndexingDataView.MultiIndexArchiveType", archiveType },
                { "MultiIndexingDataView.Persons", string.Concat(extraPersons.Select(p => p + ";")) },
                { "MultiIndexingDataView.CourseOfLectures", string.Concat(courses.Skip(1).Select(c => c + ";")) }
            });

            var listener = new MessageListener();
            ((MessageManager)host.RootWorkItem.Services.Get<IMessageManager>(true)).Ask = Ask;
            var form = host.MainWindow;
            form.Text = "Dokumentenkorb - " + Path.GetFileName(args[1]);
            {
                var workspace = new DeckWorkspace { Dock = DockStyle.Fill };
                var ok = new Button { Text = "Ablegen", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
                form.Controls.Add(workspace);
                form.Controls.Add(ok);
                var provider = host.ShowIndexMask("AssociationMaskProvider", workspace, listener);
                form.Shown += (sender, e) => form.Height += 1;
                provider.ShowIndex(document);
                if (form.ShowDialog() != DialogResult.OK)
                    return 0;
                var archived = provider.Archive(new List<ITrayDocument> { document });
                Console.WriteLine("Archived: " + archived.Count + " document(s), extra persons and courses by " + archiveType.ToLowerInvariant());
                return archived.Count == 1 ? 0 : 1;
            }
        }

        /// <summary>
        /// The tray's question to the person: a message box with Yes and No; question and answer are printed.
        /// </summary>
        private static MessageResult Ask(IMessageObject message)
        {
            var answer = MessageBox.Show(message.FormattedTextWithReplacedParameters, message.MessageId, MessageBoxButtons.YesNo) == DialogResult.Yes ? MessageResult.Yes : MessageResult.No;
            Console.WriteLine(message.MessageId + ": " + message.FormattedTextWithReplacedParameters.Replace(Environment.NewLine, " ") + " -> " + answer);
            return answer;
        }

        /// <summary>
        /// The serialized index data with the items set to the values (added where missing).
        /// </summary>
        private static string WithItems(string indexData, IDictionary<string, string> values)
        {
            var root = indexData == null ? new XElement("SerializedIndexData", new XElement("IndexDataItems")) : XElement.Parse(indexData);
            var items = root.Element("IndexDataItems");
            foreach (var pair in values)
            {
                var item = items.Elements("IndexDataItem").FirstOrDefault(i => (string)i.Element("Key") == pair.Key);
                if (item == null)
                    items.Add(item = new XElement("IndexDataItem", new XElement("Key", pair.Key), new XElement("Value")));
                item.SetElementValue("Value", pair.Value);
            }
            return root.ToString();
        }
    }
}
