// Stand-in for Torderel.Framework (WinForms "Extended" controls): a set of option buttons.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Torderel.Framework.Windows.Controls
{
    /// <summary>
    /// A row of option buttons, one per entry of Items; SelectedValue is the value of the checked
    /// entry.
    /// </summary>
    public class ExtendedOptionSet : ExtendedCaptionControl
    {
        private readonly FlowLayoutPanel _panel = new FlowLayoutPanel { AutoSize = true, WrapContents = true };
        private object _selectedValue;

        public ExtendedOptionSet()
        {
            Items.CollectionChanged += (sender, e) => CreateButtons();
            SetEditor(_panel);
        }

        public event EventHandler SelectedValueChanged;
        public event EventHandler SelectedItemChanged;

        public ObservableCollection<ControlEntry> Items { get; } = new ObservableCollection<ControlEntry>();

        public bool WordWrap { get; set; }

        [Bindable(true)]
        public object SelectedValue
        {
            get { return _selectedValue; }
            set
            {
                if (Equals(_selectedValue, value))
                    return;
                _selectedValue = value;
                foreach (RadioButton button in _panel.Controls)
                    button.Checked = Matches(((ControlEntry)button.Tag).Value, value);
                SelectedItemChanged?.Invoke(this, EventArgs.Empty);
                SelectedValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public ControlEntry SelectedItem
        {
            get { return Items.FirstOrDefault(i => Matches(i.Value, _selectedValue)); }
        }

        private static bool Matches(object entryValue, object value)
        {
            return Equals(entryValue, value) || value != null && entryValue != null && entryValue.ToString() == value.ToString();
        }

        private void CreateButtons()
        {
            _panel.Controls.Clear();
            foreach (var entry in Items)
            {
                var button = new RadioButton { Text = entry.Text, Tag = entry, AutoSize = true, Checked = Matches(entry.Value, _selectedValue) };
                button.CheckedChanged += (sender, e) =>
                {
                    var checkedButton = (RadioButton)sender;
                    if (checkedButton.Checked)
                        SelectedValue = ((ControlEntry)checkedButton.Tag).Value;
                };
                _panel.Controls.Add(button);
            }
        }
    }
}
