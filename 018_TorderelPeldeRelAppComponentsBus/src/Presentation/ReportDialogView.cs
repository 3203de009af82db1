/*
 * The window of the report dialog: the table with its column titles, the remark and the hint below
 * it, and buttons to export the table (HTML and CSV) and to close the window.
 */
namespace Torderel.PeldeRel.AppComponents.Presentation.ReportDialog
{
    using System;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts;

    public class ReportDialogView : Form
    {
        public ReportDialogView(IDmsReportListModel model, string remark, string resolveHint, IDmsReportListExportService exportService)
        {
            Text = "Protokoll";
            ClientSize = new Size(640, 400);
            StartPosition = FormStartPosition.CenterScreen;
            var list = new ListView { View = View.Details, Dock = DockStyle.Fill, FullRowSelect = true, GridLines = true };
            foreach (var header in model.ColumnHeaders)
            {
                // Every column gets a fixed width of 150 pixels, whatever the length of its title.
                list.Columns.Add(header.Title, 150);
            }

            foreach (var row in model.ColumnValues)
            {
                // Null cells and null values both become empty strings, so cells "A", null and 12
                // give "A", "" and "12". The first string becomes the item text and the rest
                // become its subitems.
                var cells = row.Select(cell => cell == null ? string.Empty : Convert.ToString(cell.Value)).ToArray();
                list.Items.Add(new ListViewItem(cells));
            }

            // Remark and hint share one label, one above the other, and a null part shows as
            // empty.
            var notes = new Label { Dock = DockStyle.Bottom, Height = 40, Text = remark + Environment.NewLine + resolveHint };
            var export = new Button { Text = "Exportieren", Location = new Point(440, 6), Width = 90 };
            // The handler passes nothing to the service. The button has no DialogResult, so
            // exporting leaves the window open.
            export.Click += (sender, e) => exportService.ExportReportList();
            var close = new Button { Text = "Schließen", Location = new Point(540, 6), Width = 90, DialogResult = DialogResult.Cancel };
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 36 };
            buttons.Controls.Add(export);
            buttons.Controls.Add(close);
            // The fill-docked list is added first so it takes what the two bottom strips leave.
            // The buttons are added last and sit at the very bottom, with the notes above them.
            Controls.Add(list);
            Controls.Add(notes);
            Controls.Add(buttons);
            CancelButton = close;
        }
    }
}
