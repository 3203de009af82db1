// Stand-in for the archive client (Saperion): the selection business objects that its scripts run
// (Application.RunScript). Each shows a selection list over the DMS data that the client reads,
// served by the data service (its data folder, contract PeldeRel.Contract.1.0): persons, courses,
// occasions, file numbers and topic rules. OK hands back the id of the chosen row, or the ids of
// the ticked rows each followed by ';'; Cancel hands back the current value. BoAblageRahmenInfo
// shows the filing frame (areas, folders, registers).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Torderel.Sdd.Data.ClientInterfaces;

namespace Saperion
{
    internal static class Selection
    {
        private const string DataContract = "PeldeRel.Contract.1.0";

        /// <summary>Business object: element listed, its id field, several ids or one.</summary>
        private static readonly Dictionary<string, Tuple<string, string, bool>> BusinessObjects =
            new Dictionary<string, Tuple<string, string, bool>>(StringComparer.OrdinalIgnoreCase)
            {
                { "BoPersonAuswahl", Tuple.Create("Person", "ID", false) },
                { "BoPersonAuswahlMulti", Tuple.Create("Person", "ID", true) },
                { "BoLehrgangAuswahl", Tuple.Create("Lehrgang", "ID", false) },
                { "BoLehrgangAuswahlMulti", Tuple.Create("Lehrgang", "ID", true) },
                { "BoEreignisAuswahl", Tuple.Create("Ereignis", "Description", false) },
                { "BoAktenzeichenAuswahl", Tuple.Create("Aktenzeichen", "ReferenceNumber", false) },
                { "BoBeschreibungAuswahl", Tuple.Create("BetreffKnigge", "ID", false) },
            };

        /// <summary>
        /// Runs the business object. Its parameter is the current value; the topic rules' is the
        /// current rule, area, folder and register, and only the rules of that scope are listed.
        /// </summary>
        public static object Run(string sub, object param)
        {
            if (string.Equals(sub, "BoAblageRahmenInfo", StringComparison.OrdinalIgnoreCase))
            {
                ShowFilingFrame();
                return null;
            }

            Tuple<string, string, bool> businessObject;
            if (!BusinessObjects.TryGetValue(sub ?? string.Empty, out businessObject))
                throw new NotSupportedException("The archive client script " + sub + " is not part of the archive stand-in.");
            var scope = param as string[] ?? new[] { Convert.ToString(param) };
            var rows = Records(businessObject.Item1).Where(r => InScope(r, scope.Skip(1).ToArray())).ToList();
            var ids = ShowList(sub, rows, businessObject.Item2, businessObject.Item3, scope[0]);
            if (ids == null)
                return scope[0];
            return businessObject.Item3 ? string.Concat(ids.Select(id => id + ";")) : ids.FirstOrDefault() ?? scope[0];
        }

        private static List<XElement> Records(string element)
        {
            var xml = new DataFolder().Read(element, DataContract, null, null);
            return string.IsNullOrEmpty(xml)
                ? new List<XElement>()
                : XElement.Parse(xml).Descendants().Where(e => e.Name.LocalName == element && e.HasAttributes).ToList();
        }

        /// <summary>
        /// A topic rule is in the scope of area, folder and register, level by level, as in the
        /// mask: an empty scope value, or a rule value that is empty or 0, ends the check.
        /// </summary>
        private static bool InScope(XElement record, string[] scope)
        {
            string[] fields = { "Area_ID", "Folder_ID", "Register_ID" };
            for (int i = 0; i < scope.Length && i < fields.Length; i++)
            {
                var value = (string)record.Attribute(fields[i]);
                if (string.IsNullOrEmpty(scope[i]) || string.IsNullOrEmpty(value) || value == "0")
                    return true;
                if (value != scope[i])
                    return false;
            }
            return true;
        }

        /// <summary>The ids chosen in the list (ticked when several may be chosen), null on Cancel.</summary>
        private static List<string> ShowList(string title, List<XElement> rows, string idField, bool multi, string current)
        {
            var selected = (current ?? string.Empty).Split(';');
            var columns = rows.SelectMany(r => r.Attributes().Select(a => a.Name.LocalName)).Distinct().ToList();
            using (var form = new Form { Text = title, Width = 640, Height = 360, StartPosition = FormStartPosition.CenterScreen })
            {
                var list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, MultiSelect = false, CheckBoxes = multi, HideSelection = false };
                columns.ForEach(c => list.Columns.Add(c, 100));
                foreach (var row in rows)
                {
                    var id = (string)row.Attribute(idField) ?? string.Empty;
                    var item = list.Items.Add(new ListViewItem(columns.Select(c => (string)row.Attribute(c) ?? string.Empty).ToArray()) { Tag = id });
                    item.Checked = multi && selected.Contains(id);
                    item.Selected = !multi && id == current;
                }
                var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
                var cancel = new Button { Text = "Abbrechen", DialogResult = DialogResult.Cancel };
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
                buttons.Controls.Add(cancel);
                buttons.Controls.Add(ok);
                form.Controls.Add(list);
                form.Controls.Add(buttons);
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                list.DoubleClick += (sender, e) => form.DialogResult = DialogResult.OK;
                if (form.ShowDialog() != DialogResult.OK)
                    return null;
                var chosen = multi ? list.CheckedItems.Cast<ListViewItem>() : list.SelectedItems.Cast<ListViewItem>();
                return chosen.Select(i => (string)i.Tag).ToList();
            }
        }

        /// <summary>The filing frame: each area with its folders and their registers.</summary>
        private static void ShowFilingFrame()
        {
            var folders = Records("Ordner");
            var registers = Records("Register");
            using (var form = new Form { Text = "BoAblageRahmenInfo", Width = 480, Height = 400, StartPosition = FormStartPosition.CenterScreen })
            {
                var tree = new TreeView { Dock = DockStyle.Fill };
                foreach (var area in Records("Bereich"))
                {
                    var areaNode = tree.Nodes.Add((string)area.Attribute("ID") + " " + (string)area.Attribute("Description"));
                    foreach (var folder in folders.Where(f => (string)f.Attribute("Link_ID") == (string)area.Attribute("ID")))
                    {
                        var folderNode = areaNode.Nodes.Add((string)folder.Attribute("ID") + " " + (string)folder.Attribute("Description"));
                        foreach (var register in registers.Where(r => (string)r.Attribute("Ordner_Link_ID") == (string)folder.Attribute("ID")))
                            folderNode.Nodes.Add((string)register.Attribute("ID") + " " + (string)register.Attribute("Description"));
                    }
                }
                tree.ExpandAll();
                var ok = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
                form.Controls.Add(tree);
                form.Controls.Add(ok);
                form.AcceptButton = ok;
                form.ShowDialog();
            }
        }
    }
}
