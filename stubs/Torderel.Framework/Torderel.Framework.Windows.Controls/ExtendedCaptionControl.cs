// Stand-in for Torderel.Framework (WinForms "Extended" controls): base of the controls that carry a caption.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Torderel.Framework.Windows.Controls
{
    /// <summary>
    /// A caption label beside or above one editing control.
    /// </summary>
    public class ExtendedCaptionControl : UserControl
    {
        private readonly Label _captionLabel = new Label { AutoSize = false, TextAlign = ContentAlignment.MiddleLeft };
        private Control _editor;
        private CaptionAlignment _captionAlign = CaptionAlignment.Left;
        private int _captionWidth = 100;

        public ExtendedCaptionControl()
        {
            Controls.Add(_captionLabel);
        }

        protected void SetEditor(Control editor)
        {
            _editor = editor;
            Controls.Add(editor);
            LayoutParts();
        }

        protected Label CaptionLabel { get { return _captionLabel; } }

        [DefaultValue("")]
        public string Caption
        {
            get { return _captionLabel.Text; }
            set { _captionLabel.Text = value; LayoutParts(); }
        }

        public CaptionAlignment CaptionAlign
        {
            get { return _captionAlign; }
            set { _captionAlign = value; LayoutParts(); }
        }

        public int CaptionWidth
        {
            get { return _captionWidth; }
            set { _captionWidth = value; LayoutParts(); }
        }

        public bool AutoSetCaption { get; set; }

        public bool AutoSetTextAlign { get; set; }

        /// <summary>
        /// A label elsewhere on the form that shows the caption instead of the control's own.
        /// </summary>
        public Label SeparateCaptionLabel { get; set; }

        public string ToolTip { get; set; }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            LayoutParts();
        }

        private void LayoutParts()
        {
            if (_editor == null)
                return;
            bool noCaption = _captionAlign == CaptionAlignment.None || SeparateCaptionLabel != null || string.IsNullOrEmpty(_captionLabel.Text);
            _captionLabel.Visible = !noCaption;
            if (noCaption)
                _editor.SetBounds(0, 0, Width, _editor.Dock == DockStyle.Fill || _editor is TextBoxBase && ((TextBoxBase)_editor).Multiline ? Height : _editor.Height);
            else if (_captionAlign == CaptionAlignment.Right)
            {
                int captionWidth = Math.Min(_captionWidth, Math.Max(0, Width - 20));
                _editor.SetBounds(0, 0, Width - captionWidth, _editor.Height);
                _captionLabel.SetBounds(Width - captionWidth, 0, captionWidth, Math.Min(Height, 21));
            }
            else
            {
                // Left, Top and UpperLeft: the caption stands in a column of CaptionWidth beside the
                // editor, at its first line (the masks give such controls one line's height).
                int captionWidth = Math.Min(_captionWidth, Math.Max(0, Width - 20));
                _captionLabel.SetBounds(0, 0, captionWidth, Math.Min(Height, 21));
                _editor.SetBounds(captionWidth, 0, Width - captionWidth, _editor is TextBoxBase && ((TextBoxBase)_editor).Multiline ? Height : _editor.Height);
            }
        }
    }
}
