// Stand-in for Torderel.Framework (WinForms "Extended" controls): a link with an optional image
// and hint; LinkClicked reports a click on the link text.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Torderel.Framework.Windows.Controls
{
    public class ExtendedLinkLabel : UserControl
    {
        private readonly PictureBox _image = new PictureBox { Dock = DockStyle.Left, Width = 0, SizeMode = PictureBoxSizeMode.CenterImage };
        private readonly LinkLabel _link = new LinkLabel { Dock = DockStyle.Fill, AutoSize = false, TextAlign = ContentAlignment.MiddleLeft };
        private readonly ToolTip _hint = new ToolTip();

        public ExtendedLinkLabel()
        {
            _link.LinkClicked += (sender, e) => LinkClicked?.Invoke(this, EventArgs.Empty);
            Controls.Add(_link);
            Controls.Add(_image);
        }

        public event EventHandler LinkClicked;

        public string TextContent
        {
            get { return _link.Text; }
            set { _link.Text = value; }
        }

        public Font TextContentFont
        {
            get { return _link.Font; }
            set { _link.Font = value; }
        }

        public Color TextContentForeColor
        {
            get { return _link.LinkColor; }
            set { _link.LinkColor = value; }
        }

        public Color TextContentHoverForeColor
        {
            get { return _link.ActiveLinkColor; }
            set { _link.ActiveLinkColor = value; }
        }

        public Image ImageContent
        {
            get { return _image.Image; }
            set
            {
                _image.Image = value;
                _image.Width = value == null ? 0 : value.Width + 4;
            }
        }

        public string HintContent
        {
            get { return _hint.GetToolTip(_link); }
            set { _hint.SetToolTip(_link, value); }
        }
    }
}
