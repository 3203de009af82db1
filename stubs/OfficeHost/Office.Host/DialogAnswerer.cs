// Stand-in for the person at the Office host: while the add-in shows a modal dialog, a timer on the
// host's UI thread enters the given values into the dialog's fields of those names, picks the given
// row of its list, prints the dialog's title and texts and closes it with the given answers in turn (the
// last for every later dialog), as a person would fill and click it.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Office.Host
{
    public static class DialogAnswerer
    {
        private static Timer _timer;

        public static void Start(DialogResult[] answers, TextWriter output, ILookup<string, string> fields, int pick)
        {
            int answered = 0;
            _timer = new Timer { Interval = 300 };
            _timer.Tick += (sender, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
                {
                    foreach (IGrouping<string, string> field in fields)
                    {
                        foreach (TextBox box in form.Controls.Find(field.Key, true).OfType<TextBox>()) { box.Text = field.Last(); }
                    }
                    foreach (ListView list in form.Controls.OfType<ListView>().Where(l => pick > 0 && pick <= l.Items.Count))
                    {
                        list.SelectedItems.Clear();
                        list.Items[pick - 1].Selected = true;
                    }
                    foreach (ListBox list in form.Controls.OfType<ListBox>().Where(l => pick > 0 && pick <= l.Items.Count)) { list.SelectedIndex = pick - 1; }
                    string texts = string.Join(" | ", Texts(form).Where(t => !string.IsNullOrWhiteSpace(t)));
                    // Mono's message box paints its text instead of holding it in a label.
                    texts = texts.Length > 0 ? texts : form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(form) as string;
                    DialogResult answer = answers[Math.Min(answered++, answers.Length - 1)];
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
                // a field is printed with its caption when it holds a value
                TextBox field = control.Controls.OfType<TextBox>().FirstOrDefault(f => child is Label && f.Name == child.Text);
                if (field != null) { yield return field.Text.Length > 0 ? child.Text + " = " + field.Text : null; }
                else if (!(child is Button) && !(child is TextBox && control.Controls.OfType<Label>().Any(l => l.Text == child.Name))) { yield return child.Text; }
                if (child is ListView list) { yield return string.Join(" ", list.SelectedItems.Cast<ListViewItem>().Select(i => "picked: " + string.Join(" ", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(c => c.Text).Where(t => t.Length > 0)))); }
                foreach (string text in Texts(child)) { yield return text; }
            }
        }
    }
}
