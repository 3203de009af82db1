/*
 * Shows one configuration property as a name label beside a value editor whose kind is chosen at
 * run time. SetMode must run first: it creates the editor in the table's second column and stores
 * it in CurrentValueControl. SelectValue, SetValues, the error methods and both change handlers
 * then work on that control. Edits leave the row through OnValueChanged with the row itself as
 * sender, so a subscriber can read the property name through GetName.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Torderel.PeldeRel.AppComponents.DmsBase.Diagnostics.Business;
using Torderel.Framework.Windows.Controls;

namespace Torderel.PeldeRel.AppComponents.DmsBase.Diagnostics.Presentation
{
    public partial class OiPropertyViewItem : UserControl
    {
        /// <summary>
        /// Null until SetMode builds a combo or a text box; until then the casts below give null
        /// and the value methods do nothing.
        /// </summary>
        private Control CurrentValueControl { get; set; }

        public OiPropertyViewItem()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Each call adds a new control to cell (1, 0) and points CurrentValueControl at it; the
        /// label case leaves CurrentValueControl as it was.
        /// </summary>
        public void SetMode(OiPropertyViewItemMode mode)
        {
            switch (mode)
            {
                case OiPropertyViewItemMode.Boolean:
                    var boolCombo = new ExtendedComboBox();
                    boolCombo.CaptionAlign = CaptionAlignment.Left;
                    boolCombo.Width = 125;
                    // Boolean mode is a combo whose items are the strings True and False, and its
                    // selection is reported as one of those strings.
                    boolCombo.Items.Add("True");
                    boolCombo.Items.Add("False");
                    boolCombo.DropDownStyle = ExtendedComboBox.ExtendedComboBoxStyle.DropDownList;
                    boolCombo.SelectedItemChanged += this.Combo_SelectedItemChanged;
                    this.extendedTableLayoutPanel1.Controls.Add(boolCombo, 1, 0);
                    this.CurrentValueControl = boolCombo;
                    break;
                // Combo mode starts empty; its choices come from SetValues.
                case OiPropertyViewItemMode.Combo:
                    var combo = new ExtendedComboBox();
                    combo.CaptionAlign = CaptionAlignment.Left;
                    combo.Width = 125;
                    combo.DropDownStyle = ExtendedComboBox.ExtendedComboBoxStyle.DropDownList;
                    combo.SelectedItemChanged += this.Combo_SelectedItemChanged;
                    this.extendedTableLayoutPanel1.Controls.Add(combo, 1, 0);
                    this.CurrentValueControl = combo;
                    break;
                case OiPropertyViewItemMode.Text:
                    var textbox = new ExtendedTextBox();
                    textbox.CaptionAlign = CaptionAlignment.Left;
                    textbox.Width = 125;
                    // The text box reports on Leave, not on each keystroke, so a value is sent
                    // only when focus moves away.
                    textbox.Leave += this.Text_Leave;
                    this.extendedTableLayoutPanel1.Controls.Add(textbox, 1, 0);
                    this.CurrentValueControl = textbox;
                    break;
                default:
                    var label = new ExtendedLabel();
                    label.Width = 125;
                    label.Text = "OiPropertyViewItemMode wird nicht unterstützt";
                    this.extendedTableLayoutPanel1.Controls.Add(label, 1, 0);
                    break;
            }
        }

        public void SetName(string name)
        {
            this.LabelName.Text = name;
        }

        /// <summary>
        /// Does nothing unless the current editor is a combo.
        /// </summary>
        public void SelectValue(bool value)
        {
            var combo = this.CurrentValueControl as ExtendedComboBox;
            if (combo != null)
            {
                combo.SelectedItem = value ? "True" : "False";
            }
        }

        /// <summary>
        /// The value goes to whichever kind of editor SetMode created, as the selected combo item
        /// or as the text box text.
        /// </summary>
        public void SelectValue(string value)
        {
            var combo = this.CurrentValueControl as ExtendedComboBox;
            if (combo != null)
            {
                combo.SelectedItem = value;
            }

            var textbox = this.CurrentValueControl as ExtendedTextBox;
            if (textbox != null)
            {
                textbox.Text = value;
            }
        }

        /// <summary>
        /// Appends to the existing items without clearing them, so calling it twice lists each
        /// value twice; it has no effect on a text box.
        /// </summary>
        public void SetValues(IList<string> values)
        {
            var combo = this.CurrentValueControl as ExtendedComboBox;
            if (combo != null)
            {
                foreach (var value in values)
                {
                    combo.Items.Add(value);
                }
            }
        }

        public string GetName()
        {
            return this.LabelName.Text;
        }

        public event EventHandler<Framework.EventModel.DataEventArgs<string>> OnValueChanged;

        /// <summary>
        /// Attaches the message to the value editor, where ErrorProvider shows its error icon;
        /// ResetErrorProvider clears it.
        /// </summary>
        public void SetErrorProvider(string msg)
        {
            this.ErrorProvider.SetError(this.CurrentValueControl, msg);
        }

        public void ResetErrorProvider()
        {
            this.ErrorProvider.Clear();
        }

        #region View Events
        private void Text_Leave(object sender, EventArgs e)
        {
            // The event is raised even when the text is unchanged since the last report.
            var handler = this.OnValueChanged;
            if (handler != null)
            {
                var textbox = this.CurrentValueControl as ExtendedTextBox;
                if (textbox != null)
                {
                    var args = new Framework.EventModel.DataEventArgs<string>(textbox.Text);
                    handler(this, args);
                }
            }
        }

        private void Combo_SelectedItemChanged(object sender, EventArgs e)
        {
            var handler = this.OnValueChanged;
            if (handler != null)
            {
                var combo = this.CurrentValueControl as ExtendedComboBox;
                if (combo != null)
                {
                    // The selected item is sent as its ToString text.
                    var args = new Framework.EventModel.DataEventArgs<string>(combo.SelectedItem.ToString());
                    handler(this, args);
                }
            }
        }
        #endregion
    }
}
