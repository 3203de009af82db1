// Stand-in for Torderel.Framework (WinForms "Extended" controls): the combo box with a caption.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Torderel.Framework.Windows.Controls
{
    /// <summary>
    /// A combo box with a caption; items, selection and text go to the inner box, and
    /// SelectedItemChanged reports a change of the selected item.
    /// </summary>
    public class ExtendedComboBox : ExtendedCaptionControl
    {
        public enum ExtendedComboBoxStyle
        {
            DropDown,
            DropDownList
        }

        private readonly ComboBox _comboBox = new ComboBox();

        public ExtendedComboBox()
        {
            _comboBox.SelectedIndexChanged += (sender, e) => SelectedItemChanged?.Invoke(this, e);
            SetEditor(_comboBox);
        }

        public event EventHandler SelectedItemChanged;

        public ComboBox.ObjectCollection Items
        {
            get { return _comboBox.Items; }
        }

        public object SelectedItem
        {
            get { return _comboBox.SelectedItem; }
            set { _comboBox.SelectedItem = value; }
        }

        [Browsable(true)]
        public override string Text
        {
            get { return _comboBox.Text; }
            set
            {
                int index = _comboBox.FindStringExact(value ?? string.Empty);
                if (index >= 0)
                    _comboBox.SelectedIndex = index;
                else
                    _comboBox.Text = value ?? string.Empty;
            }
        }

        public ExtendedComboBoxStyle DropDownStyle
        {
            get { return _comboBox.DropDownStyle == ComboBoxStyle.DropDownList ? ExtendedComboBoxStyle.DropDownList : ExtendedComboBoxStyle.DropDown; }
            set { _comboBox.DropDownStyle = value == ExtendedComboBoxStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown; }
        }
    }
}
