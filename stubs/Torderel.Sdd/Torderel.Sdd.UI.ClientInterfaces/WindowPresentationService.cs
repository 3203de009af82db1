// Stand-in for Torderel.Sdd (UI client interfaces): the master-data browse dialog. The entries of a
// browse type come from the data folder of the data service stand-in (see DataFolder):
// <folder>/Browsing/<last part of the browse type>.xml, e.g. Browsing/Clients.xml for
// "BrowsingType://Torderel.Sdd.Ui.Browsing/Clients", one element per entry whose Id attribute is
// the id handed back and whose other attributes are the columns shown. The dialog lists them; OK
// hands back the ids of the chosen rows.
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Torderel.Sdd.Data.ClientInterfaces;

namespace Torderel.Sdd.UI.ClientInterfaces
{
    public class WindowPresentationService : IWindowPresentationService
    {
        private readonly DataFolder dataFolder;

        public WindowPresentationService(DataFolder dataFolder)
        {
            this.dataFolder = dataFolder;
        }

        public bool ShowBrowsing(BrowsingInfo browsingInfo)
        {
            return ShowBrowsing(browsingInfo, null);
        }

        public bool ShowBrowsing(BrowsingInfo browsingInfo, object owner)
        {
            var name = browsingInfo.BrowsingType.Substring(browsingInfo.BrowsingType.LastIndexOf('/') + 1);
            var file = Path.Combine(Path.Combine(dataFolder.Folder, "Browsing"), name + ".xml");
            var entries = File.Exists(file) ? XDocument.Load(file).Root.Elements().ToList() : new System.Collections.Generic.List<XElement>();
            var columns = entries.SelectMany(e => e.Attributes().Select(a => a.Name.LocalName)).Distinct().ToList();

            using (var form = new Form { Text = name, Width = 640, Height = 420, StartPosition = FormStartPosition.CenterScreen })
            {
                var list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, MultiSelect = browsingInfo.Multiselect };
                columns.ForEach(c => list.Columns.Add(c, 120));
                foreach (var entry in entries)
                {
                    var item = new ListViewItem(columns.Select(c => (string)entry.Attribute(c) ?? string.Empty).ToArray()) { Tag = (string)entry.Attribute("Id") };
                    list.Items.Add(item);
                }
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                form.Controls.Add(list);
                form.Controls.Add(ok);
                form.AcceptButton = ok;
                list.DoubleClick += (sender, e) => form.DialogResult = DialogResult.OK;
                if (form.ShowDialog(owner as IWin32Window) != DialogResult.OK || list.SelectedItems.Count == 0)
                {
                    browsingInfo.Ids = null;
                    return false;
                }
                browsingInfo.Ids = list.SelectedItems.Cast<ListViewItem>().Select(i => (object)i.Tag).ToArray();
                return true;
            }
        }
    }
}
