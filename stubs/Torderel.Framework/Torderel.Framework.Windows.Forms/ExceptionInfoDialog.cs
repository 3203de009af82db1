// Stand-in for Torderel.Framework (WinForms controls): shows an exception to the user in a plain
// message box with the exception's message, the appendix and the full exception text.
using System;
using System.Drawing;
using System.Windows.Forms;
using Torderel.Framework.WorkItemModel;

namespace Torderel.Framework.Windows.Forms
{
    public static class ExceptionInfoDialog
    {
        public static void Show(IWin32Window owner, string title, Icon icon, WorkItem workItem, string appendix, Exception exception)
        {
            MessageBox.Show(owner, Text(exception, appendix), title, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void Show(string title, Icon icon, WorkItem workItem, string appendix, Exception exception)
        {
            MessageBox.Show(Text(exception, appendix), title, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void Show(IWin32Window owner, string title, Icon icon, Exception exception)
        {
            MessageBox.Show(owner, Text(exception, null), title, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void Show(string title, Icon icon, Exception exception)
        {
            MessageBox.Show(Text(exception, null), title, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private static string Text(Exception exception, string appendix)
        {
            return exception.Message + (string.IsNullOrEmpty(appendix) ? string.Empty : System.Environment.NewLine + appendix)
                + System.Environment.NewLine + System.Environment.NewLine + exception;
        }
    }
}
