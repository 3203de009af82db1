/*
 * The window of a data browse dialog: a search text, the rows found for it (columns named by the
 * rows' DisplayName attributes) and OK and Cancel. When more rows match than the threshold allows,
 * it shows the count and asks for a narrower search instead of the rows.
 */
namespace Torderel.PeldeRel.AppComponents.Presentation.DataBrowseDialog
{
    using System;
    using System.Collections;
    using System.Drawing;
    using System.Windows.Forms;

    public class DataBrowseView : Form
    {
        private readonly TextBox _search = new TextBox { Dock = DockStyle.Fill };
        private readonly DataGridView _rows = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
        private readonly Label _status = new Label { Dock = DockStyle.Bottom, Height = 20 };
        private readonly Func<string, int> _count;
        private readonly Func<string, IList> _read;
        private readonly int _countThreshold;

        /// <summary>
        /// Each search calls count with the search text, and read only when the count passes the
        /// threshold. A countThreshold of zero or less turns the limit off, so every search shows
        /// its rows.
        /// </summary>
        public DataBrowseView(string title, Func<string, int> count, Func<string, IList> read, int countThreshold)
        {
            _count = count;
            _read = read;
            _countThreshold = countThreshold;
            Text = title;
            ClientSize = new Size(640, 420);
            StartPosition = FormStartPosition.CenterScreen;
            var find = new Button { Text = "Suchen", Dock = DockStyle.Right, Width = 80 };
            // The search runs when the form loads, when this button is clicked, and on Enter,
            // because find is also the AcceptButton.
            find.Click += (sender, e) => Search();
            var searchPanel = new Panel { Dock = DockStyle.Top, Height = 26 };
            searchPanel.Controls.Add(_search);
            searchPanel.Controls.Add(find);
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right, Width = 88 };
            var cancel = new Button { Text = "Abbrechen", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right, Width = 88 };
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 30, Padding = new Padding(4) };
            buttons.Controls.Add(ok);
            buttons.Controls.Add(cancel);
            // Setting DialogResult on a modally shown form closes it, so a double-click accepts
            // the clicked row like OK.
            _rows.CellDoubleClick += (sender, e) => { DialogResult = DialogResult.OK; };
            // The grid is added first, so it is laid out last among the docked controls and fills
            // the space left by the search panel, the status label and the buttons.
            Controls.Add(_rows);
            Controls.Add(searchPanel);
            Controls.Add(_status);
            Controls.Add(buttons);
            AcceptButton = find;
            CancelButton = cancel;
            Load += (sender, e) => Search();
        }

        public object SelectedRow
        {
            // This is the item from read's list behind the current row. It is null while the grid
            // is empty, for example after a search that was over the threshold.
            get { return _rows.CurrentRow == null ? null : _rows.CurrentRow.DataBoundItem; }
        }

        private void Search()
        {
            var found = _count(_search.Text);
            // With a threshold of 500 and 812 matches, the grid is cleared and the count is shown;
            // read is not called.
            if (_countThreshold > 0 && found > _countThreshold)
            {
                _rows.DataSource = null;
                _status.Text = string.Format("{0} Einträge gefunden - bitte die Suche eingrenzen.", found);
                return;
            }

            // count runs first on every search, so a search within the limit queries twice.
            _rows.DataSource = _read(_search.Text);
            _status.Text = string.Format("{0} Einträge", found);
        }
    }
}
