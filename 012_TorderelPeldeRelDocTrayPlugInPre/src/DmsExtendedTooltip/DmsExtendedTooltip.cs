/*
 * Shows a bordered hint panel beside a bound control and fills it from a message in which each
 * "[link]" marker is replaced, in order, by a clickable link label. SetTooltipContent stores
 * copies of the message, link texts and handlers, then AdjustToolbar and CombineText rebuild the
 * flow panel as per-line labels, wrapping overlong lines word by word. Show arms a delay timer
 * that leaving the bound control cancels, while ShowImmediatelly skips the delay. Both pass
 * through SetProperties and then ShowAtControl, which positions the panel and subscribes to the
 * owner form. Every hide path sets Visible to false, so OnVisibleChanged is the single place that
 * drops those subscriptions and the listener and raises TooltipClosed.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation.DmsExtendedTooltip
{
    using Torderel.Framework.Diagnostics;
    using Torderel.Framework.Windows.Controls;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    public partial class DmsExtendedTooltip : UserControl
    {
        /// <summary>
        /// Fill and border rectangle, one pixel smaller than the control in each direction so the
        /// right and bottom border lines stay inside the client area; OnPaint refreshes its size
        /// before every paint.
        /// </summary>
        private Rectangle backgroundBorder;
        private readonly Color backgroundColor = Color.FromArgb(255, 221, 237, 192);
        private Brush backgroundBrush;
        private readonly Color borderColor = Color.FromArgb(255, 121, 177, 0);
        private readonly Color linkColor = Color.FromArgb(255, 48, 98, 0);
        private Pen borderPen;
        /// <summary>
        /// Pixels added to the truncated font size to get each label's height; a 9-point font gives
        /// a 15-pixel row.
        /// </summary>
        private int lead = 6;
        private string message;
        /// <summary>
        /// Index i of linkTexts and linkActions belongs to the i-th "[link]" marker, and
        /// SetTooltipContent requires both lists to have the same length.
        /// </summary>
        private List<string> linkTexts;
        private List<LinkLabelLinkClickedEventHandler> linkActions;
        private int delay = 500;
        /// <summary>
        /// Vertical gap in pixels between the bound control and the tooltip.
        /// </summary>
        private int offset = 3;
        private readonly Timer showTimer;
        private Control controlToBind;
        /// <summary>
        /// Root form of the bound control; it is only assigned while still null, so later bindings
        /// keep the first form found.
        /// </summary>
        private Form ownerWindow;
        private DmsExtendedTooltipPosition position;
        private DmsExtendedTooltipExpand expandDirection;
        private readonly Timer autoHideTimer;
        /// <summary>
        /// Milliseconds until a shown tooltip hides itself; -1 disables auto-hide.
        /// </summary>
        private int autoHideDelay;
        /// <summary>
        /// Created in ShowAtControl and released when the tooltip is hidden or disposed.
        /// </summary>
        private NativeWindowListener listener;

        public event EventHandler TooltipClosed;
        public event EventHandler TooltipShowed;
        public event EventHandler TooltipContentChanged;

        public int Delay
        {
            get => delay;
            set => delay = value;
        }

        public int Offset
        {
            get => offset;
            // AdjustPosition dereferences controlToBind and Parent, so this setter needs a bound
            // control that has a parent.
            set
            {
                offset = value;
                AdjustPosition();
            }
        }

        public DmsExtendedTooltip()
        {
            backgroundBrush = new SolidBrush(backgroundColor);
            borderPen = new Pen(borderColor);

            // Repaints the whole background on resize instead of only the newly exposed strip.
            ResizeRedraw = true;
            backgroundBorder = new Rectangle(0, 0, Width - 1, Height - 1);

            showTimer = new Timer();
            showTimer.Tick += OnShowTimerTimeElapsed;

            autoHideTimer = new Timer();
            autoHideTimer.Tick += OnAutoHideTimerElapsed;

            // Starts hidden; only ShowAtControl makes it visible.
            Visible = false;
            InitializeComponent();
            toolTipClose.SetToolTip(buttonTooltipClose, "Schließen");
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            backgroundBorder.Width = Width - 1;
            backgroundBorder.Height = Height - 1;

            e.Graphics.Clear(Color.Transparent);
            e.Graphics.FillRectangle(backgroundBrush, backgroundBorder);
            e.Graphics.DrawRectangle(borderPen, backgroundBorder);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Wrapping depends on the width of contentFlowPanel, which is anchored on all sides,
            // so the content is rebuilt whenever the size changes. AdjustToolbar sets Height,
            // which can raise Resize again, but a second pass at the same width produces the same
            // height.
            AdjustToolbar();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible)
            {
                TooltipShowed?.Invoke(this, new EventArgs());
            }
            else
            {
                autoHideTimer.Stop();

                // ownerWindow is set by SetProperties, so this branch undoes what ShowAtControl
                // subscribed, and TooltipClosed is raised only here.
                if (ownerWindow != null)
                {
                    ownerWindow.Resize -= OnOwnerWindowResize;
                    ownerWindow.KeyPress -= OnOwnerWindowKeyPress;
                    ownerWindow.Deactivate -= OnOwnerWindowDeactivate;
                    listener.Dispose();
                    listener = null;

                    TooltipClosed?.Invoke(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Last factor passed to ScaleControl, whose Width is fed to PresentationHelper for the
        /// label margins; it stays (0,0) until WinForms scales the control.
        /// </summary>
        private SizeF ResizingFactor { get; set; }

        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            using (Tracer.TraceMethod(Namespace.TraceCategory, this))
            {
                ResizingFactor = factor;
                base.ScaleControl(factor, specified);
            }
        }

        /// <summary>
        /// Releases the timers, the GDI brush and pen, the window listener and the designer container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                showTimer.Stop();
                showTimer.Dispose();
                autoHideTimer.Stop();
                autoHideTimer.Dispose();

                if (backgroundBrush != null)
                {
                    backgroundBrush.Dispose();
                    backgroundBrush = null;
                }

                if (borderPen != null)
                {
                    borderPen.Dispose();
                    borderPen = null;
                }

                if (listener != null)
                {
                    listener.Dispose();
                    listener = null;
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Throws ArgumentException when the text and handler lists differ in length. Both lists
        /// are copied, so the caller can change its own lists afterwards without affecting the
        /// tooltip.
        /// </summary>
        public void SetTooltipContent(string tooltipMessage, List<string> tooltipLinkTexts, List<LinkLabelLinkClickedEventHandler> tooltipLinkActions, params object[] args)
        {
            if (tooltipLinkTexts.Count != tooltipLinkActions.Count)
            {
                throw new ArgumentException("Link texts and link actions do not match.");
            }

            message = tooltipMessage;

            linkTexts = new List<string>();
            foreach (string s in tooltipLinkTexts)
            {
                linkTexts.Add(s);
            }

            linkActions = new List<LinkLabelLinkClickedEventHandler>();
            foreach (LinkLabelLinkClickedEventHandler handler in tooltipLinkActions)
            {
                linkActions.Add(handler);
            }

            // AdjustToolbar rebuilds the labels and the height, and Invalidate repaints the
            // background to match.
            AdjustToolbar();
            Invalidate();

            TooltipContentChanged?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Does nothing while the tooltip is visible. A call made while the delay is still running
        /// rebinds the tooltip to the new control and settings.
        /// </summary>
        public void Show(object sender, DmsExtendedTooltipPosition tooltipPosition, DmsExtendedTooltipExpand expand, int tooltipAutoHideDelay = -1)
        {
            if (Visible)
            {
                return;
            }

            SetProperties(sender, tooltipPosition, expand, tooltipAutoHideDelay);

            // Delay is read on every call, so a change applies to the next Show; Timer.Interval
            // rejects values below 1.
            showTimer.Interval = Delay;
            showTimer.Start();
        }

        public void ShowImmediatelly(object sender, DmsExtendedTooltipPosition tooltipPosition, DmsExtendedTooltipExpand expand, int tooltipAutoHideDelay = -1)
        {
            if (Visible)
            {
                return;
            }

            // Cancels a pending delayed show so it cannot fire after the immediate one.
            if (showTimer.Enabled)
            {
                showTimer.Stop();
                controlToBind.MouseLeave -= OnActivatorMouseLeave;
            }

            SetProperties(sender, tooltipPosition, expand, tooltipAutoHideDelay);

            ShowAtControl();
        }

        /// <summary>
        /// Once the delay has passed, leaving the control no longer matters, so the mouse-leave
        /// hook is removed before the tooltip is shown.
        /// </summary>
        private void OnShowTimerTimeElapsed(object sender, EventArgs e)
        {
            showTimer.Stop();
            controlToBind.MouseLeave -= OnActivatorMouseLeave;
            ShowAtControl();
        }

        private void OnAutoHideTimerElapsed(object sender, EventArgs e)
        {
            autoHideTimer.Stop();
            Visible = false;
        }

        /// <summary>
        /// Leaving the bound control before the delay ends cancels the pending show.
        /// </summary>
        private void OnActivatorMouseLeave(object sender, EventArgs e)
        {
            showTimer.Stop();
            controlToBind.MouseLeave -= OnActivatorMouseLeave;
        }

        private void OnButtonTooltipCloseClick(object sender, EventArgs e)
        {
            Visible = false;
        }

        /// <summary>
        /// Throws ArgumentException when sender is not a Control. The cast to Form throws
        /// InvalidCastException when the topmost parent is not a Form.
        /// </summary>
        private void SetProperties(object sender, DmsExtendedTooltipPosition tooltipPosition, DmsExtendedTooltipExpand expand, int tooltipAutoHideDelay)
        {
            if (!(sender is Control control))
            {
                throw new ArgumentException("Tooltip owner must be a Control.");
            }

            position = tooltipPosition;
            expandDirection = expand;
            autoHideDelay = tooltipAutoHideDelay;

            // Unhooks the previous control so a stale mouse-leave cannot stop the timer that was
            // started for the new control.
            if (controlToBind != null)
            {
                controlToBind.MouseLeave -= OnActivatorMouseLeave;
            }

            controlToBind = control;
            controlToBind.MouseLeave += OnActivatorMouseLeave;

            if (ownerWindow == null)
            {
                Control c = controlToBind;
                // Walks up to the root of the parent chain.
                for (; c.Parent != null; c = c.Parent)
                {
                }

                ownerWindow = (Form)c;
            }
        }

        /// <summary>
        /// An empty message leaves any existing labels untouched. Splitting on "[link]" gives one
        /// more part than there are markers, and a link follows each part whose index has a link
        /// text. For example, "Click [link] now" with one link becomes "Click", the link, then
        /// "now". Link texts beyond the number of markers are never shown.
        /// </summary>
        private void AdjustToolbar()
        {
            if (string.IsNullOrEmpty(message))
            {
                return;
            }

            SuspendLayout();
            Control[] oldControls = new Control[this.contentFlowPanel.Controls.Count];
            this.contentFlowPanel.Controls.CopyTo(oldControls, 0);
            this.contentFlowPanel.Controls.Clear();
            foreach (Control oldControl in oldControls)
            {
                oldControl.Dispose();
            }

            string[] parts = message.Split(new[] { "[link]" }, StringSplitOptions.None);
            int index = 0;

            foreach (string part in parts)
            {
                CombineText(part);

                if (index < linkTexts.Count)
                {
                    LinkLabel linkLabel = CreateNewLinkLabel();
                    linkLabel.Text = linkTexts[index].Trim();
                    // Handlers run in subscription order, so the tooltip hides before the caller's
                    // action runs.
                    linkLabel.LinkClicked += OnButtonTooltipCloseClick;
                    linkLabel.LinkClicked += linkActions[index];

                    int margin = PresentationHelper.CalculateNewSizeUsingResizingFactor(ResizingFactor.Width, 3);
                    linkLabel.Width = TextRenderer.MeasureText(linkLabel.Text, linkLabel.Font, Size.Empty, TextFormatFlags.Internal | TextFormatFlags.LeftAndRightPadding).Width + margin;
                    linkLabel.Height = (int)linkLabel.Font.Size + lead;
                }

                index++;
            }

            // Asks the flow panel for its preferred height at its current width minus its left
            // margin, then adds the top and bottom margins (9 and 10 in the designer) to get the
            // control height.
            Height = (contentFlowPanel.GetPreferredSize(new Size(contentFlowPanel.Width - contentFlowPanel.Margin.Left, 0)).Height + contentFlowPanel.Margin.Top + contentFlowPanel.Margin.Bottom);

            ResumeLayout(false);
        }

        /// <summary>
        /// Each "\n"-separated line becomes one or more labels. Every line except the last ends in
        /// a flow break, so a following link continues on the same row as the last line.
        /// </summary>
        private void CombineText(string part)
        {
            string[] singleLines = part.Split(new[] { "\n" }, StringSplitOptions.None);
            int index2 = 1;

            foreach (string singleLine in singleLines)
            {
                Label tempLabel = CreateNewLabel();
                // The new zero-width label has already been placed by the flow panel, so its x
                // offset inside the panel plus the left margin is where this text would start on
                // the current row.
                Point labelStart = tempLabel.PointToScreen(new Point());
                int labelScreenX = labelStart.X;
                labelStart = contentFlowPanel.PointToScreen(new Point());
                int preX = labelScreenX - labelStart.X + contentFlowPanel.Margin.Left;

                tempLabel.Text = singleLine.Trim(new[] { ' ', '\t' });
                int margin = PresentationHelper.CalculateNewSizeUsingResizingFactor(ResizingFactor.Width, 6);

                // Fixed-size labels need explicit measuring; the scaled margin is subtracted from
                // the measured width.
                tempLabel.Width = TextRenderer.MeasureText(tempLabel.Text, tempLabel.Font, Size.Empty, TextFormatFlags.Internal | TextFormatFlags.NoPadding).Width - margin;
                tempLabel.Height = (int)tempLabel.Font.Size + lead;

                string tempText = singleLine;

                // Wraps while the text runs past the panel width, moving the words that do not fit
                // to a new label on the next row.
                while (preX + tempLabel.Width > contentFlowPanel.Width)
                {
                    string[] texts = tempText.Split(new[] { " " }, StringSplitOptions.RemoveEmptyEntries);
                    string tempLabelFirstText = string.Empty;
                    string tempLabelSecondText = string.Empty;
                    string nextLabelText = string.Empty;

                    int availableTextSpace = contentFlowPanel.Width - preX - contentFlowPanel.Margin.Left;
                    int check = 0;

                    // Appends words until the measured width reaches availableTextSpace or the
                    // words run out, and check then counts one word past the fit. For example,
                    // with "a b c d", if "a b " fits but "a b c " does not, check ends at 3 and is
                    // decremented to 2. The label then keeps "a b" and "c d" moves on. If the
                    // first word alone does not fit, check becomes 0 and the whole text moves to
                    // the next row, unless the label already starts its row, where the first word
                    // stays on it.
                    do
                    {
                        if (check >= texts.Length)
                        {
                            break;
                        }

                        tempLabelFirstText += texts[check] + " ";
                        check++;
                    }
                    while (TextRenderer.MeasureText(tempLabelFirstText, tempLabel.Font, Size.Empty, TextFormatFlags.Internal | TextFormatFlags.NoPadding) .Width < availableTextSpace);

                    check--;
                    if ((check == 0) && (tempLabel.Left <= contentFlowPanel.Padding.Left))
                    {
                        if (texts.Length < 2)
                        {
                            break;
                        }

                        check = 1;
                    }

                    for (int i = 0; i < check; i++)
                    {
                        tempLabelSecondText += texts[i] + " ";
                    }

                    tempLabel.Text = tempLabelSecondText.Trim();
                    margin = PresentationHelper.CalculateNewSizeUsingResizingFactor(ResizingFactor.Width, 6);
                    tempLabel.Width = TextRenderer.MeasureText(tempLabel.Text, tempLabel.Font, Size.Empty, TextFormatFlags.Internal | TextFormatFlags.NoPadding).Width - margin;

                    // Forces the remaining words onto a new row.
                    contentFlowPanel.SetFlowBreak(tempLabel, true);

                    for (int j = check; j < texts.Length; j++)
                    {
                        nextLabelText += texts[j] + " ";
                    }

                    // The new label's position gives preX for the next fit test; margin keeps its
                    // value from the first part of the loop.
                    tempLabel = CreateNewLabel();
                    Point point = tempLabel.PointToScreen(new Point());
                    int nextLabelScreenX = point.X;
                    point = contentFlowPanel.PointToScreen(new Point());
                    int relativeX = nextLabelScreenX - point.X;
                    preX = relativeX + contentFlowPanel.Margin.Left;
                    tempLabel.Text = nextLabelText.Trim();
                    tempLabel.Width = TextRenderer.MeasureText(tempLabel.Text, tempLabel.Font, Size.Empty, TextFormatFlags.Internal | TextFormatFlags.NoPadding).Width - margin;
                    tempLabel.Height = (int)tempLabel.Font.Size + lead ;

                    tempText = nextLabelText;
                }

                // Breaks after every line except the last, so only explicit newlines and wraps end
                // a row.
                if (index2 < singleLines.Length)
                {
                    contentFlowPanel.SetFlowBreak(tempLabel, true);
                }

                index2++;
            }
        }

        /// <summary>
        /// Adds the link to the panel right away so it flows directly after the preceding text. It
        /// has no margin or padding so it sits flush with the text, and ActiveLinkColor matches
        /// LinkColor so the colour does not change when clicked.
        /// </summary>
        private LinkLabel CreateNewLinkLabel()
        {
            LinkLabel linkLabel = new LinkLabel();
            linkLabel.AutoSize = false;
            linkLabel.Cursor = Cursors.Hand;
            linkLabel.Margin = Padding.Empty;
            linkLabel.Padding = Padding.Empty;
            linkLabel.LinkColor = linkColor;
            linkLabel.ActiveLinkColor = linkColor;
            contentFlowPanel.Controls.Add(linkLabel);
            return linkLabel;
        }

        /// <summary>
        /// Starts at zero size until the caller measures it, and is added to the panel at once so
        /// CombineText can read its flow position.
        /// </summary>
        private Label CreateNewLabel()
        {
            Label tempLabel = new Label();
            tempLabel.FlatStyle = FlatStyle.System;
            tempLabel.AutoSize = false;
            tempLabel.Margin = Padding.Empty;
            tempLabel.Padding = Padding.Empty;
            tempLabel.Width = 0;
            tempLabel.Height = 0;
            tempLabel.TextAlign = ContentAlignment.TopLeft;
            tempLabel.BackColor = backgroundColor;
            contentFlowPanel.Controls.Add(tempLabel);
            return tempLabel;
        }

        /// <summary>
        /// Does nothing until SetProperties has set both the bound control and the owner form.
        /// </summary>
        private void ShowAtControl()
        {
            if ((controlToBind == null) || (ownerWindow == null))
            {
                return;
            }

            AdjustPosition();

            if (Parent != null)
            {
                // Z-index 0 draws the tooltip above its sibling controls.
                Parent.Controls.SetChildIndex(this, 0);
                Parent.Focus();
            }

            // KeyPreview lets the form see key presses before the focused child does, so any
            // character key hides the tooltip.
            ownerWindow.KeyPreview = true;
            ownerWindow.KeyPress += OnOwnerWindowKeyPress;
            listener = new NativeWindowListener(ownerWindow, OnOwnerActivity);
            ownerWindow.Resize += OnOwnerWindowResize;
            ownerWindow.Deactivate += OnOwnerWindowDeactivate;

            if (autoHideDelay != -1)
            {
                autoHideTimer.Interval = autoHideDelay;
                autoHideTimer.Start();
            }

            // Set last so TooltipShowed is raised only after all hide triggers are in place.
            Visible = true;
        }

        /// <summary>
        /// Example: a control at screen (100,200), 50 wide and 20 high, with Offset 3 and a 300x80
        /// tooltip. Under gives Y=223 and otherwise Y=117. Right gives X=100; otherwise
        /// X=100-(300-50)=-150, which aligns the right edges. The result is converted to Parent
        /// client coordinates.
        /// </summary>
        private void AdjustPosition()
        {
            Point control = controlToBind.PointToScreen(new Point());
            control.Y = position == DmsExtendedTooltipPosition.Under ? control.Y + controlToBind.Height + Offset : control.Y - Height - Offset;
            control.X = expandDirection == DmsExtendedTooltipExpand.Right ? control.X : control.X - (Width - controlToBind.Width);

            Point locationOnForm = Parent.PointToClient(control);

            Top = locationOnForm.Y;
            Left = locationOnForm.X;
        }

        private void OnOwnerWindowDeactivate(object sender, EventArgs e)
        {
            Visible = false;
        }

        private void OnOwnerWindowKeyPress(object sender, KeyPressEventArgs e)
        {
            Visible = false;
        }

        private void OnOwnerWindowResize(object sender, EventArgs e)
        {
            Visible = false;
        }

        /// <summary>
        /// Keeps the tooltip open when the computed pointer point lies inside the tooltip
        /// rectangle, edges included, and hides it otherwise.
        /// </summary>
        private void OnOwnerActivity()
        {
            Point mousePosition = new Point(Cursor.Position.X + Left, Cursor.Position.Y + Top);
            Point toolTipPosition = PointToScreen(Location);

            if ((mousePosition.X >= toolTipPosition.X) && (mousePosition.X <= toolTipPosition.X + Width) && (mousePosition.Y >= toolTipPosition.Y) && (mousePosition.Y <= toolTipPosition.Y + Height))
            {
                return;
            }

            Visible = false;
        }

        /// <summary>
        /// Attaches to the existing window of the form to watch its messages, runs the callback for
        /// WM_MOUSEACTIVATE, and passes every message on unchanged.
        /// </summary>
        private sealed class NativeWindowListener : NativeWindow, IDisposable
        {
            private const int WM_MOUSEACTIVATE = 0x0021;
            private readonly Form window;

            private Action whatToDo;

            public NativeWindowListener(Form window, Action whatToDo)
            {
                this.window = window;
                this.whatToDo = whatToDo;
                // Reading Handle creates the form's window if it does not exist yet.
                // HandleDestroyed detaches the listener when that window goes away.
                AssignHandle(this.window.Handle);
                this.window.HandleDestroyed += OnHandleDestroyed;
            }

            private void OnHandleDestroyed(object sender, EventArgs e)
            {
                Dispose();
            }

            protected override void WndProc(ref Message m)
            {
                // whatToDo is null after Dispose, so messages that arrive later do nothing.
                if ((m.Msg == WM_MOUSEACTIVATE) && (whatToDo != null))
                {
                    whatToDo();
                }

                base.WndProc(ref m);
            }

            /// <summary>
            /// Clears the callback first, then unhooks the handle event and detaches from the
            /// form's window.
            /// </summary>
            public void Dispose()
            {
                whatToDo = null;
                window.HandleDestroyed -= OnHandleDestroyed;
                ReleaseHandle();
            }
        }
    }
}
