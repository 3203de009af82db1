// Stand-in for the archive client (Saperion): its query window (Application.UserQuery). The person
// enters the criteria into the query mask's fields ('*' as wildcard) and starts the search; with
// several hits they pick one in the hit list (its filled fields, in the order filed). The mask keeps the criteria, its
// cursor the hits, standing on the one picked.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Saperion
{
    internal static class QueryWindow
    {
        /// <summary>Lets the person query with the mask; false when they cancel the query or the hit list.</summary>
        public static bool Run(Mask mask)
        {
            if (!EnterCriteria(mask))
                return false;
            mask.Search();
            if (mask.Cursor.Count > 1)
                return PickHit(mask);
            mask.Cursor.First();
            return true;
        }

        private static bool EnterCriteria(Mask mask)
        {
            using (var form = new Form { Text = "Abfrage " + mask.Name + " (" + mask.DbName + ")", Width = 480, Height = 480, StartPosition = FormStartPosition.CenterScreen })
            {
                var fields = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoScroll = true };
                var boxes = new List<TextBox>();
                for (int i = 1; i <= mask.Controls.Count; i++)
                {
                    var control = (Control)mask.Controls.Item(i);
                    var box = new TextBox { Name = control.Name, Text = control.Value, Width = 260 };
                    fields.Controls.Add(new Label { Text = control.Name, AutoSize = true, Anchor = AnchorStyles.Left });
                    fields.Controls.Add(box);
                    boxes.Add(box);
                }
                if (Show(form, fields, "Suchen") != DialogResult.OK)
                    return false;
                boxes.ForEach(b => mask.SetField(b.Name, b.Text));
                return true;
            }
        }

        private static bool PickHit(Mask mask)
        {
            var hits = mask.Cursor.Hits;
            var fields = Enumerable.Range(1, mask.Controls.Count).Select(i => ((Control)mask.Controls.Item(i)).Name)
                .Where(f => hits[0].ContainsKey(f) && hits.Any(h => h[f] != null && Archive.Text(h[f]).Length > 0)).ToList();
            using (var form = new Form { Text = "Trefferliste " + mask.Name + ": " + hits.Count + " Dokumente", Width = 640, Height = 360, StartPosition = FormStartPosition.CenterScreen })
            {
                var list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, MultiSelect = false, HideSelection = false };
                list.Columns.Add("Abgelegt", 130);
                fields.ForEach(f => list.Columns.Add(f, 100));
                foreach (var row in hits)
                {
                    string filed = row["systimestamp"] is DateTime time ? time.ToString("yyyy-MM-dd HH:mm:ss") : Archive.Text(row["systimestamp"]);
                    list.Items.Add(new ListViewItem(new[] { filed }.Concat(fields.Select(f => Archive.Text(row[f]))).ToArray()));
                }
                list.Items[0].Selected = true;
                list.DoubleClick += (sender, e) => form.DialogResult = DialogResult.OK;
                if (Show(form, list, "OK") != DialogResult.OK || list.SelectedIndices.Count == 0)
                    return false;
                return mask.Cursor.MoveTo(list.SelectedIndices[0]);
            }
        }

        private static DialogResult Show(Form form, System.Windows.Forms.Control content, string okText)
        {
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            var cancel = new Button { Text = "Abbrechen", DialogResult = DialogResult.Cancel };
            var ok = new Button { Text = okText, DialogResult = DialogResult.OK };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            form.Controls.Add(content);
            form.Controls.Add(buttons);
            form.AcceptButton = ok;
            form.CancelButton = cancel;
            return form.ShowDialog();
        }
    }
}
