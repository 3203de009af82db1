// Stand-in for the person at the Office host: while the add-in shows a modal dialog, a timer on the
// host's UI thread prints the dialog's title and texts and closes it with the given answer, as a
// person would click it.
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Office.Host
{
    public static class DialogAnswerer
    {
        private static Timer _timer;

        public static void Start(DialogResult answer, TextWriter output)
        {
            _timer = new Timer { Interval = 300 };
            _timer.Tick += (sender, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
                {
                    string texts = string.Join(" | ", Texts(form).Where(t => !string.IsNullOrWhiteSpace(t)));
                    // Mono's message box paints its text instead of holding it in a label.
                    texts = texts.Length > 0 ? texts : form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(form) as string;
                    output.WriteLine("dialog '{0}': {1} -> {2}", form.Text, texts, answer);
                    form.DialogResult = answer;
                    form.Close();
                }
            };
            _timer.Start();
        }

        private static System.Collections.Generic.IEnumerable<string> Texts(Control control)
        {
            foreach (Control child in control.Controls)
            {
                if (!(child is Button)) { yield return child.Text; }
                foreach (string text in Texts(child)) { yield return text; }
            }
        }
    }
}
