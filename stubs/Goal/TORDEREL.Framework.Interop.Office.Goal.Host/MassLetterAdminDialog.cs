// Stand-in for the Goal host: the mass-letter admin dialog. It lists the merged letters (file,
// client, unique id) and has one button per admin-dialog extension, with the caption and click
// handler the extension hands in and the mass letter in its Tag. Opening and closing it calls
// the extensions' Initialize and DialogClose/Deinitialize.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using TORDEREL.Framework.Interop.Office.Goal.Business;
using TORDEREL.Framework.Interop.Office.Goal.Extension;

namespace TORDEREL.Framework.Interop.Office.Goal.Host
{
    internal sealed class MassLetterAdminDialog : Form
    {
        private readonly IMassLetter5 massLetter;
        private readonly IList<IExtensionContextMassletterUI4> extensions;
        private readonly ListView letters = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
        private readonly FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40, FlowDirection = FlowDirection.RightToLeft };

        public MassLetterAdminDialog(IMassLetter5 massLetter, IList<IExtensionContextMassletterUI4> extensions, bool click, bool close)
        {
            this.massLetter = massLetter;
            this.extensions = extensions;
            Text = "Serienbrief-Verwaltung";
            Size = new Size(900, 360);
            letters.Columns.Add("Dokument", 520);
            letters.Columns.Add("Mandant", 110);
            letters.Columns.Add("Dokument-ID (010995)", 200);
            Controls.Add(letters);
            Controls.Add(buttons);
            var closeButton = new Button { Text = "Schließen", AutoSize = true };
            closeButton.Click += (s, e) => Close();
            buttons.Controls.Add(closeButton);
            foreach (var extension in extensions)
            {
                extension.Initialize(massLetter);
                string caption;
                EventHandler handler;
                extension.ExtendAdminDialogue(out caption, out handler);
                if (string.IsNullOrEmpty(caption))
                    continue;
                var button = new Button { Text = caption, AutoSize = true, Tag = massLetter };
                button.Click += handler;
                button.Click += (s, e) => ShowLetters();
                buttons.Controls.Add(button);
            }
            ShowLetters();
            if (click)
                Shown += (s, e) => BeginInvoke(new Action(() =>
                {
                    if (buttons.Controls.Count > 1)
                        ((Button)buttons.Controls[1]).PerformClick();
                    if (close)
                        Close();
                }));
        }

        private void ShowLetters()
        {
            letters.Items.Clear();
            for (int i = 0; i < massLetter.DocumentCount; i++)
            {
                var letter = massLetter[i];
                letters.Items.Add(new ListViewItem(new[] { letter.Fullname, letter.MetaData.Check("020001") ?? letter.MetaData.Check("004007") ?? string.Empty, letter.MetaData.Check("010995") ?? string.Empty }));
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            foreach (var extension in extensions)
            {
                extension.DialogClose((IMassLetter3)massLetter);
                extension.Deinitialize(massLetter);
            }
            base.OnFormClosed(e);
        }
    }
}
