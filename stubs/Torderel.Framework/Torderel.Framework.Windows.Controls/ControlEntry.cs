// Stand-in for Torderel.Framework (WinForms "Extended" controls): an entry (value and text) of an option set.

namespace Torderel.Framework.Windows.Controls
{
    /// <summary>
    /// A value with the text that shows it.
    /// </summary>
    public class ControlEntry
    {
        public ControlEntry(object value, string text)
        {
            Value = value;
            Text = text;
        }

        public object Value { get; private set; }

        public string Text { get; private set; }

        public override string ToString()
        {
            return Text;
        }
    }
}
