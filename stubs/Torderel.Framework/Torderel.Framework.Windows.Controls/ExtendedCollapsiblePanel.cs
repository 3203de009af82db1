// Stand-in for Torderel.Framework (WinForms "Extended" controls): a panel with a caption bar that collapses.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Torderel.Framework.Windows.Controls
{
    /// <summary>
    /// A panel under a caption bar; clicking the bar collapses the panel to the bar and opens it
    /// again.
    /// </summary>
    public class ExtendedCollapsiblePanel : Panel
    {
        private const int CaptionHeight = 20;
        private ExtendedCollapsiblePanelState _panelState;
        private int _expandedHeight;
        private string _caption = string.Empty;

        public ExtendedCollapsiblePanel()
            : this(CaptionHeight)
        {
        }

        public ExtendedCollapsiblePanel(int minimumHeight)
        {
            Padding = new Padding(2, CaptionHeight + 2, 2, 2);
            MinimumSize = new Size(0, minimumHeight);
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }

        public string Caption
        {
            get { return _caption; }
            set { _caption = value ?? string.Empty; Invalidate(); }
        }

        public GradientColor CaptionGradient { get; } = new GradientColor { Start = SystemColors.ControlDark, End = SystemColors.ControlDark };
        public GradientColor PanelGradient { get; } = new GradientColor { Start = Color.White, End = Color.White };
        public TextColorPair TextColors { get; } = new TextColorPair();
        public TextColorPair TextHighlightColors { get; } = new TextColorPair();
        public ExtendedImageItems ImageItems { get; } = new ExtendedImageItems();
        public ExtendedCollapsiblePanelStyle PanelStyle { get; set; }
        public int CurveRadius { get; set; }
        public int CollapsedRemainingPanelHeight { get; set; }
        public StringAlignment VertAlignment { get; set; }

        /// <summary>The height of the open panel.</summary>
        public int ExpandedHeight
        {
            get { return _panelState == ExtendedCollapsiblePanelState.Collapsed ? _expandedHeight : Height; }
            set
            {
                _expandedHeight = value;
                if (_panelState != ExtendedCollapsiblePanelState.Collapsed)
                    Height = value;
            }
        }

        public ExtendedCollapsiblePanelState PanelState
        {
            get { return _panelState; }
            set
            {
                if (_panelState == value)
                    return;
                _panelState = value;
                if (value == ExtendedCollapsiblePanelState.Collapsed)
                {
                    _expandedHeight = Height;
                    Height = CaptionHeight;
                }
                else if (_expandedHeight > 0)
                    Height = _expandedHeight;
                foreach (Control control in Controls)
                    control.Visible = value == ExtendedCollapsiblePanelState.Expanded;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var bar = new Rectangle(0, 0, Width, CaptionHeight);
            using (var brush = new SolidBrush(CaptionGradient.Start))
                e.Graphics.FillRectangle(brush, bar);
            TextRenderer.DrawText(e.Graphics, (_panelState == ExtendedCollapsiblePanelState.Collapsed ? "+ " : "- ") + _caption,
                new Font(Font, FontStyle.Bold), new Rectangle(4, 0, Width - 8, CaptionHeight), ForeColor,
                TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (e.Y < CaptionHeight)
                PanelState = _panelState == ExtendedCollapsiblePanelState.Expanded ? ExtendedCollapsiblePanelState.Collapsed : ExtendedCollapsiblePanelState.Expanded;
        }
    }
}
