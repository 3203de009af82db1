// Stand-in for Torderel.Framework (WinForms "Extended" controls): the text box with a caption.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Torderel.Framework.Windows.Controls
{
    /// <summary>
    /// A text box with a caption; Text, ReadOnly and the text box settings go to the inner box.
    /// A date box shows and takes dates as dd.MM.yyyy.
    /// </summary>
    public class ExtendedTextBox : ExtendedCaptionControl
    {
        public enum TextBoxTypes
        {
            Default,
            Text = Default,
            Date,
            Numeric
        }

        private const string DateFormat = "dd.MM.yyyy";

        private readonly TextBox _textBox = new TextBox();

        public ExtendedTextBox()
        {
            _textBox.TextChanged += (sender, e) => OnTextChanged(e);
            SetEditor(_textBox);
            DataBindings.CollectionChanged += (sender, e) =>
            {
                var binding = e.Element as Binding;
                if (e.Action != CollectionChangeAction.Add || binding == null || binding.PropertyName != "Text")
                    return;
                // Mono tells of an added binding twice: the handlers are hooked once.
                binding.Format -= FormatDate;
                binding.Format += FormatDate;
                binding.Parse -= ParseDate;
                binding.Parse += ParseDate;
                // The binding showed its value before it was added here: show it again as a date box does.
                binding.ReadValue();
            };
        }

        private void FormatDate(object sender, ConvertEventArgs e)
        {
            if (TextBoxType == TextBoxTypes.Date && e.Value is DateTime)
                e.Value = ((DateTime)e.Value).ToString(DateFormat, CultureInfo.InvariantCulture);
        }

        // Only a whole dd.MM.yyyy is a date, whatever the machine's culture: a date still being typed
        // fails to parse, and the binding leaves its source as it is; an empty box is no date.
        private void ParseDate(object sender, ConvertEventArgs e)
        {
            if (TextBoxType != TextBoxTypes.Date || (e.DesiredType != typeof(DateTime) && e.DesiredType != typeof(DateTime?)))
                return;
            var text = Convert.ToString(e.Value, CultureInfo.InvariantCulture).Trim();
            e.Value = text.Length == 0 ? null : (object)DateTime.ParseExact(text, DateFormat, CultureInfo.InvariantCulture);
        }

        [Browsable(true)]
        public override string Text
        {
            get { return _textBox.Text; }
            set { _textBox.Text = value ?? string.Empty; }
        }

        [Browsable(true)]
        public new event EventHandler TextChanged
        {
            add { base.TextChanged += value; }
            remove { base.TextChanged -= value; }
        }

        public Control InnerControl { get { return _textBox; } }

        public bool ReadOnly { get { return _textBox.ReadOnly; } set { _textBox.ReadOnly = value; } }
        public bool Multiline { get { return _textBox.Multiline; } set { _textBox.Multiline = value; PerformLayout(); } }
        public int MaxLength { get { return _textBox.MaxLength; } set { _textBox.MaxLength = value; } }
        public ScrollBars ScrollBars { get { return _textBox.ScrollBars; } set { _textBox.ScrollBars = value; } }
        public bool WordWrap { get { return _textBox.WordWrap; } set { _textBox.WordWrap = value; } }
        public override Color ForeColor { get { return _textBox.ForeColor; } set { _textBox.ForeColor = value; } }
        public TextBoxTypes TextBoxType { get; set; }
        public NullConversionType NullConversion { get; set; }
        public FormatType TorderelFormatType { get; set; }
        public string FormatString { get; set; }
        public string InputMask { get; set; }
        public int CaptionPaddingX { get; set; }
        public int CaptionPaddingY { get; set; }
    }
}
