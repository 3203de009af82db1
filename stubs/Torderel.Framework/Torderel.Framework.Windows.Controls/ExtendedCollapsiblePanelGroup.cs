// Stand-in for Torderel.Framework (WinForms "Extended" controls): a stack of collapsible panels.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Torderel.Framework.Windows.Controls
{
    /// <summary>
    /// Stacks its collapsible panels from top to bottom in the order they were added.
    /// </summary>
    public class ExtendedCollapsiblePanelGroup : Panel, ISupportInitialize
    {
        public GradientColor PanelGradient { get; set; }
        public ExtendedCollapsiblePanelGroupStyles PanelGroupStyle { get; set; }
        public int CollapsedRemainingPanelHeight { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary>
        /// Mono's ErrorProvider puts its icon windows into the parent's controls, where Windows keeps
        /// them apart: they stay out of the group, which holds its panels alone.
        /// </summary>
        protected override ControlCollection CreateControlsInstance()
        {
            return new PanelCollection(this);
        }

        private sealed class PanelCollection : ControlCollection
        {
            public PanelCollection(Control owner)
                : base(owner)
            {
            }

            public override void Add(Control value)
            {
                if (!IsErrorWindow(value))
                    base.Add(value);
            }

            public override void SetChildIndex(Control child, int newIndex)
            {
                if (!IsErrorWindow(child))
                    base.SetChildIndex(child, newIndex);
            }

            private static bool IsErrorWindow(Control control)
            {
                return control != null && control.GetType().DeclaringType == typeof(ErrorProvider);
            }
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            int top = -VerticalScroll.Value;
            for (int i = 0; i < Controls.Count; i++)
            {
                var control = Controls[i];
                if (!control.Visible)
                    continue;
                control.SetBounds(0, top, ClientSize.Width, control.Height);
                top += control.Height + control.Margin.Vertical;
            }
            base.OnLayout(levent);
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            int height = 0;
            foreach (Control control in Controls)
                if (control.Visible)
                    height += control.Height + control.Margin.Vertical;
            return new Size(Math.Max(MinimumSize.Width, Width), height);
        }
    }
}
