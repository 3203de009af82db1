// Stand-in for Torderel.Framework (extender providers): the note marker of controls.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Torderel.Framework.Windows.Controls.ExtenderProviders
{
    /// <summary>
    /// Gives controls a note: a control with a note text gets the note field colour and the note
    /// as its tool tip.
    /// </summary>
    [ProvideProperty("NoteText", typeof(Control))]
    [ProvideProperty("NoteLinkText", typeof(Control))]
    public class MarkerProvider : Component, IExtenderProvider, ISupportInitialize
    {
        private readonly Dictionary<Control, string> _noteTexts = new Dictionary<Control, string>();
        private readonly Dictionary<Control, string> _noteLinkTexts = new Dictionary<Control, string>();
        private readonly ToolTip _toolTip = new ToolTip();

        public MarkerProvider()
        {
        }

        public MarkerProvider(IContainer container)
        {
            if (container != null)
                container.Add(this);
        }

        public Color NoteFieldColor { get; set; } = Color.LightYellow;

        public Color LegacyFieldColor { get; set; } = Color.LightGray;

        public bool CanExtend(object extendee)
        {
            return extendee is Control;
        }

        public string GetNoteText(Control control)
        {
            string text;
            return _noteTexts.TryGetValue(control, out text) ? text : null;
        }

        public void SetNoteText(Control control, string text)
        {
            _noteTexts[control] = text;
            if (!string.IsNullOrEmpty(text))
            {
                control.BackColor = NoteFieldColor;
                _toolTip.SetToolTip(control, text);
            }
        }

        public string GetNoteLinkText(Control control)
        {
            string text;
            return _noteLinkTexts.TryGetValue(control, out text) ? text : null;
        }

        public void SetNoteLinkText(Control control, string text)
        {
            _noteLinkTexts[control] = text;
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
