// Stand-in for Torderel.Framework (WinForms "Extended" controls): a panel.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Torderel.Framework.Windows.Controls
{
    public class ExtendedPanel : Panel, ISupportInitialize
    {
        public ExtendedPanel()
        {
        }

        public ExtendedPanel(IContainer container)
        {
            if (container != null)
                container.Add(this);
        }

        public bool FixNestedResizing { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
